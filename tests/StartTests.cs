/*
 * Checks the plug-in's single start in the shared host: config written, patches applied and the
 * host object made. It then reruns parts of that start through reflection to test the guard
 * against the All-in-One plug-in and PatchManager's handling of a failing patch class. Tests that
 * change static state put it back in finally.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using BepInEx.Bootstrap;
using CloverPitAllInOne.Patches;
using CloverPitAllInOne.UI;
using CloverPitAllInOne.Features;
using HarmonyLib;
using UnityEngine;
using Xunit;

namespace CloverPitAllInOne.Tests
{
    public class StartTests : HostTest
    {
        [Fact]
        public void Start_BindsConfig_AppliesPatches_AndCreatesTheHost()
        {
            string cfg = File.ReadAllText(HostFixture.ConfigFilePath);
            Assert.Contains("[General]", cfg);
            Assert.Contains("MenuToggleKey = F1", cfg);
            Assert.Contains("[Language]", cfg);

            Assert.True(LeaderboardBlockPatches.IsArmed);
            Assert.Equal(5, LeaderboardBlockPatches.ActiveHookCount);
            Assert.True(PatchManager.IsModulePatched("LeaderboardBlock"));
            Assert.True(PatchManager.IsModulePatched("InputBlock"));
            Assert.True(PatchManager.IsModulePatched("VirtualMemoryCards"));

            GameObject host = UnityHost.Objects.Single(o => o.name == "CloverPitHardcore_Host");
            // HideAndDontSave keeps the host out of the hierarchy and out of saved scenes. The
            // host carries both the menu and the runtime controller.
            Assert.Equal(HideFlags.HideAndDontSave, host.hideFlags);
            Assert.NotNull(host.GetComponent<ModMenuUI>());
            Assert.NotNull(host.GetComponent<Tab1RuntimeController>());
        }

        [Fact]
        public void AllInOne_Loaded_StopsThePluginAtAwake()
        {
            // Both static flags are private, so reflection sets them: clearing _initialized lets a
            // second Plugin run its Awake as a first start, and the disabled flag is cleared again
            // in finally.
            FieldInfo initialized = typeof(Plugin).GetField("_initialized", BindingFlags.NonPublic | BindingFlags.Static);
            FieldInfo disabled = typeof(Plugin).GetField("<IsAutoDisabledByAllInOne>k__BackingField", BindingFlags.NonPublic | BindingFlags.Static);
            var manager = new GameObject("BepInEx_Manager_2");
            initialized.SetValue(null, false);
            // Registering the All-in-One GUID before Awake is what makes the second plug-in
            // disable itself without making another host.
            HostFixture.AddPlugin(Plugin.AllInOneGuid, "CloverPit All-in-One");
            try
            {
                Plugin second = manager.AddComponent<Plugin>();
                UnityHost.RunFrame();

                Assert.True(Plugin.IsAutoDisabledByAllInOne);
                Assert.False(second.enabled);
                Assert.Single(UnityHost.Objects, o => o.name == "CloverPitHardcore_Host");
            }
            finally
            {
                Chainloader.PluginInfos.Remove(Plugin.AllInOneGuid);
                Object.Destroy(manager);
                // The flags and the plug-in table are put back so that later tests see one running
                // plug-in.
                initialized.SetValue(null, true);
                disabled.SetValue(null, false);
            }
        }

        [HarmonyPatch(typeof(GameplayData), "NoSuchMethod")]
        private static class MissingTargetPatch { private static void Postfix() { } }

        [HarmonyPatch(typeof(GameplayData), nameof(GameplayData.SpinsLeftGet))]
        private static class WorkingPatch { private static void Postfix() { } }

        [Fact]
        public void PatchManager_PassesRunOnce_AndOneFailingClassLeavesTheRest()
        {
            var harmony = new Harmony("tests.second");
            try
            {
                // On a fresh Harmony instance both apply calls add nothing, because the patches
                // were already applied once in this process.
                PatchManager.ApplyCoreSafetyPatches(harmony);
                PatchManager.ApplyConditionalFeaturePatches(harmony);
                Assert.Empty(harmony.GetPatchedMethods());

                MethodInfo patchTypes = typeof(PatchManager).GetMethod("PatchTypesUnconditional", BindingFlags.NonPublic | BindingFlags.Static);
                // The null entry and the class whose target method does not exist are passed over.
                // The module still counts as patched because WorkingPatch applied.
                patchTypes.Invoke(null, new object[] { harmony, "TestModule", new[] { typeof(MissingTargetPatch), null, typeof(WorkingPatch) } });
                // A module whose only class fails is not marked as patched.
                patchTypes.Invoke(null, new object[] { harmony, "BrokenModule", new[] { typeof(MissingTargetPatch) } });

                Assert.True(PatchManager.IsModulePatched("TestModule"));
                Assert.False(PatchManager.IsModulePatched("BrokenModule"));
                // Only SpinsLeftGet ends up patched by this instance.
                Assert.Single(harmony.GetPatchedMethods());
            }
            finally { harmony.UnpatchAll("tests.second"); }
        }
    }
}
