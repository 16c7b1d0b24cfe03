/*
 * The plug-in's settings, bound once from Plugin.Awake into BepInEx's config file
 * (com.cloverpit.hardcore.cfg). The menu reads and writes the entries directly, and every write
 * is saved by the config file, so values last across starts.
 */
using BepInEx.Configuration;
using UnityEngine;

namespace CloverPitAllInOne.Config
{
    internal static class ModConfig
    {
        public static ConfigEntry<KeyboardShortcut> MenuToggleKey;
        public static ConfigEntry<string> LanguageMode;
        public static ConfigEntry<bool> BlockGameInputWhenOpen;
        public static ConfigEntry<bool> EnableVirtualCardsPatch;
        public static ConfigEntry<bool> AutoDetectConflictingMods;

        public static ConfigEntry<int> FontSize;
        public static ConfigEntry<float> UiScale;
        public static ConfigEntry<bool> MenuFullScreenMode;
        public static ConfigEntry<string> SelectedSidebarTab;
        public static ConfigEntry<float> WindowX;
        public static ConfigEntry<float> WindowY;
        public static ConfigEntry<float> WindowWidth;
        public static ConfigEntry<float> WindowHeight;

        public static ConfigEntry<string> ActiveVirtualCards;
        public static ConfigEntry<bool> ShowVirtualCardBadge;
        public static ConfigEntry<bool> VirtualCardAtmosphereEnabled;
        public static ConfigEntry<float> VirtualCardAtmosphereIntensity;
        public static ConfigEntry<bool> VirtualCardBgmPitchEnabled;

        public static void Init(ConfigFile config)
        {
            MenuToggleKey = config.Bind("General", "MenuToggleKey", new KeyboardShortcut(KeyCode.F1), "Key that opens and closes the mod menu.");
            LanguageMode = config.Bind("Language", "Mode", "Auto", "Menu language: Auto (game, then system language), English or Japanese.");
            BlockGameInputWhenOpen = config.Bind("General", "BlockGameInputWhenOpen", true, "Keep the game from reading input while the menu is open.");
            EnableVirtualCardsPatch = config.Bind("General", "EnableVirtualCardsPatch", true, "Apply the Virtual Memory Card hooks at start.");
            AutoDetectConflictingMods = config.Bind("General", "AutoDetectConflictingMods", true, "Skip a module when another installed mod changes the same thing.");

            FontSize = config.Bind("UI", "FontSize", 14, "Menu font size (11-22).");
            UiScale = config.Bind("UI", "UiScale", 1f, "Menu and overlay scale (0.8-1.5).");
            MenuFullScreenMode = config.Bind("UI", "MenuFullScreenMode", false, "Show the menu over the whole screen.");
            SelectedSidebarTab = config.Bind("UI", "SelectedSidebarTab", "Home", "Menu tab shown when the menu opens.");
            WindowX = config.Bind("UI", "WindowX", -1f, "Menu window left edge (-1 = centred).");
            WindowY = config.Bind("UI", "WindowY", -1f, "Menu window top edge (-1 = centred).");
            WindowWidth = config.Bind("UI", "WindowWidth", 740f, "Menu window width.");
            WindowHeight = config.Bind("UI", "WindowHeight", 660f, "Menu window height.");

            ActiveVirtualCards = config.Bind("VirtualCards", "ActiveCards", "", "Active Virtual Memory Cards, comma separated. Kept here only, never in the game's save.");
            ShowVirtualCardBadge = config.Bind("VirtualCards", "ShowBadge", true, "Show the active cards in a corner badge.");
            VirtualCardAtmosphereEnabled = config.Bind("VirtualCards", "AtmosphereEnabled", true, "Vignette, warning telop and BGM pitch while a card is active.");
            VirtualCardAtmosphereIntensity = config.Bind("VirtualCards", "AtmosphereIntensity", 0.25f, "Strength of the atmosphere effects (0-1).");
            VirtualCardBgmPitchEnabled = config.Bind("VirtualCards", "BgmPitchEnabled", true, "Lower the BGM pitch while a card is active.");
        }
    }
}
