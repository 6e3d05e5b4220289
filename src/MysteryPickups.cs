/*
 * Hides the identity of item and equipment pickups behind a "?" according to per-rarity config
 * toggles. Awake binds every config entry and then installs the hooks, which read those entries on
 * each call. HideRarity decides by tier or equipment kind, and ShouldHide adds the choice between
 * ground pickups and shop-style displays. The PickupDisplay hooks force the display's hidden flag,
 * while the GenericPickupController hooks replace the name and prompt text and block inspection.
 */
using BepInEx;
using BepInEx.Configuration;
using RoR2;
using System.Reflection;
using UnityEngine;

namespace MysteryPickups
{
    [BepInPlugin("com.mysterypickups", "MysteryPickups", "1.1.0")]
    public class MysteryPickups : BaseUnityPlugin
    {
        public static ConfigEntry<bool> Enabled;
        public static ConfigEntry<bool> HideShopItems;

        public static ConfigEntry<bool> HideWhite;
        public static ConfigEntry<bool> HideGreen;
        public static ConfigEntry<bool> HideRed;
        public static ConfigEntry<bool> HideBoss;
        public static ConfigEntry<bool> HideLunar;
        public static ConfigEntry<bool> HideVoid;
        public static ConfigEntry<bool> HideFood;
        public static ConfigEntry<bool> HideCursedHexPage;
        public static ConfigEntry<bool> HideEquipment;
        public static ConfigEntry<bool> HideLunarEquipment;

        /// <summary>
        /// Looked up once by reflection, for any visibility; if no such instance field exists this
        /// is null and the RebuildModel hook skips forcing the flag.
        /// </summary>
        private static readonly FieldInfo HiddenField = typeof(PickupDisplay).GetField("hidden", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);

        public void Awake()
        {
            Enabled = Config.Bind("General", "Enabled", true, "Show items lying on the ground as a ? until someone picks them up.");
            HideShopItems = Config.Bind("General", "HideShopItems", false, "Also hide the items shown on multishop terminals, printers and other displays.");

            HideWhite = Config.Bind("Hide by rarity", "HideWhite", true, "Hide common (white) items.");
            HideGreen = Config.Bind("Hide by rarity", "HideGreen", true, "Hide uncommon (green) items.");
            HideRed = Config.Bind("Hide by rarity", "HideRed", true, "Hide legendary (red) items.");
            HideBoss = Config.Bind("Hide by rarity", "HideBoss", true, "Hide boss (yellow) items.");
            HideLunar = Config.Bind("Hide by rarity", "HideLunar", true, "Hide lunar (blue) items.");
            HideVoid = Config.Bind("Hide by rarity", "HideVoid", false, "Hide void (purple, corrupted) items. Off by default so you can see which void item it is before it corrupts your stuff.");
            HideFood = Config.Bind("Hide by rarity", "HideFood", true, "Hide food items from Alloyed Collective.");
            HideCursedHexPage = Config.Bind("Hide by rarity", "HideCursedHexPage", true, "Hide the cursed, hex and page items from Hallowed Concepts.");
            HideEquipment = Config.Bind("Hide by rarity", "HideEquipment", true, "Hide normal (orange) equipment.");
            HideLunarEquipment = Config.Bind("Hide by rarity", "HideLunarEquipment", true, "Hide lunar (blue) equipment.");

            // Hooks are attached only after every Bind call, so each entry the handlers read is
            // already assigned.
            On.RoR2.PickupDisplay.SetPickup += PickupDisplay_SetPickup;
            On.RoR2.PickupDisplay.RebuildModel += PickupDisplay_RebuildModel;
            On.RoR2.GenericPickupController.GetDisplayName += GenericPickupController_GetDisplayName;
            On.RoR2.GenericPickupController.GetContextString += GenericPickupController_GetContextString;
            On.RoR2.GenericPickupController.CanBeInspected += GenericPickupController_CanBeInspected;
        }

