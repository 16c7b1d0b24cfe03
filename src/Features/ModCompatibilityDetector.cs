/*
 * Finds other BepInEx plugins whose features may clash with this add-on. It matches each plugin's
 * GUID and name against four keyword tables and stores the matches per category in static caches.
 * ScanInstalledMods fills those caches and replaces the previous results; the query methods only
 * read them, so they return nothing until a scan has run. A match in the auto-pick table marks the
 * Auto-Charm Picker as disabled and records it as a skipped module, which callers can check with
 * IsModuleSkipped.
 */
using System;
using System.Collections.Generic;
using BepInEx;
using BepInEx.Bootstrap;

namespace CloverPitAllInOne.Features
{
    /// <summary>
    /// Mod Compatibility Detector.
    /// ─────────────────────────────────────────────────────────
    /// Scans every BepInEx plugin registered with the Chainloader,
    /// classifies them into a small set of keyword buckets, and
    /// exposes simple "is there a conflicting mod installed for
    /// category X?" queries.
    ///
    /// The detector is read-only: it never touches another mod
    /// and a failed scan simply reports "no conflict detected".
    /// ─────────────────────────────────────────────────────────
    /// Conflict categories:
    ///   QoLSpeedAndAnim     → QoL / fast slot / animation-skip mods
    ///   OverflowAndNumberFormat → Any uncap / BigInteger / NumberFormat mods
    ///   CameraAndFov        → FOV / camera-shake / noshake mods
    ///   AutoPickAndShop     → AutoPick/AutoCharmPicker/AutoBuy mods
    /// </summary>
    public static class ModCompatibilityDetector
    {
        /// <summary>Logical groupings of conflicting mods.</summary>
        public enum ConflictCategory
        {
            /// <summary>
            /// None never holds results; TryGetConflictingMods returns false for it.
            /// </summary>
            None                 = 0,
            QoLSpeedAndAnim      = 1,
            OverflowAndNumberFormat = 2,
            CameraAndFov         = 3,
            AutoPickAndShop      = 4,
        }

        // ──────────────────────────────────────────────────────
        // Keyword tables
        // ──────────────────────────────────────────────────────
        // Each entry is matched against the lowercased plugin
        // GUID and name.
        // ──────────────────────────────────────────────────────
        private static readonly string[] KeywordsQoLSpeed = new string[]
        {
            "qol", "qualityoflife",
            "fastslot",
            "speedup",
            "turboslot",
            "timescale",
            "fastspin",
            "instantspin",
            "cloverqol", "cloverpitqol",
            "betterclover",
            "skipanim",
            "animation",
            "fastpack",
            "memorypack",
            "qolverpit",
            "cloverplusplus",
            "addictive", "clovermod", "sandpit"
        };

        /// <summary>
        /// Some keywords appear in more than one table (cloverplusplus, addictive, clovermod,
        /// sandpit), so a single plugin can be recorded in several categories.
        /// </summary>
        private static readonly string[] KeywordsOverflow = new string[]
        {
            "overflow", "uncap",
            "biginteger", "bignumber",
            "numberformat",
            "infinity",
            "currencyfix",
            "ticketfix",
            "coinfix",
            "capfix",
            "maxcoins",
            "maxtickets",
            "scientific",
            "nanfix",
            "cloverplusplus",
            "addictive", "clovermod", "sandpit"
        };

        /// <summary>
        /// Matching is by substring, so any plugin whose GUID or name merely contains a word such
        /// as camera or fov is counted.
        /// </summary>
        private static readonly string[] KeywordsCamera = new string[]
        {
            "fov", "camera", "noshake",
            "screenshake",
            "freecam",
            "viewbob",
            "firstperson"
        };

        /// <summary>
        /// A match from this table disables the Auto-Charm Picker during the scan. The underscore
        /// form lets GUIDs written with underscores match too.
        /// </summary>
        private static readonly string[] KeywordsAutoPick = new string[]
        {
            "autopick",
            "autobuy",
            "autocharm",
            "autoshop",
            "shopbot",
            "orderacharm", "order_a_charm",
            "charmamount",
            "clovermod", "sandpit"
        };

