/*
 * Drives the plug-in through the example host and checks what it hides. The static constructor
 * seeds the settings file and loads the plug-in once. Each test then flips the plug-in's shared
 * static settings and leaves them changed. It drops pickups with Host.Drop or Host.Show, or calls
 * HideRarity on their indexes.
 */
using RoR2;
using System.IO;
using System.Linq;
using Xunit;
using static MysteryPickups.MysteryPickups;

// One class, so the tests take turns with the plug-in's static settings and hooks.
public class PluginTests
{
    private const string ConfigPath = "BepInEx/config/com.mysterypickups.cfg";

    // Loaded once by the host, over a settings file a user edited.
    static PluginTests()
    {
        // File.WriteAllText does not create folders, so the folder has to exist before the seed
        // file is written.
        Directory.CreateDirectory("BepInEx/config");
        File.WriteAllText(ConfigPath, "[General]\nHideShopItems = true\n");
        Host.Load();
    }

    [Fact]
    public void LoadingWritesEverySettingAndReadsBackAnEditedOne()
    {
        // Only key = value lines are compared, in Bind order. HideShopItems reads back True from
        // the seeded file. No later Value change reaches the file, because this stub writes only
        // in Bind.
        Assert.Equal(new[] { "Enabled = True", "HideShopItems = True", "HideWhite = True", "HideGreen = True", "HideRed = True", "HideBoss = True",
            "HideLunar = True", "HideVoid = False", "HideFood = True", "HideCursedHexPage = True", "HideEquipment = True", "HideLunarEquipment = True" },
            File.ReadAllLines(ConfigPath).Where(line => line.Contains(" = ")));
    }

    [Fact]
    public void GroundDisplayShowsQuestionMarkModel()
    {
        HideWhite.Value = false;
        PickupDisplay display = Host.Drop("Tier1");
        Assert.Equal("Tier1", display.modelObject.name);
        HideWhite.Value = true;
        display.RebuildModel(null);
        Assert.Equal("?", display.modelObject.name);

        HideWhite.Value = false;
        var pickup = new UniquePickup { pickupIndex = display.GetPickupIndex() };
        // With HideWhite off, passing newHidden true still gives "?", because the stub's Rebuild
        // checks hidden before anything else.
        display.SetPickup(ref pickup, true);
        Assert.Equal("?", display.modelObject.name);
    }

    [Fact]
    public void GroundPickupHidesNamePromptAndInspection()
    {
        HideRed.Value = true;
        HideVoid.Value = false;
        Assert.Equal("Tier3: model ?, name ?, prompt Pick up ?, inspect False", Host.Show("Tier3"));
        Assert.Equal("VoidTier1: model VoidTier1, name VoidTier1, prompt Pick up VoidTier1, inspect True", Host.Show("VoidTier1"));
    }

    [Fact]
    public void ShopDisplayShowsItemUnlessHideShopItems()
    {
        HideGreen.Value = true;
        HideShopItems.Value = false;
        // Shop drops get no GenericPickupController, so Show prints only the model. HideGreen
        // stays on in both checks, so HideShopItems alone decides the result.
        Assert.Equal("shop:Tier2: model Tier2", Host.Show("shop:Tier2"));
        HideShopItems.Value = true;
        Assert.Equal("shop:Tier2: model ?", Host.Show("shop:Tier2"));
    }

    [Fact]
    public void HideRarityRules()
    {
        foreach (var (arg, setting) in new[] { ("Tier1", HideWhite), ("Tier2", HideGreen), ("Tier3", HideRed), ("Boss", HideBoss), ("Lunar", HideLunar),
            ("VoidTier1", HideVoid), ("Food", HideFood), ("Hex", HideCursedHexPage), ("Equipment", HideEquipment), ("LunarEquipment", HideLunarEquipment) })
        {
            PickupIndex pickup = Host.Drop(arg).GetPickupIndex();
            setting.Value = true;
            Assert.True(HideRarity(pickup));
            setting.Value = false;
            Assert.False(HideRarity(pickup));
        }

        // The loop left every setting off.
        HideEquipment.Value = true;
        // Index 999 is past the host's two equipment defs, so its EquipmentDef lookup gives null.
        // With HideEquipment on, it still counts as hidden.
        PickupIndex noDef = PickupCatalog.Add(new PickupDef { equipmentIndex = (EquipmentIndex)999 });
        Assert.True(HideRarity(noDef));
        // "empty" matches no tier or equipment name, so its pickupIndex stays 0 and its def lookup
        // (slot -1) is null.
        Assert.False(HideRarity(Host.Drop("empty").GetPickupIndex()));
        Enabled.Value = false;
        Assert.False(HideRarity(noDef));
        Enabled.Value = true;
    }
}
