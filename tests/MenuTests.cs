/*
 * Drives the mod menu as a player would, with the toggle key, labelled buttons, sliders and mouse
 * drags fed through HostTest into simulated frames. Each test checks the outcome in ModConfig, in
 * static state such as ModMenuUI.IsOpen, Localization and the cursor, and in the GUI draw log.
 * Every test starts from HostTest's defaults: F1, a 1920x1080 screen, English and the Home tab.
 */
using System.Collections.Generic;
using System.IO;
using CloverPitAllInOne.Config;
using CloverPitAllInOne.UI;
using Panik;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

namespace CloverPitAllInOne.Tests
{
    public class MenuTests : HostTest
    {
        [Fact]
        public void MenuKey_OpensAndCloses_WithTheCursorFreeWhileOpen()
        {
            Cursor.lockState = CursorLockMode.Locked; Cursor.visible = false;
            Key(KeyCode.F1);
            Assert.True(ModMenuUI.IsOpen);
            Assert.Contains("[Window ", Drawn);
            Cursor.lockState = CursorLockMode.Locked; // the game locks it again
            // One more frame after the game relocks the cursor shows that the menu frees it on
            // every frame it is open, not just at the moment it opens.
            UnityHost.RunFrame();
            Assert.Equal((CursorLockMode.None, true), (Cursor.lockState, Cursor.visible));

            Key(KeyCode.F1);
            Assert.False(ModMenuUI.IsOpen);
            Assert.DoesNotContain("[Window ", Drawn);
            Assert.Equal((CursorLockMode.Locked, false), (Cursor.lockState, Cursor.visible));

            Key(KeyCode.F1);
            Press("×");
            Assert.False(ModMenuUI.IsOpen);
            // HostTest does not reset the cursor, so the test leaves it free here.
            Cursor.lockState = CursorLockMode.None; Cursor.visible = true;
        }

        [Fact]
        public void Window_MovedAndResized_IsSavedToConfig()
        {
            OpenMenu();
            Rect w = Window();
            // A 50,30 drag that starts inside the window's drag area moves the saved position by
            // exactly that much.
            Drag(w.x + 100, w.y + 10, 50, 30);
            Assert.Equal((w.x + 50, w.y + 30), (ModConfig.WindowX.Value, ModConfig.WindowY.Value));

            // From the moved rect, w.x + 50 + width - 10 lands just inside the bottom-right
            // corner, where a 40,-20 drag resizes instead of moving.
            Drag(w.x + 50 + w.width - 10, w.y + 30 + w.height - 10, 40, -20);
            Assert.Equal((w.width + 40, w.height - 20), (ModConfig.WindowWidth.Value, ModConfig.WindowHeight.Value));
            Assert.Contains($"WindowWidth = {w.width + 40}", File.ReadAllText(HostFixture.ConfigFilePath));
        }

        [Fact]
        public void Window_IsClampedToTheScreen_AndResetRestoresTheDefault()
        {
            OpenMenu();
            // At 800x600 the window keeps a 10-pixel margin: the height becomes 600 - 2 * 10 = 580
            // and the top sits at 10.
            Screen.width = 800; Screen.height = 600;
            UnityHost.RunFrame();
            Rect small = Window();
            Assert.Equal(580f, small.height);
            Assert.Equal(10f, small.y);
            Assert.InRange(small.x, 10f, 800f - small.width - 10f);

            Screen.width = 1920; Screen.height = 1080;
            // The default rect is centred on 1920x1080: (1920 - 740) / 2 = 590 and (1080 - 660) /
            // 2 = 210.
            Press("Reset Window");
            Assert.Equal((590f, 210f, 740f, 660f), (ModConfig.WindowX.Value, ModConfig.WindowY.Value, ModConfig.WindowWidth.Value, ModConfig.WindowHeight.Value));
            Assert.Equal(new Rect(590, 210, 740, 660), Window());
            // A stray mouse-up after the reset must not save the earlier rect back.
            Mouse(EventType.MouseUp, 0, 0);
            Assert.Equal(new Rect(590, 210, 740, 660), Window());
            Assert.Equal((590f, 210f), (ModConfig.WindowX.Value, ModConfig.WindowY.Value));
        }

        [Fact]
        public void FullScreenToggle_AndSidebarTabs()
        {
            OpenMenu();
            Press("Full-Screen");
            Assert.True(ModConfig.MenuFullScreenMode.Value);
            // Full screen is sized from the screen: 6% of 1920 and 1080 gives the corner
            // 115.2,64.8, and 88% gives the size 1689.6,950.4.
            Assert.Contains("[Window 115.2,64.8,1689.6,950.4]", Drawn);
            Press("Compact Mode");
            Assert.False(ModConfig.MenuFullScreenMode.Value);

            Press("Hardcore");
            Assert.Equal("Hardcore", ModConfig.SelectedSidebarTab.Value);
            Assert.Contains("Virtual Memory Card Presets", Drawn);
            Press("Home");
            Assert.Equal("Home", ModConfig.SelectedSidebarTab.Value);
            Assert.Contains("Mod Compatibility", Drawn);
        }

