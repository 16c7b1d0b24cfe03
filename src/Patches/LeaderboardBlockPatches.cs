/*
 * Blocks score uploads at the game layer with three Harmony prefixes and, where present, at the
 * Steamworks Leaderboard layer with one shared prefix. Each intercepted attempt is counted in
 * BlockedUploadAttempts. ApplySteamworksLayerPatches runs after the game-layer classes are
 * patched, adds the optional hooks, and sets IsArmed and ActiveHookCount. Every prefix returns
 * false except the LeaderboardsSync one, which lets a download proceed after clearing the upload
 * flag. The replacement results are empty: false, an already finished Task, or a coroutine that
 * yields nothing.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Threading.Tasks;
using HarmonyLib;

namespace CloverPitAllInOne.Patches
{
    /// <summary>
    /// Safe Mode (Leaderboard Block).
    /// Prevents online leaderboard submission from the base game using both game-layer
    /// hooks (PlatformAPI.Leaderboards_PlayerHighcoreSet_Try, PlatformAPI.LeaderboardsSync,
    /// PlatformAPI_Steam.Leaderboards_UploadPlayerScore) and an OPTIONAL low-level Steamworks
    /// double-hook. There is no local score fabrication/serialization path in this module.
    /// </summary>
    internal static class LeaderboardBlockPatches
    {
        /// <summary>
        /// Set true at the end of ApplySteamworksLayerPatches, whether or not the optional hooks
        /// were found; it stays false until that call.
        /// </summary>
        public static bool IsArmed { get; private set; }
        /// <summary>
        /// 3 plus one for each Steamworks method patched, so 3, 4 or 5.
        /// </summary>
        public static int ActiveHookCount { get; private set; }
        /// <summary>
        /// Incremented by all four intercepting prefixes, with the LeaderboardsSync prefix counting
        /// only calls that asked to upload.
        /// </summary>
        public static int BlockedUploadAttempts { get; private set; }

        /// <summary>
        /// Ends on its first MoveNext without yielding, so anything iterating the replacement
        /// coroutine finishes at once.
        /// </summary>
        private static IEnumerator EmptyCoroutine() { yield break; }

        internal static void ApplySteamworksLayerPatches(Harmony harmony)
        {
            // Starts at 3 to cover the game-layer patch classes that PatchManager applies just
            // before this call.
            int hookCount = 3; // Base: PlayerHighscoreSet_Try + LeaderboardsSync(upload block) + Steam upload coroutine
            // Without a Harmony instance nothing extra can be patched, so the base count is
            // recorded and the method returns without logging.
            if (harmony == null)
            {
                ActiveHookCount = hookCount;
                IsArmed = true;
                return;
            }

            try
            {
                // OPTIONAL second layer. Skipped if Steamworks.Data.Leaderboard or its
                // methods are not found; game-layer hooks remain active.
                Type lbType = AccessTools.TypeByName("Steamworks.Data.Leaderboard");
                if (lbType != null)
                {
                    MethodInfo prefix = AccessTools.Method(typeof(LeaderboardBlockPatches), nameof(SteamLeaderboardUploadPrefix));
                    string[] methods = new[] { "SubmitScoreAsync", "ReplaceScore" };
                    for (int mi = 0; mi < methods.Length; mi++)
                    {
                        // Each name is looked up separately, and a missing one is simply skipped;
                        // for example, if only SubmitScoreAsync is found, the count ends at 4.
                        MethodInfo m = AccessTools.Method(lbType, methods[mi]);
                        if (m != null)
                        {
                            harmony.Patch(m, prefix: new HarmonyMethod(prefix));
                            hookCount++;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Plugin.Log?.LogWarning($"[SafeMode] Optional Steamworks direct hook skipped (game-layer hooks remain active): {ex.Message}");
            }

            ActiveHookCount = hookCount;
            IsArmed = true;
            Plugin.Log?.LogInfo($"[SafeMode] Leaderboard upload protection ARMED ({ActiveHookCount} hooks active, forced ON).");
        }

        /// <summary>
        /// Declared with MethodBase and an object __result so that one prefix fits both Steamworks
        /// methods, whatever their return types. The replacement is a completed task built for that
        /// return type, and returning false skips the upload. If building the task throws, the
        /// plain completed Task is used instead.
        /// </summary>
        private static bool SteamLeaderboardUploadPrefix(MethodBase __originalMethod, ref object __result)
        {
            try
            {
                BlockedUploadAttempts++;
                MethodInfo mi = __originalMethod as MethodInfo;
                if (mi != null) __result = CreateCompletedNullTask(mi.ReturnType);
                Plugin.Log?.LogInfo($"[SafeMode] Blocked Steamworks leaderboard upload: {__originalMethod?.DeclaringType?.Name}.{__originalMethod?.Name}");
            }
            catch (Exception ex)
            {
                Plugin.Log?.LogError($"[LeaderboardBlock] SteamLeaderboardUploadPrefix error: {ex}");
                __result = Task.CompletedTask;
            }
            return false;
        }

        /// <summary>
        /// Builds an already finished task matching the declared return type. For Task&lt;int&gt;
        /// it calls Task.FromResult&lt;int&gt;(0), and for a reference result type it calls
        /// FromResult with null. A non-generic Task, any other type, or a reflection failure yields
        /// Task.CompletedTask.
        /// </summary>
        private static object CreateCompletedNullTask(Type taskReturnType)
        {
            try
            {
                if (taskReturnType != null && taskReturnType.IsGenericType && taskReturnType.GetGenericTypeDefinition() == typeof(Task<>))
                {
                    Type resultType = taskReturnType.GetGenericArguments()[0];
                    MethodInfo fromResult = typeof(Task).GetMethod(nameof(Task.FromResult))?.MakeGenericMethod(resultType);
                    if (fromResult != null)
                    {
                        object value = resultType.IsValueType ? Activator.CreateInstance(resultType) : null;
                        return fromResult.Invoke(null, new object[] { value });
                    }
                }
            }
            catch { }
            return Task.CompletedTask;
        }

        [HarmonyPatch(typeof(Panik.PlatformAPI), "Leaderboards_PlayerHighcoreSet_Try")]
        internal static class BlockPlayerHighscoreSetPatch
        {
            /// <summary>
            /// Every call counts as a blocked attempt and reports false to the caller, and the
            /// original never runs.
            /// </summary>
            private static bool Prefix(ref bool __result)
            {
                try { BlockedUploadAttempts++; __result = false; }
                catch (Exception ex)
                {
                    Plugin.Log?.LogError($"[LeaderboardBlock] BlockPlayerHighscoreSetPatch error: {ex}");
                    __result = false;
                }
                return false;
            }
        }

        [HarmonyPatch(typeof(Panik.PlatformAPI), "LeaderboardsSync")]
        internal static class BlockLeaderboardsSyncUploadPatch
        {
            /// <summary>
            /// uploadPlayerScore is taken by ref, so clearing it changes the argument the original
            /// receives.
            /// </summary>
            private static bool Prefix(ref bool uploadPlayerScore, bool downloadTopScores)
            {
                try
                {
                    if (uploadPlayerScore)
                    {
                        BlockedUploadAttempts++;
                        uploadPlayerScore = false; // Keep only the download/refresh path if requested.
                        Plugin.Log?.LogInfo("[SafeMode] Blocked PlatformAPI.LeaderboardsSync(uploadPlayerScore: true).");
                    }
                    // The original runs only when top scores were requested. For example, (true,
                    // true) runs as (false, true), while (true, false) is skipped entirely.
                    return downloadTopScores;
                }
                catch (Exception ex)
                {
                    // On error, the upload flag is cleared and the original is skipped, so neither
                    // upload nor download happens.
                    Plugin.Log?.LogError($"[LeaderboardBlock] BlockLeaderboardsSyncUploadPatch error: {ex}");
                    uploadPlayerScore = false;
                    return false;
                }
            }
        }

        [HarmonyPatch(typeof(PlatformAPI_Steam), "Leaderboards_UploadPlayerScore")]
        internal static class BlockSteamUploadCoroutinePatch
        {
            /// <summary>
            /// The caller receives the empty coroutine instead of the upload routine, on both the
            /// normal and the error path, and the original is never entered.
            /// </summary>
            private static bool Prefix(ref IEnumerator __result)
            {
                try
                {
                    BlockedUploadAttempts++;
                    __result = LeaderboardBlockPatches.EmptyCoroutine();
                    Plugin.Log?.LogInfo("[SafeMode] Blocked PlatformAPI_Steam.Leaderboards_UploadPlayerScore().");
                }
                catch (Exception ex)
                {
                    Plugin.Log?.LogError($"[LeaderboardBlock] BlockSteamUploadCoroutinePatch error: {ex}");
                    __result = LeaderboardBlockPatches.EmptyCoroutine();
                }
                return false;
            }
        }
    }
}
