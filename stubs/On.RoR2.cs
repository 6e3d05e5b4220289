// Stand-in for the game's generated hook assembly: a game method X runs the hook added to X, if any.
using Game = RoR2;
using UnityEngine;

namespace On.RoR2
{
    public static class PickupDisplay
    {
        public delegate void orig_SetPickup(Game.PickupDisplay self, ref Game.UniquePickup newPickup, bool newHidden);
        public delegate void hook_SetPickup(orig_SetPickup orig, Game.PickupDisplay self, ref Game.UniquePickup newPickup, bool newHidden);
        /// <summary>
        /// A plain field that the stubbed game calls when it is not null. The generated hook
        /// assemblies expose events instead, and += on them detours the real method.
        /// </summary>
        public static hook_SetPickup SetPickup;

        public delegate void orig_RebuildModel(Game.PickupDisplay self, GameObject modelObjectOverride);
        public delegate void hook_RebuildModel(orig_RebuildModel orig, Game.PickupDisplay self, GameObject modelObjectOverride);
        public static hook_RebuildModel RebuildModel;
    }

    public static class GenericPickupController
    {
        public delegate string orig_GetDisplayName(Game.GenericPickupController self);
        public delegate string hook_GetDisplayName(orig_GetDisplayName orig, Game.GenericPickupController self);
        public static hook_GetDisplayName GetDisplayName;

        public delegate string orig_GetContextString(Game.GenericPickupController self, Game.Interactor activator);
        public delegate string hook_GetContextString(orig_GetContextString orig, Game.GenericPickupController self, Game.Interactor activator);
        public static hook_GetContextString GetContextString;

        public delegate bool orig_CanBeInspected(Game.GenericPickupController self);
        public delegate bool hook_CanBeInspected(orig_CanBeInspected orig, Game.GenericPickupController self);
        public static hook_CanBeInspected CanBeInspected;
    }
}