        // True if the item in this pickup index is a rarity the player wants hidden.
        public static bool HideRarity(PickupIndex pickupIndex)
        {
            // Master switch: when off, every hook falls through to the game's own behaviour.
            if (!Enabled.Value)
                return false;

            PickupDef def = PickupCatalog.GetPickupDef(pickupIndex);
            // An index the catalog doesn't know is left visible.
            if (def == null)
                return false;

            if (def.itemIndex != ItemIndex.None)
            {
                // Tiers not listed here leave the switch and reach the final return false, so they
                // stay visible.
                switch (def.itemTier)
                {
                    case ItemTier.Tier1:          return HideWhite.Value;
                    case ItemTier.Tier2:          return HideGreen.Value;
                    case ItemTier.Tier3:          return HideRed.Value;
                    case ItemTier.Boss:           return HideBoss.Value;
                    case ItemTier.Lunar:          return HideLunar.Value;
                    case ItemTier.VoidTier1:
                    case ItemTier.VoidTier2:
                    case ItemTier.VoidTier3:
                    case ItemTier.VoidBoss:       return HideVoid.Value;
                    case ItemTier.Food:           return HideFood.Value;
                    case ItemTier.Tier1Curse:
                    case ItemTier.Hex:
                    case ItemTier.Page:           return HideCursedHexPage.Value;
                }
            }
            else if (def.equipmentIndex != EquipmentIndex.None)
            {
                EquipmentDef equipmentDef = EquipmentCatalog.GetEquipmentDef(def.equipmentIndex);
                // The lunar setting applies only when the definition is found and marked lunar; a
                // missing definition falls back to the normal equipment setting.
                return equipmentDef != null && equipmentDef.isLunar ? HideLunarEquipment.Value : HideEquipment.Value;
            }

            return false;
        }

        private static bool ShouldHide(Component display, PickupIndex pickupIndex)
        {
            if (!HideRarity(pickupIndex))
                return false;

            // With shop hiding on, the parent lookup below is skipped and every display of a
            // hidden rarity is masked.
            if (HideShopItems.Value)
                return true;

            // Only hide what is lying on the ground, not what is being displayed on
            // a shop terminal, printer or similar.
            return display.GetComponentInParent<GenericPickupController>() != null;
        }

        private static void PickupDisplay_SetPickup(On.RoR2.PickupDisplay.orig_SetPickup orig, PickupDisplay self, ref UniquePickup newPickup, bool newHidden)
        {
            // OR-ing keeps a display the game already hid hidden, so this hook can add hiding but
            // never reveal. For example, with newHidden false, a white item on the ground and
            // HideWhite on, true is passed through.
            orig(self, ref newPickup, newHidden || ShouldHide(self, newPickup.pickupIndex));
        }

        // Check again whenever the model is rebuilt.
        private static void PickupDisplay_RebuildModel(On.RoR2.PickupDisplay.orig_RebuildModel orig, PickupDisplay self, GameObject modelObjectOverride)
        {
            try
            {
                // Re-evaluates with the pickup the display currently holds and sets the flag
                // before the original runs, so the rebuilt model sees it; the flag is only ever
                // set to true here.
                if (HiddenField != null && ShouldHide(self, self.GetPickupIndex()))
                    HiddenField.SetValue(self, true);
            }
            catch { }

            // Outside the try, so the original rebuild runs even if the reflection write throws
            // and the exception is swallowed.
            orig(self, modelObjectOverride);
        }

        private static string GenericPickupController_GetDisplayName(On.RoR2.GenericPickupController.orig_GetDisplayName orig, GenericPickupController self)
        {
            // Uses only the rarity check, not ShouldHide, because a GenericPickupController is
            // itself the pickup, so the shop setting has no bearing on its name.
            return HideRarity(self.pickup.pickupIndex) ? "?" : orig(self);
        }

        private static string GenericPickupController_GetContextString(On.RoR2.GenericPickupController.orig_GetContextString orig, GenericPickupController self, Interactor activator)
        {
            // Replaces the whole interaction prompt; the original is not called when hidden, so
            // the activator is not consulted.
            return HideRarity(self.pickup.pickupIndex) ? "Pick up ?" : orig(self, activator);
        }

        private static bool GenericPickupController_CanBeInspected(On.RoR2.GenericPickupController.orig_CanBeInspected orig, GenericPickupController self)
        {
            // Short-circuits: a hidden pickup cannot be inspected and the original check is never
            // reached.
            return !HideRarity(self.pickup.pickupIndex) && orig(self);
        }
    }
}
