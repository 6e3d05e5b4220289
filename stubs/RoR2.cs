// Stand-in for the game: pickups, their catalogs, displays and controllers.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace RoR2
{
    // 0 is the empty pickup.
    public struct PickupIndex { public int value; }

    public struct UniquePickup { public PickupIndex pickupIndex; }

    public enum ItemIndex { None = -1 }

    public enum EquipmentIndex { None = -1 }

    public enum ItemTier { Tier1, Tier2, Tier3, Lunar, Boss, VoidTier1, VoidTier2, VoidTier3, VoidBoss, Food, Tier1Curse, Hex, Page }

    public class PickupDef
    {
        public string name;
        public ItemIndex itemIndex = ItemIndex.None;
        public ItemTier itemTier;
        public EquipmentIndex equipmentIndex = EquipmentIndex.None;
    }

    public class EquipmentDef { public bool isLunar; }

    public static class PickupCatalog
    {
        private static readonly List<PickupDef> defs = new List<PickupDef>();

        public static PickupIndex Add(PickupDef def)
        {
            defs.Add(def);
            return new PickupIndex { value = defs.Count };
        }

        /// <summary>
        /// The game's catalog indexes from 0 and marks none with -1. In this stub, the def in list
        /// slot i has value i+1.
        /// </summary>
        public static PickupDef GetPickupDef(PickupIndex index) => defs.ElementAtOrDefault(index.value - 1);
    }

    public static class EquipmentCatalog
    {
        private static readonly List<EquipmentDef> defs = new List<EquipmentDef>();

        public static EquipmentIndex Add(EquipmentDef def)
        {
            defs.Add(def);
            return (EquipmentIndex)(defs.Count - 1);
        }

        public static EquipmentDef GetEquipmentDef(EquipmentIndex index) => defs.ElementAtOrDefault((int)index);
    }

    public class Interactor : MonoBehaviour { }

    public class PickupDisplay : MonoBehaviour
    {
        private UniquePickup pickup;
        private bool hidden;

        // Named after the pickup, or "?".
        public GameObject modelObject;

        public PickupIndex GetPickupIndex() => pickup.pickupIndex;

        public void SetPickup(ref UniquePickup newPickup, bool newHidden)
        {
            if (On.RoR2.PickupDisplay.SetPickup != null) On.RoR2.PickupDisplay.SetPickup(Set, this, ref newPickup, newHidden);
            else Set(this, ref newPickup, newHidden);
        }

        private static void Set(PickupDisplay self, ref UniquePickup newPickup, bool newHidden)
        {
            self.pickup = newPickup;
            self.hidden = newHidden;
            self.RebuildModel(null);
        }

        public void RebuildModel(GameObject modelObjectOverride)
        {
            if (On.RoR2.PickupDisplay.RebuildModel != null) On.RoR2.PickupDisplay.RebuildModel(Rebuild, this, modelObjectOverride);
            else Rebuild(this, modelObjectOverride);
        }

        /// <summary>
        /// The game instantiates the pickup's display prefab, or the hidden-pickup prefab when
        /// hidden. This stub only creates a bare, named GameObject.
        /// </summary>
        private static void Rebuild(PickupDisplay self, GameObject modelObjectOverride) => self.modelObject = self.hidden ? new GameObject("?")
            : modelObjectOverride ?? new GameObject(PickupCatalog.GetPickupDef(self.pickup.pickupIndex)?.name ?? "");
    }

    public class GenericPickupController : MonoBehaviour
    {
        public UniquePickup pickup;

        public string GetDisplayName() => On.RoR2.GenericPickupController.GetDisplayName is var hook && hook != null ? hook(Name, this) : Name(this);

        private static string Name(GenericPickupController self) => PickupCatalog.GetPickupDef(self.pickup.pickupIndex)?.name ?? "";

        public string GetContextString(Interactor activator) => On.RoR2.GenericPickupController.GetContextString is var hook && hook != null ? hook(Prompt, this, activator) : Prompt(this, activator);

        /// <summary>
        /// The game builds this prompt from a localized token, while this stub uses fixed English
        /// text.
        /// </summary>
        private static string Prompt(GenericPickupController self, Interactor activator) => "Pick up " + Name(self);

        public bool CanBeInspected() => On.RoR2.GenericPickupController.CanBeInspected is var hook && hook != null ? hook(Inspectable, this) : Inspectable(this);

        private static bool Inspectable(GenericPickupController self) => PickupCatalog.GetPickupDef(self.pickup.pickupIndex) != null;
    }
}