        // ──────────────────────────────────────────────────────
        // Detection result cache
        // ──────────────────────────────────────────────────────
        private static readonly Dictionary<ConflictCategory, List<string>> DetectedByCategory
            = new Dictionary<ConflictCategory, List<string>>();

        /// <summary>
        /// Maps a module id to the names of the mods that caused it to be skipped. The ordinal
        /// comparer makes module ids case-sensitive.
        /// </summary>
        private static readonly Dictionary<string, string> SkippedModules
            = new Dictionary<string, string>(StringComparer.Ordinal);

        /// <summary>True after at least one scan has completed.</summary>
        public static bool HasScanned { get; private set; }

        /// <summary>Count of plugins found by the most recent scan.</summary>
        public static int OtherPluginCount { get; private set; }

        /// <summary>True while the AutoPick category appears occupied
        /// by another mod.</summary>
        public static bool AutoPickDisabledByConflict { get; private set; }

        /// <summary>Comma-separated display name(s) of the detected
        /// conflicting auto-pick mod(s).</summary>
        public static string AutoPickConflictModName { get; private set; } = "";

        /// <summary>
        /// Scans every BepInEx plugin currently registered with the
        /// Chainloader and refreshes the conflict-by-category cache.
        /// Each call replaces the previous results. Never throws.
        /// </summary>
        public static void ScanInstalledMods()
        {
            // All results are reset before the config check, so a skipped or failed scan leaves
            // empty results rather than stale ones.
            DetectedByCategory.Clear();
            SkippedModules.Clear();
            OtherPluginCount = 0;

            AutoPickDisabledByConflict = false;
            AutoPickConflictModName = "";

            // HasScanned becomes true even when the scan is turned off or later fails.
            HasScanned = true;

            // When the player turns AutoDetectConflictingMods off, the scan
            // is skipped and no feature is auto-disabled.
            if (Config.ModConfig.AutoDetectConflictingMods != null
                && !Config.ModConfig.AutoDetectConflictingMods.Value)
            {
                Plugin.Log?.LogInfo(
                    "[Compat] AutoDetectConflictingMods is OFF; skipping plugin conflict scan.");
                // Returns with every cache empty, so no category reports a conflict.
                return;
            }

            try
            {
                // PluginInfos is keyed by plugin GUID, so each plugin is visited once.
                var plugins = Chainloader.PluginInfos;
                if (plugins == null) { return; }

                foreach (KeyValuePair<string, PluginInfo> kv in plugins)
                {
                    // A null key becomes an empty string so the string building below cannot throw
                    // on it.
                    string guid = kv.Key ?? "";

                    // Skip ourselves.
                    if (string.Equals(guid, Plugin.PluginGuid, StringComparison.OrdinalIgnoreCase))
                    {
                        continue;
                    }

                    OtherPluginCount++;

                    PluginInfo info = kv.Value;
                    // Without metadata, the GUID stands in as the display name.
                    string name = info?.Metadata?.Name ?? guid;
                    string modLabel = name + " (" + guid + ")";

                    // Build a single combined lowercase haystack:
                    //   <guid> <metadata.Name>
                    string hayLower = (guid + " " + name).ToLowerInvariant();

                    // Each category is checked on its own. For example, a GUID containing
                    // clovermod is recorded under QoL, overflow and auto-pick.
                    CheckAndRecord(ConflictCategory.QoLSpeedAndAnim,
                                   KeywordsQoLSpeed, hayLower, modLabel);
                    CheckAndRecord(ConflictCategory.OverflowAndNumberFormat,
                                   KeywordsOverflow, hayLower, modLabel);
                    CheckAndRecord(ConflictCategory.CameraAndFov,
                                   KeywordsCamera, hayLower, modLabel);
                    CheckAndRecord(ConflictCategory.AutoPickAndShop,
                                   KeywordsAutoPick, hayLower, modLabel);
                }

                // An auto-pick conflict disables our Auto-Charm Picker.
                if (TryGetConflictingMods(ConflictCategory.AutoPickAndShop,
                                          out string autoPickModName))
                {
                    // The flag and name are copied from the auto-pick bucket, so the name lists
                    // every matched plugin, joined with commas.
                    AutoPickDisabledByConflict = true;
                    AutoPickConflictModName = autoPickModName;

                    // Passes both a Japanese and an English module name so the warning line is
                    // written in both languages.
                    RecordModuleSkipped(
                        "AutoCharmPicker",
                        "チャーム自動取得",
                        "Auto-Charm Picker",
                        autoPickModName);
                }

                Plugin.Log?.LogInfo(
                    $"[Compat] Scanned {OtherPluginCount} other BepInEx plugin(s).");
            }
            catch (Exception ex)
            {
                // Results recorded before the exception are kept, because nothing is cleared here.
                Plugin.Log?.LogWarning($"[Compat] Plugin conflict scan failed safely: {ex.Message}");
            }
        }

