// Stand-in for the plug-in loader.
using BepInEx.Configuration;
using System;
using System.IO;
using System.Reflection;
using UnityEngine;

namespace BepInEx
{
    public class BepInPlugin : Attribute
    {
        public string GUID;

        /// <summary>
        /// Name and version are ignored here, while BepInEx keeps them as Name and Version.
        /// </summary>
        public BepInPlugin(string guid, string name, string version)
        {
            GUID = guid;
        }
    }

    public class BaseUnityPlugin : MonoBehaviour
    {
        // BepInEx/config/GUID.cfg under the game's folder, the current directory.
        public ConfigFile Config { get; }

        protected BaseUnityPlugin()
        {
            Config = new ConfigFile(Path.Combine("BepInEx", "config", GetType().GetCustomAttribute<BepInPlugin>().GUID + ".cfg"));
        }
    }
}
