/*
 * Checks the mod's guards against the fake game and Steam types. Four score-upload paths are
 * refused and counted, and a sync keeps only its download half. While the menu is open, game input
 * reads and the console and seed menu updates stop. Other installed plug-ins are matched against
 * the conflict tables by GUID or name.
 */
using System.Collections;
using System.Threading.Tasks;
using CloverPitAllInOne.Features;
using CloverPitAllInOne.Patches;
using CloverPitAllInOne.UI;
using Panik;
using Steamworks.Data;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

namespace CloverPitAllInOne.Tests
{
    public class SafetyTests : HostTest
    {
        [Fact]
        public async Task Leaderboard_EveryUploadIsBlocked_AndTheMenuCountsThem()
        {
            PlatformAPI.scoresUploaded = 0;
            Leaderboard.scoresSent = 0;
            // The counter is read first because earlier tests in the shared process may already
            // have added to it.
            int before = LeaderboardBlockPatches.BlockedUploadAttempts;

            // Four paths each add one to the count and send nothing: the high-score setter, the
            // Steam upload coroutine (which ends at its first MoveNext), and both async submit
            // calls.
            Assert.False(PlatformAPI.Leaderboards_PlayerHighcoreSet_Try(500));
            IEnumerator upload = PlatformAPI_Steam.Leaderboards_UploadPlayerScore(500);
            Assert.False(upload.MoveNext());
            Assert.Null(await new Leaderboard().SubmitScoreAsync(500));
            Assert.Null(await new Leaderboard().ReplaceScore(500));

            Assert.Equal(0, PlatformAPI.scoresUploaded);
            Assert.Equal(0, Leaderboard.scoresSent);
            Assert.Equal(before + 4, LeaderboardBlockPatches.BlockedUploadAttempts);
            OpenMenu();
            Assert.Contains($"[Blocked: {before + 4}]", Drawn);
        }

        [Fact]
        public void LeaderboardsSync_DropsTheUpload_AndKeepsOnlyARequestedDownload()
        {
            PlatformAPI.scoresUploaded = 0;
            PlatformAPI.topScoresDownloaded = 0;
            int before = LeaderboardBlockPatches.BlockedUploadAttempts;

            // Going by the counters, the flags are upload then download. (true, true) downloads
            // once and counts one blocked upload, (true, false) only counts, and (false, true)
            // only downloads.
            PlatformAPI.LeaderboardsSync(true, true);
            Assert.Equal((0, 1, before + 1), (PlatformAPI.scoresUploaded, PlatformAPI.topScoresDownloaded, LeaderboardBlockPatches.BlockedUploadAttempts));
            PlatformAPI.LeaderboardsSync(true, false);
            Assert.Equal((0, 1, before + 2), (PlatformAPI.scoresUploaded, PlatformAPI.topScoresDownloaded, LeaderboardBlockPatches.BlockedUploadAttempts));
            PlatformAPI.LeaderboardsSync(false, true);
            Assert.Equal((0, 2, before + 2), (PlatformAPI.scoresUploaded, PlatformAPI.topScoresDownloaded, LeaderboardBlockPatches.BlockedUploadAttempts));
        }

        private static bool AnyInputRead() =>
            Controls.MouseButton_PressedGet(null, Controls.MouseElement.LeftButton)
            || Controls.KeyboardButton_HoldGet(null, Controls.KeyboardElement.Space)
            || Controls.JoystickButton_ReleasedGet(null, Controls.JoystickElement.ButtonSouth)
            || Controls.ActionButton_PressedGet(null, Controls.InputAction.Interact, false)
            || Controls.ActionAxis_GetValue(null, Controls.InputAction.MoveX, true) != 0f
            || Controls.MouseAxis_ValueGet(null, Controls.MouseElement.AxisX) != 0f;

