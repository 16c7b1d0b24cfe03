/*
 * Sets up a BepInEx plugin that, unless the all-in-one plugin's GUID is registered with the
 * chainloader, loads config, applies core Harmony patches, and builds a hidden persistent host
 * object carrying the menu UI and runtime controller during Awake. Start then runs the all-in-one
 * check again and applies the conditional feature patches. If the check succeeds at that later
 * point, Start destroys the host object and removes this plugin's patches instead. The static
 * _initialized and _harmony fields carry state from Awake into Start, so Start relies on Awake
 * having run first.
 */
using BepInEx;
using BepInEx.Logging;

namespace CloverPitAllInOne;

/// <summary>
/// CloverPit Hardcore modifier plugin.
///
/// ⚠ AUTO-DISABLE SAFETY (All-in-One Detection):
/// This is the isolated standalone version of the CloverPit "Hardcore" tab modifier.
/// On Awake(), BepInEx.Bootstrap.Chainloader.PluginInfos is checked for "com.cloverpit.allinone" (CloverPitAllInOne).
/// If present, this plugin disables itself immediately (IsAutoDisabledByAllInOne = true) to prevent
/// Harmony patch conflicts, duplicate UI elements, and double-hooking when the All-in-One pack is active.
/// </summary>
[BepInPlugin(PluginGuid, PluginName, PluginVersion)]
public class Plugin : BaseUnityPlugin
{
    public const string AllInOneGuid = "com.cloverpit.allinone";
    public const string PluginGuid = "com.cloverpit.hardcore";
    public const string PluginName = "CloverPit Hardcore";
    public const string PluginVersion = "2.0.0";
    public const string PackageEdition = "Hardcore";
    public const int UiWindowId = 472912;

    private const string HostObjectName = "CloverPitHardcore_Host";
    private static bool _initialized;

    internal static ManualLogSource Log { get; private set; } = null!;
    public static bool IsAutoDisabledByAllInOne { get; private set; }

    private static HarmonyLib.Harmony? _harmony;
    private static UnityEngine.GameObject? _hostObject;

    private void Awake()
    {
        // The flag is static, so any later Awake in the same process returns here rather than
        // creating a second Harmony instance and host object.
        if (_initialized) return;
        _initialized = true;
        Log = Logger;

        // 🛡️ Check for All-in-One
        if (BepInEx.Bootstrap.Chainloader.PluginInfos != null &&
            BepInEx.Bootstrap.Chainloader.PluginInfos.ContainsKey(AllInOneGuid))
        {
            IsAutoDisabledByAllInOne = true;
            Log.LogWarning("[CloverPit Hardcore] CloverPitAllInOne (com.cloverpit.allinone) を検知したため、重複競合を防ぐため単体版 (com.cloverpit.hardcore) を自動停止しました。 / Detected CloverPitAllInOne (com.cloverpit.allinone); auto-disabled standalone CloverPit Hardcore (com.cloverpit.hardcore) to prevent conflicts.");
            // Disabling the component inside Awake stops Unity from calling Start, so none of the
            // later setup runs.
            this.enabled = false;
            return;
        }

        // Initialize Config
        CloverPitAllInOne.Config.ModConfig.Init(this.Config);

        // The Harmony id is the plugin GUID, so UnpatchSelf in Start removes only the patches made
        // under this id.
        _harmony = new HarmonyLib.Harmony(PluginGuid);
        Patches.PatchManager.ApplyCoreSafetyPatches(_harmony);

        _hostObject = new UnityEngine.GameObject(HostObjectName);
        // HideAndDontSave keeps the host out of the hierarchy and saved scenes, and
        // DontDestroyOnLoad keeps the UI and controller components alive across scene loads.
        _hostObject.hideFlags = UnityEngine.HideFlags.HideAndDontSave;
        UnityEngine.Object.DontDestroyOnLoad(_hostObject);
        _hostObject.AddComponent<UI.ModMenuUI>();
        _hostObject.AddComponent<Features.Tab1RuntimeController>();

        Log.LogInfo($"{PluginName} v{PluginVersion} [{PackageEdition}] awake (Toggle: {CloverPitAllInOne.Config.ModConfig.MenuToggleKey.Value}, Lang: {CloverPitAllInOne.Config.ModConfig.LanguageMode.Value} -> {UI.Localization.CurrentLanguage}, Leaderboard: Disabled)");
    }

    private void Start()
    {
        // Safety Check during Start
        if (IsAutoDisabledByAllInOne) return;
        // The same lookup runs again here, after every plugin's Awake, in case the all-in-one key
        // was only added after this plugin's Awake ran.
        if (BepInEx.Bootstrap.Chainloader.PluginInfos != null &&
            BepInEx.Bootstrap.Chainloader.PluginInfos.ContainsKey(AllInOneGuid))
        {
            IsAutoDisabledByAllInOne = true;
            Log.LogWarning("[CloverPit Hardcore] CloverPitAllInOne (com.cloverpit.allinone) を検知したため単体版を停止します。 / Detected CloverPitAllInOne; shutting down standalone CloverPit Hardcore.");
            // Teardown here reverses all of Awake's setup, because by this point the host object
            // and core patches already exist.
            if (_hostObject != null) UnityEngine.Object.Destroy(_hostObject);
            _harmony?.UnpatchSelf();
            this.enabled = false;
            return;
        }

        // The conditional patches use the Harmony instance created in Awake, so they are only
        // applied after the core safety patches.
        Patches.PatchManager.ApplyConditionalFeaturePatches(_harmony);
    }
}
