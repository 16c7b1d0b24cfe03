// Does the host's part for the tests through the example's own start: BepInEx's plug-in table and
// manager object with the plug-in on it, the game's objects, and Unity's frames. The plug-in
// patches once per process, so every test shares this one start and the tests run one at a time.
using System;
using System.IO;
using System.Linq;
using BepInEx;
using BepInEx.Bootstrap;
using BepInEx.Configuration;
using CloverPitAllInOne.Config;
using CloverPitAllInOne.Features;
using CloverPitAllInOne.UI;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CloverPitAllInOne.Tests
{
    [CollectionDefinition("Host")]
    public class HostCollection : ICollectionFixture<HostFixture> { }

    public sealed class HostFixture
    {
        public static readonly string ConfigDir = Path.Combine(Path.GetTempPath(), "cloverpit-hardcore-tests-" + Guid.NewGuid().ToString("N"));
        public static string ConfigFilePath => Path.Combine(ConfigDir, Plugin.PluginGuid + ".cfg");

        public HostFixture()
        {
            Paths.ConfigPath = ConfigDir;
            // Two other plug-ins: one matches the auto-pick table by GUID, one the camera table by name.
            AddPlugin("com.example.autobuy", "Shop Helper");
            AddPlugin("com.example.view", "Wide FOV");
            Program.StartHost();
        }

        public static void AddPlugin(string guid, string name) =>
            Chainloader.PluginInfos[guid] = new PluginInfo { Metadata = new BepInPlugin(guid, name, "1.0.0") };
    }

    /// <summary>Puts the menu, the cards and the settings that tests change back to their defaults.</summary>
    [Collection("Host")]
    public abstract class HostTest
    {
        protected HostTest()
        {
            if (ModMenuUI.IsOpen) ModMenuUI.ToggleFromExternal();
            VirtualMemoryCardHelper.DisableAllCards(true);
            ModConfig.MenuToggleKey.Value = new KeyboardShortcut(KeyCode.F1);
            ModConfig.LanguageMode.Value = "Auto";
            ModConfig.BlockGameInputWhenOpen.Value = true;
            ModConfig.AutoDetectConflictingMods.Value = true;
            ModConfig.MenuFullScreenMode.Value = false;
            ModConfig.SelectedSidebarTab.Value = "Home";
            ModConfig.UiScale.Value = 1f;
            ModConfig.FontSize.Value = 14;
            ModConfig.ShowVirtualCardBadge.Value = true;
            ModConfig.VirtualCardAtmosphereEnabled.Value = true;
            ModConfig.VirtualCardAtmosphereIntensity.Value = 0.25f;
            ModConfig.VirtualCardBgmPitchEnabled.Value = true;
            Screen.width = 1920; Screen.height = 1080;
            Application.systemLanguage = SystemLanguage.English;
            Panik.Data.settings = null;
            Localization.InvalidateCache();
            UnityHost.RunFrames(240); // lets any toast from an earlier test run out
        }

        protected static string Drawn => string.Join("\n", GUI.Drawn);

        protected static void Key(KeyCode key) { UnityHost.PressKey(key); UnityHost.RunFrame(); }
        protected static void Press(string words, int occurrence = 1) { UnityHost.Press(words, occurrence); UnityHost.RunFrames(2); }
        protected static void Slider(string label, float value) { UnityHost.SetSlider(label, value); UnityHost.RunFrames(2); }
        protected static void OpenMenu() { if (!ModMenuUI.IsOpen) Key(KeyCode.F1); }

        protected static void Mouse(EventType type, float x, float y) { UnityHost.Mouse(type, x, y); UnityHost.RunFrame(); }

        protected static void Drag(float fromX, float fromY, float dx, float dy)
        {
            Mouse(EventType.MouseDown, fromX, fromY);
            Mouse(EventType.MouseDrag, fromX + dx, fromY + dy);
            Mouse(EventType.MouseUp, fromX + dx, fromY + dy);
        }

        /// <summary>The menu window's rect as drawn in the last frame.</summary>
        protected static Rect Window()
        {
            float[] v = GUI.Drawn.First(d => d.StartsWith("[Window ")).Substring(8).TrimEnd(']').Split(',')
                .Select(s => float.Parse(s, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
            return new Rect(v[0], v[1], v[2], v[3]);
        }
    }
}
