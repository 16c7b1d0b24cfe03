/*
 * Applies the mod's Harmony patch classes in two passes and records which module IDs had at least
 * one class patched. The core pass patches the leaderboard block, arms its optional Steamworks
 * layer, and adds the input block when config allows. The feature pass scans installed mods first,
 * then patches each enabled module unless the detector reports a conflict for its category. Both
 * passes go through PatchTypesUnconditional, which patches class by class and carries on after a
 * failure.
 */
using System;
using System.Collections.Generic;
using CloverPitAllInOne.Config;
using CloverPitAllInOne.Features;
using HarmonyLib;

namespace CloverPitAllInOne.Patches
{
    /// <summary>
    /// Unified Harmony patch manager.
    ///
    /// Each module-specific patch is applied only when:
    ///   (1) its module is enabled, AND
    ///   (2) no conflict is reported by the installed-mod scan.
    /// Core safety patches are applied independently of the feature modules:
    /// the leaderboard/upload block always, the input block when enabled in config.
    ///
    /// Both ApplyCoreSafetyPatches and ApplyConditionalFeaturePatches are idempotent.
    /// </summary>
    internal static class PatchManager
    {
        /// <summary>
        /// Module IDs are compared case-sensitively; callers read this set through
        /// PatchedModuleCount and IsModulePatched.
        /// </summary>
        private static readonly HashSet<string> _patchedModules = new HashSet<string>(StringComparer.Ordinal);
        /// <summary>
        /// Each flag is set before any patching starts, so a pass runs once even if some of its
        /// patches fail.
        /// </summary>
        private static bool _coreSafetyPatched;
        private static bool _featurePatchesApplied;

        public static int PatchedModuleCount => _patchedModules.Count;
        public static bool IsModulePatched(string moduleId) => _patchedModules.Contains(moduleId);

        /// <summary>
        /// Applies the core safety patches:
        /// - Leaderboard prevention (Safe Mode)
        /// - In-game input blocking (if enabled)
        /// </summary>
        public static void ApplyCoreSafetyPatches(Harmony harmony)
        {
            // A null Harmony returns before the flag is set, so a later call with a real instance
            // can still patch.
            if (_coreSafetyPatched || harmony == null) return;
            _coreSafetyPatched = true;

            // These three classes are patched first because ApplySteamworksLayerPatches counts
            // them as its base of 3 hooks.
            PatchTypesUnconditional(harmony, "LeaderboardBlock",
                typeof(LeaderboardBlockPatches.BlockPlayerHighscoreSetPatch),
                typeof(LeaderboardBlockPatches.BlockLeaderboardsSyncUploadPatch),
                typeof(LeaderboardBlockPatches.BlockSteamUploadCoroutinePatch));

            // Optional low-level Steamworks hook; game-layer hooks remain active if it is skipped.
            LeaderboardBlockPatches.ApplySteamworksLayerPatches(harmony);

            // Input block — only if enabled
            if (ModConfig.BlockGameInputWhenOpen == null || ModConfig.BlockGameInputWhenOpen.Value)
            {
                // A null config entry counts as enabled. The choice is made once, since the flag
                // above stops later calls, so changing the setting afterwards neither adds nor
                // removes these patches.
                PatchTypesUnconditional(harmony, "InputBlock",
                    typeof(InputBlockPatches.PanikControlsBlockPatch),
                    typeof(InputBlockPatches.ConsolePromptInputBlockPatch),
                    typeof(InputBlockPatches.SeedMenuInputBlockPatch));
            }
        }

