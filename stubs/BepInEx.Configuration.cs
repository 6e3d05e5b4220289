// Stand-in for the loader's settings file: [section] and key = value lines.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace BepInEx.Configuration
{
    public class ConfigFile
    {
        private readonly string path;
        private readonly Dictionary<string, string> saved = new Dictionary<string, string>();
        private readonly StringBuilder written = new StringBuilder();
        private string lastSection;

        public ConfigFile(string path)
        {
            this.path = path;
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            string section = "";
            foreach (string line in File.Exists(path) ? File.ReadAllLines(path) : new string[0])
            {
                string text = line.Trim();
                string[] pair = text.Split(new[] { '=' }, 2);
                if (text.StartsWith("["))
                    section = text.Trim('[', ']');
                else if (pair.Length == 2 && !text.StartsWith("#"))
                    saved[section + "\n" + pair[0].Trim()] = pair[1].Trim();
            }
        }

        // The saved value, else the default; then writes every bound entry to the file.
        public ConfigEntry<T> Bind<T>(string section, string key, T defaultValue, string description)
        {
            var entry = new ConfigEntry<T> { Value = defaultValue };
            if (saved.TryGetValue(section + "\n" + key, out string text))
                entry.Value = (T)Convert.ChangeType(text, typeof(T));

            if (section != lastSection)
                written.Append($"\n[{lastSection = section}]\n");
            written.Append($"## {description}\n{key} = {entry.Value}\n");
            File.WriteAllText(path, written.ToString());
            return entry;
        }
    }

    public class ConfigEntry<T>
    {
        /// <summary>
        /// Setting Value only stores it in this stub. In BepInEx it also raises SettingChanged and
        /// can save the file.
        /// </summary>
        public T Value { get; set; }
    }
}
