// Stand-in for BepInEx, the plug-in loader that runs inside the game; no registry serves it.
// It gives the plug-in base class, its logger, a plain-text config file that lasts across
// starts, keyboard shortcuts and the table of loaded plug-ins that the host fills.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using BepInEx.Configuration;
using BepInEx.Logging;
using UnityEngine;

namespace BepInEx
{
    [AttributeUsage(AttributeTargets.Class)]
    public class BepInPlugin : Attribute
    {
        public string GUID { get; }
        public string Name { get; }
        public string Version { get; }
        public BepInPlugin(string GUID, string Name, string Version) { this.GUID = GUID; this.Name = Name; this.Version = Version; }
    }

    public static class Paths { public static string ConfigPath = Path.Combine(Environment.CurrentDirectory, "BepInEx", "config"); }

    public class PluginInfo { public BepInPlugin Metadata { get; set; } }

    public abstract class BaseUnityPlugin : MonoBehaviour
    {
        protected ManualLogSource Logger { get; }
        public ConfigFile Config { get; }
        protected BaseUnityPlugin()
        {
            var meta = GetType().GetCustomAttribute<BepInPlugin>();
            Logger = new ManualLogSource(meta.Name);
            Config = new ConfigFile(Path.Combine(Paths.ConfigPath, meta.GUID + ".cfg"));
        }
    }
}

namespace BepInEx.Bootstrap
{
    public static class Chainloader { public static Dictionary<string, PluginInfo> PluginInfos { get; } = new Dictionary<string, PluginInfo>(); }
}

namespace BepInEx.Logging
{
    public class ManualLogSource
    {
        public string SourceName { get; }
        public static event Action<string> LogWritten;
        public ManualLogSource(string sourceName) { SourceName = sourceName; }
        private void Log(string level, object data) { string line = "[" + level + ":" + SourceName + "] " + data; Console.WriteLine(line); LogWritten?.Invoke(line); }
        public void LogInfo(object data) => Log("Info   ", data);
        public void LogWarning(object data) => Log("Warning", data);
        public void LogError(object data) => Log("Error  ", data);
    }
}

namespace BepInEx.Configuration
{
    public struct KeyboardShortcut
    {
        public static readonly KeyboardShortcut Empty = new KeyboardShortcut(KeyCode.None);
        public KeyCode MainKey { get; }
        public KeyCode[] Modifiers { get; }
        public KeyboardShortcut(KeyCode mainKey, params KeyCode[] modifiers) { MainKey = mainKey; Modifiers = modifiers ?? new KeyCode[0]; }
        public bool IsDown() => MainKey != KeyCode.None && Input.GetKeyDown(MainKey) && (Modifiers ?? new KeyCode[0]).All(Input.GetKey);
        public override string ToString() => MainKey == KeyCode.None ? "Not set" : string.Join(" + ", new[] { MainKey }.Concat(Modifiers ?? new KeyCode[0]));
        public static KeyboardShortcut Deserialize(string text)
        {
            var keys = text.Split('+').Select(k => k.Trim()).Where(k => Enum.TryParse(k, out KeyCode _)).Select(k => Enum.Parse<KeyCode>(k)).ToArray();
            return keys.Length == 0 ? Empty : new KeyboardShortcut(keys[0], keys.Skip(1).ToArray());
        }
    }

    public abstract class ConfigEntryBase
    {
        public string Section { get; protected set; }
        public string Key { get; protected set; }
        public string Description { get; protected set; }
        public abstract string Serialized { get; }
    }

    public class ConfigEntry<T> : ConfigEntryBase
    {
        private readonly ConfigFile _file;
        private T _value;
        public T DefaultValue { get; }
        internal ConfigEntry(ConfigFile file, string section, string key, T defaultValue, string description, string stored)
        {
            _file = file; Section = section; Key = key; Description = description; DefaultValue = defaultValue;
            _value = stored != null && TryParse(stored, out T parsed) ? parsed : defaultValue;
        }
        public T Value
        {
            get => _value;
            set { if (Equals(_value, value)) return; _value = value; _file.Save(); }
        }
        public override string Serialized => _value is KeyboardShortcut k ? k.ToString() : Convert.ToString(_value, CultureInfo.InvariantCulture);
        private static bool TryParse(string text, out T result)
        {
            result = default;
            try
            {
                object v = typeof(T) == typeof(KeyboardShortcut) ? KeyboardShortcut.Deserialize(text) : Convert.ChangeType(text, typeof(T), CultureInfo.InvariantCulture);
                result = (T)v; return true;
            }
            catch (FormatException) { return false; }
        }
    }

    public class ConfigFile
    {
        public string ConfigFilePath { get; }
        private readonly Dictionary<string, string> _stored = new Dictionary<string, string>();
        private readonly List<ConfigEntryBase> _entries = new List<ConfigEntryBase>();
        public ConfigFile(string path)
        {
            ConfigFilePath = path;
            if (!File.Exists(path)) return;
            string section = "";
            foreach (var raw in File.ReadAllLines(path))
            {
                string line = raw.Trim();
                if (line.StartsWith("[") && line.EndsWith("]")) section = line.Substring(1, line.Length - 2);
                else if (!line.StartsWith("#") && line.Contains('=')) { int i = line.IndexOf('='); _stored[section + "." + line.Substring(0, i).Trim()] = line.Substring(i + 1).Trim(); }
            }
        }
        public ConfigEntry<T> Bind<T>(string section, string key, T defaultValue, string description)
        {
            _stored.TryGetValue(section + "." + key, out string stored);
            var entry = new ConfigEntry<T>(this, section, key, defaultValue, description, stored);
            _entries.Add(entry); Save();
            return entry;
        }
        internal void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(ConfigFilePath));
            var lines = new List<string>();
            foreach (var group in _entries.GroupBy(e => e.Section))
            {
                lines.Add("[" + group.Key + "]");
                foreach (var e in group) { lines.Add("# " + e.Description); lines.Add(e.Key + " = " + e.Serialized); lines.Add(""); }
            }
            File.WriteAllLines(ConfigFilePath, lines);
        }
    }
}