        [Fact]
        public void Settings_LanguageButtons_SetTheMode()
        {
            OpenMenu();
            Press("日本語");
            Assert.Equal("Japanese", ModConfig.LanguageMode.Value);
            Assert.True(Localization.IsJapanese);
            Press("English");
            Assert.Equal(("English", ModLanguage.English), (ModConfig.LanguageMode.Value, Localization.CurrentLanguage));
            Press("Auto");
            Assert.Equal("Auto", ModConfig.LanguageMode.Value);
        }

        [Fact]
        public void Settings_Rebind_TakesTheNextKey_AndEscapeKeepsIt()
        {
            OpenMenu();
            Press("Rebind");
            // The key pressed after Rebind is bound rather than taken as a toggle, so the menu
            // stays open.
            Key(KeyCode.F2);
            Assert.Equal(KeyCode.F2, ModConfig.MenuToggleKey.Value.MainKey);
            Assert.True(ModMenuUI.IsOpen);

            Press("Rebind");
            // Escape cancels the rebind, and the F2 press after it closes the menu, which shows F2
            // is still the live toggle key.
            Key(KeyCode.Escape);
            Assert.Equal(KeyCode.F2, ModConfig.MenuToggleKey.Value.MainKey);
            Key(KeyCode.F2);
            Assert.False(ModMenuUI.IsOpen);
        }

        [Fact]
        public void Settings_BlockToggleOff_LetsInputThroughWhileOpen()
        {
            // With blocking off, the fake pressed button reaches the game while the menu is open.
            Controls.buttonPressed = true;
            OpenMenu();
            Press("Block Game Input");
            Assert.False(ModConfig.BlockGameInputWhenOpen.Value);
            Assert.True(EventSystem.current.enabled);
            Assert.True(Controls.KeyboardButton_PressedGet(null, Controls.KeyboardElement.Space));
            Controls.buttonPressed = false;
        }

        [Fact]
        public void Settings_ScaleAndFontSliders_StoreRoundedValues_AndReset()
        {
            OpenMenu();
            // Values are stored rounded: 1.23 becomes 1.25 and 17.6 becomes 18.
            Slider("UI Scale", 1.23f);
            Assert.Equal(1.25f, ModConfig.UiScale.Value);
            Slider("Font Size", 17.6f);
            Assert.Equal(18, ModConfig.FontSize.Value);
            Assert.Contains("[Slider] UI Scale=1.25", Drawn);

            Press("Reset");
            Press("Reset", 2);
            Assert.Equal((1f, 14), (ModConfig.UiScale.Value, ModConfig.FontSize.Value));
        }

        [Fact]
        public void Language_ForcedMode_ThenTheGameSetting_ThenTheSystemLanguage()
        {
            Data.settings = new Data.Settings { language = Translation.Language.Japanese };
            ModConfig.LanguageMode.Value = "English";
            Assert.Equal(ModLanguage.English, Localization.CurrentLanguage);
            ModConfig.LanguageMode.Value = "Auto";
            Assert.Equal(ModLanguage.Japanese, Localization.CurrentLanguage);

            // French resolves to English. InvalidateCache is needed because the game's setting is
            // cached, whereas the config mode changes above took effect without it.
            Data.settings.language = Translation.Language.French;
            Localization.InvalidateCache();
            Assert.Equal(ModLanguage.English, Localization.CurrentLanguage);

            Application.systemLanguage = SystemLanguage.Japanese;
            Data.settings.language = Translation.Language.Undefined;
            Localization.InvalidateCache();
            Assert.Equal(ModLanguage.Japanese, Localization.CurrentLanguage);

            // Matching of the mode string ignores case.
            ModConfig.LanguageMode.Value = "english";
            Assert.Equal(ModLanguage.English, Localization.CurrentLanguage);
        }

        [Fact]
        public void Language_IsResolvedAgainAfterHalfASecond()
        {
            Data.settings = new Data.Settings { language = Translation.Language.Japanese };
            // The cached language outlives a change to the game setting until 31 frames have run,
            // which passes the half second.
            Assert.True(Localization.IsJapanese);
            Data.settings.language = Translation.Language.English;
            Assert.True(Localization.IsJapanese);
            UnityHost.RunFrames(31);
            Assert.False(Localization.IsJapanese);
        }

        [Fact]
        public void JapaneseMenu_UsesAnInstalledJapaneseFont_OrFallsBack()
        {
            // Meiryo is chosen although Yu Gothic comes earlier in the list, so the pick follows
            // the helper's own preference, not the list order.
            Font.InstalledFontNames = new List<string> { "Arial", "Yu Gothic", "Meiryo" };
            try
            {
                OpenMenu();
                Press("日本語");
                Assert.Equal("Meiryo", JapaneseFontHelper.LoadedFont.name);
                Assert.Contains("(Meiryo)", Drawn);

                // Switching to English first makes the next Japanese press load a font again, now
                // from a list with no Japanese font.
                Press("English");
                Font.InstalledFontNames = new List<string> { "Arial" };
                Press("日本語");
                Assert.Null(JapaneseFontHelper.LoadedFont);
                Assert.Contains("Fallback (Unity Default)", Drawn);
            }
            finally { Font.InstalledFontNames = new List<string>(); }
        }
    }
}