        /// <summary>
        /// Applies module-specific patches. Modules that conflict with installed mods
        /// are skipped entirely.
        /// </summary>
        public static void ApplyConditionalFeaturePatches(Harmony harmony)
        {
            // Same once-only guard as the core pass; a null Harmony leaves the flag unset so that
            // a retry is possible.
            if (_featurePatchesApplied || harmony == null) return;
            _featurePatchesApplied = true;

            // Must run before TryPatchModule, which asks the detector for conflicts found by this
            // scan.
            ModCompatibilityDetector.ScanInstalledMods();

            // ---- Virtual Memory Cards ----
            bool virtualEnabled = ModConfig.EnableVirtualCardsPatch.Value || VirtualMemoryCardHelper.AnyCardActive;
            // The module is enabled either by its config entry or by any card already being
            // active, so active cards keep their patches even with the entry turned off.
            TryPatchModule(harmony, "VirtualMemoryCards",
                "仮想メモリーカード (Hardcore)",
                "Virtual Memory Cards (Hardcore)",
                virtualEnabled,
                ModCompatibilityDetector.ConflictCategory.None,
                typeof(VirtualMemoryCardPatches.AtmosphereBgmPitchPatch),
                typeof(VirtualMemoryCardPatches.DevilsRoulette666ChancePatch),
                typeof(VirtualMemoryCardPatches.DevilsRoulette666PenaltyPatch),
                typeof(VirtualMemoryCardPatches.DevilsRouletteInterestRewardPatch),
                typeof(VirtualMemoryCardPatches.VirtualCardsPatternPayoutPatch),
                typeof(VirtualMemoryCardPatches.HyperinflationDebtScalingPatch),
                typeof(VirtualMemoryCardPatches.HyperinflationShopPricePatch),
                typeof(VirtualMemoryCardPatches.HyperinflationRestockCostPatch),
                typeof(VirtualMemoryCardPatches.HyperinflationFreeRerollConsumePatch),
                typeof(VirtualMemoryCardPatches.HyperinflationLittleBetTicketsPatch),
                typeof(VirtualMemoryCardPatches.HyperinflationBigBetTicketsPatch),
                typeof(VirtualMemoryCardPatches.HyperinflationRoundsLeftTicketsPatch),
                typeof(VirtualMemoryCardPatches.MinimalistMaxCharmsCapPatch),
                typeof(VirtualMemoryCardPatches.OneShotBetFreePatch),
                typeof(VirtualMemoryCardPatches.OneShotBetMidPatch),
                typeof(VirtualMemoryCardPatches.OneShotBetMaxPatch),
                typeof(VirtualMemoryCardPatches.ChaosCallAutoRandomPhonePatch),
                typeof(VirtualMemoryCardPatches.RoundEndVirtualCardEffectsPatch));

            // The count covers every module ID recorded so far, including core ones added by
            // ApplyCoreSafetyPatches.
            Plugin.Log?.LogInfo($"[PatchManager] Applied {_patchedModules.Count} conditional patch module(s) safely [Hardcore].");
        }

        /// <summary>
        /// Disabled modules are skipped without any record. When a conflict is reported, the skip
        /// is recorded with both names and the conflicting mods, nothing is patched, and the module
        /// stays out of _patchedModules.
        /// </summary>
        private static void TryPatchModule(
            Harmony harmony,
            string moduleId,
            string jpName,
            string enName,
            bool enabled,
            ModCompatibilityDetector.ConflictCategory conflictCategory,
            params Type[] patchTypes)
        {
            if (!enabled) return;
            if (ModCompatibilityDetector.TryGetConflictingMods(conflictCategory, out string conflicts))
            {
                ModCompatibilityDetector.RecordModuleSkipped(moduleId, jpName, enName, conflicts);
                return;
            }
            PatchTypesUnconditional(harmony, moduleId, patchTypes);
        }

        /// <summary>
        /// A null or empty list does nothing, and null entries are skipped. Each class is patched
        /// in its own try, so one failure is logged and the rest still apply. The module ID is
        /// recorded if at least one class succeeded; for example, 2 of 3 classes patched still
        /// marks the module as patched.
        /// </summary>
        private static void PatchTypesUnconditional(Harmony harmony, string moduleId, params Type[] patchTypes)
        {
            if (patchTypes == null || patchTypes.Length == 0) return;
            bool anyPatched = false;
            for (int i = 0; i < patchTypes.Length; i++)
            {
                var t = patchTypes[i];
                if (t == null) continue;
                try
                {
                    harmony.PatchAll(t);
                    anyPatched = true;
                }
                catch (Exception ex)
                {
                    Plugin.Log?.LogError($"[PatchManager] Failed to patch {t.FullName}: {ex}");
                }
            }
            if (anyPatched) _patchedModules.Add(moduleId);
        }
    }
}
