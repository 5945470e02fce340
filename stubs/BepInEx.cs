// Stand-in for BepInEx and its settings file.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace BepInEx
{
    public class BepInPlugin : Attribute
    {
        public string GUID;
        public BepInPlugin(string GUID, string Name, string Version) { this.GUID = GUID; }
    }

    public class BaseUnityPlugin : MonoBehaviour
    {
        public Configuration.ConfigFile Config { get; }
        protected BaseUnityPlugin() => Config = new Configuration.ConfigFile($"BepInEx/config/{GetType().GetCustomAttribute<BepInPlugin>().GUID}.cfg");
    }
}

namespace BepInEx.Configuration
{
    public class ConfigEntry<T> { public T Value; }

    public class ConfigFile
    {
        readonly string[] lines;
        public ConfigFile(string path) { lines = File.Exists(path) ? File.ReadAllLines(path) : new string[0]; }

        // Reads `key = value` from the lines under [section].
        public ConfigEntry<T> Bind<T>(string section, string key, T defaultValue, string description)
        {
            // Unlike BepInEx, this stub only reads: it never writes the entry, its default or its
            // description to the file.
            string[] pair = lines.SkipWhile(l => l.Trim() != $"[{section}]").Skip(1).TakeWhile(l => !l.StartsWith("["))
                .Select(l => l.Split('=')).FirstOrDefault(p => p[0].Trim() == key);
            return new ConfigEntry<T> { Value = pair == null ? defaultValue : (T)Convert.ChangeType(pair[1].Trim(), typeof(T), CultureInfo.InvariantCulture) };
        }
    }
}