        /// <summary>
        /// Stops at the first keyword found in the haystack, so a plugin is added at most once per
        /// category however many keywords match. Keywords are lowercase and the haystack is
        /// lowercased, so the ordinal search ignores case in effect.
        /// </summary>
        private static void CheckAndRecord(ConflictCategory category,
                                            string[] keywords,
                                            string combinedLower,
                                            string modLabel)
        {
            for (int i = 0; i < keywords.Length; i++)
            {
                if (combinedLower.IndexOf(keywords[i], StringComparison.Ordinal) >= 0)
                {
                    List<string> bucket;
                    if (!DetectedByCategory.TryGetValue(category, out bucket))
                    {
                        // A bucket is created only on a first match, so categories without matches
                        // have no entry.
                        bucket = new List<string>();
                        DetectedByCategory[category] = bucket;
                    }
                    // The Contains check keeps a label from being listed twice in the same bucket.
                    if (!bucket.Contains(modLabel))
                    {
                        bucket.Add(modLabel);
                    }
                    return;
                }
            }
        }

        // ──────────────────────────────────────────────────────
        // PUBLIC QUERY HELPERS
        // ──────────────────────────────────────────────────────

        /// <summary>
        /// True if at least one BepInEx plugin matching one of the
        /// keyword tables for <paramref name="category"/> is
        /// currently installed.
        /// </summary>
        public static bool TryGetConflictingMods(ConflictCategory category,
                                                  out string joinedModNames)
        {
            // The output is an empty string whenever the method returns false.
            joinedModNames = "";
            if (category == ConflictCategory.None) { return false; }

            List<string> bucket;
            if (DetectedByCategory.TryGetValue(category, out bucket)
                && bucket.Count > 0)
            {
                // Example output: "A (a.guid), B (b.guid)", using the "name (guid)" labels built
                // during the scan.
                joinedModNames = string.Join(", ", bucket);
                return true;
            }
            return false;
        }

        /// <summary>Marks a feature module as disabled and emits a
        /// single warning line so the skip rationale is visible in
        /// the BepInEx log.</summary>
        public static void RecordModuleSkipped(string moduleId,
                                               string jpName,
                                               string enName,
                                               string modNames)
        {
            // A second call with the same module id overwrites the stored names, and each call
            // writes its own warning.
            SkippedModules[moduleId] = modNames;
            Plugin.Log?.LogWarning(
                $"[Compat] 他MODを検知したため「{jpName}」機能を自動無効化しました (検知MOD: {modNames}) / Auto-disabled '{enName}' due to detected mod(s): {modNames}");
        }

        /// <summary>True if <paramref name="moduleId"/> was previously
        /// skipped due to a mod conflict. <paramref name="modNames"/>
        /// receives the comma-separated list of conflicting mods.</summary>
        public static bool IsModuleSkipped(string moduleId, out string modNames)
        {
            // When the id is not found, modNames is null, the default for string.
            return SkippedModules.TryGetValue(moduleId, out modNames);
        }

        /// <summary>
        /// Gets all currently skipped modules and their reasons.
        /// Returns the live dictionary; callers must treat it as read-only.
        /// </summary>
        public static Dictionary<string, string> GetAllSkippedModules()
        {
            // The same dictionary is cleared and refilled by the next scan, so a caller holding it
            // sees those changes.
            return SkippedModules;
        }
    }
}
