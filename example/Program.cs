// Plays the host: loads the plug-in as the loader does, then drops a pickup per argument and prints what a player sees.
using RoR2;
using System;
using UnityEngine;

Host.Load();
foreach (string arg in args)
    Console.WriteLine(Host.Show(arg));

public static class Host
{
    private static readonly EquipmentIndex Equipment = EquipmentCatalog.Add(new EquipmentDef());
    private static readonly EquipmentIndex LunarEquipment = EquipmentCatalog.Add(new EquipmentDef { isLunar = true });

    public static void Load() => new GameObject("plug-ins").AddComponent<MysteryPickups.MysteryPickups>().Awake();

    // An ItemTier's name, Equipment or LunarEquipment, else an empty pickup; "shop:" puts it on a terminal.
    public static PickupDisplay Drop(string arg)
    {
        bool shop = arg.StartsWith("shop:");
        string name = shop ? arg.Substring(5) : arg;
        var pickup = new UniquePickup();
        if (Enum.IsDefined(typeof(ItemTier), name))
            pickup.pickupIndex = PickupCatalog.Add(new PickupDef { name = name, itemIndex = 0, itemTier = Enum.Parse<ItemTier>(name) });
        else if (name == "Equipment" || name == "LunarEquipment")
            pickup.pickupIndex = PickupCatalog.Add(new PickupDef { name = name, equipmentIndex = name == "Equipment" ? Equipment : LunarEquipment });

        var stand = new GameObject(name);
        if (!shop)
            stand.AddComponent<GenericPickupController>().pickup = pickup;
        PickupDisplay display = new GameObject("display", stand).AddComponent<PickupDisplay>();
        display.SetPickup(ref pickup, false);
        return display;
    }

    public static string Show(string arg)
    {
        PickupDisplay display = Drop(arg);
        var controller = display.GetComponentInParent<GenericPickupController>();
        return $"{arg}: model {display.modelObject.name}" + (controller == null ? ""
            : $", name {controller.GetDisplayName()}, prompt {controller.GetContextString(null)}, inspect {controller.CanBeInspected()}");
    }
}