        [Fact]
        public void InputBlock_MenuOpen_GameReadsNothing_Closed_AllPassesThrough()
        {
            // Every fake input source reports pressed and a full axis, so any read that the block
            // lets through would show.
            Controls.buttonPressed = Controls.buttonHeld = Controls.buttonReleased = true;
            Controls.axisValue = 1f;
            try
            {
                OpenMenu();
                // The update counters are taken after opening, so an unchanged count over the next
                // frame shows the console and seed menus skipped their updates.
                int console = ConsolePrompt.updatesRun, seed = SeedMenuScript.updatesRun;
                UnityHost.RunFrame();
                Assert.False(AnyInputRead());
                Assert.Equal((console, seed), (ConsolePrompt.updatesRun, SeedMenuScript.updatesRun));
                Assert.False(EventSystem.current.enabled);

                Key(KeyCode.F1);
                // One frame after closing lets the blocked updates run again.
                UnityHost.RunFrame();
                Assert.True(Controls.MouseButton_PressedGet(null, Controls.MouseElement.LeftButton));
                Assert.Equal(1f, Controls.ActionAxis_GetValue(null, Controls.InputAction.MoveX, true));
                Assert.True(ConsolePrompt.updatesRun > console && SeedMenuScript.updatesRun > seed);
                Assert.True(EventSystem.current.enabled);
            }
            finally
            {
                Controls.buttonPressed = Controls.buttonHeld = Controls.buttonReleased = false;
                Controls.axisValue = 0f;
            }
        }

        [Fact]
        public void ModScan_RecordsMatchesByGuidOrName_AndTheHomeCardShowsTheSkip()
        {
            // The fixture started the plug-in beside com.example.autobuy and "Wide FOV".
            Assert.True(ModCompatibilityDetector.TryGetConflictingMods(ModCompatibilityDetector.ConflictCategory.AutoPickAndShop, out string autoPick));
            // A match is reported as the plug-in's name followed by its GUID in brackets.
            Assert.Equal("Shop Helper (com.example.autobuy)", autoPick);
            Assert.True(ModCompatibilityDetector.TryGetConflictingMods(ModCompatibilityDetector.ConflictCategory.CameraAndFov, out string camera));
            Assert.Equal("Wide FOV (com.example.view)", camera);
            Assert.False(ModCompatibilityDetector.TryGetConflictingMods(ModCompatibilityDetector.ConflictCategory.QoLSpeedAndAnim, out _));
            Assert.False(ModCompatibilityDetector.TryGetConflictingMods(ModCompatibilityDetector.ConflictCategory.None, out _));
            // The count is the two plug-ins the fixture added.
            Assert.Equal(2, ModCompatibilityDetector.OtherPluginCount);

            OpenMenu();
            // One module is skipped because of the auto-pick match, and the Home card names the
            // plug-in that caused the skip.
            Assert.Contains("Auto-Skipped: 1", Drawn);
            Assert.Contains("! Auto-Disabled: AutoCharmPicker (Detected: Shop Helper (com.example.autobuy))", Drawn);
        }

        [Fact]
        public void ModScan_AutoDetectOff_RecordsNothing()
        {
            OpenMenu();
            Press("Auto-Detect Conflicting Mods");
            Assert.False(Config.ModConfig.AutoDetectConflictingMods.Value);
            try
            {
                // With detection off, a fresh scan clears the earlier matches, the skipped modules
                // and the plug-in count.
                ModCompatibilityDetector.ScanInstalledMods();
                Assert.False(ModCompatibilityDetector.TryGetConflictingMods(ModCompatibilityDetector.ConflictCategory.AutoPickAndShop, out _));
                Assert.Empty(ModCompatibilityDetector.GetAllSkippedModules());
                Assert.Equal(0, ModCompatibilityDetector.OtherPluginCount);
            }
            finally
            {
                Config.ModConfig.AutoDetectConflictingMods.Value = true;
                // Detection is switched back on and the scan rerun, so later tests see the
                // fixture's two matches again.
                ModCompatibilityDetector.ScanInstalledMods();
            }
        }
    }
}
