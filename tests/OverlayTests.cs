/*
 * Checks what an active card adds on top of the game: the screen vignette, the warning telop, the
 * badge, the toast and lowered music pitch. It also checks that the menu's atmosphere, badge and
 * pitch settings switch each of these off.
 */
using CloverPitAllInOne.Config;
using CloverPitAllInOne.Features;
using UnityEngine;
using Xunit;

namespace CloverPitAllInOne.Tests
{
    public class OverlayTests : HostTest
    {
        private const string DevilTelop = "[Label] ⚠ WARNING: Devil's Roulette ENGAGED ⚠";

        [Fact]
        public void Overlay_ShowsVignetteTelopBadgeAndToast_AndLowersBgmPitch()
        {
            Music.pitch = 1f;
            Assert.Equal(1f, Music.PitchApply());
            VirtualMemoryCardHelper.SetCardActive(VirtualMemoryCardHelper.VirtualCardId.DevilsRoulette, true);
            UnityHost.RunFrame();
            Assert.Contains("[Texture 0.75,0.05,0.08,0.", Drawn); // the vignette, in the card's colour
            Assert.Contains("[Label] Challenge: Devil's Roulette", Drawn);
            Assert.Contains(DevilTelop, Drawn);
            Assert.Contains("[Label] 2.5x 666 chance", Drawn);
            // At the default intensity of 0.25, Devil's Roulette lowers a pitch of 1 to 0.95.
            Assert.Equal(0.95f, Music.PitchApply(), 3);

            // The telop times out within 200 frames. The menu's preview button brings it back, and
            // the check runs after the menu is closed again.
            UnityHost.RunFrames(200);
            Assert.DoesNotContain(DevilTelop, Drawn);
            OpenMenu();
            Press("Hardcore");
            Press("Preview Warning Telop");
            Key(KeyCode.F1);
            Assert.Contains(DevilTelop, Drawn);

            GameplayData.coins = 100;
            SlotMachineScript._666RoundLostCoinsAdd(1);
            UnityHost.RunFrame();
            // The penalty toast reports 25 of the 100 coins taken.
            Assert.Contains("[Box] Devil's Roulette: Extra 666 penalty -25 coins!", Drawn);
        }

        [Fact]
        public void Overlay_FollowsItsSettings()
        {
            VirtualMemoryCardHelper.SetCardActive(VirtualMemoryCardHelper.VirtualCardId.Minimalist, true);
            Music.pitch = 1f;
            ModConfig.VirtualCardBgmPitchEnabled.Value = false;
            Assert.Equal(1f, Music.PitchApply());
            ModConfig.VirtualCardBgmPitchEnabled.Value = true;
            ModConfig.VirtualCardAtmosphereIntensity.Value = 1f;
            // At full intensity, Minimalist lowers the pitch to 0.8.
            Assert.Equal(0.8f, Music.PitchApply(), 3);

            ModConfig.ShowVirtualCardBadge.Value = false;
            ModConfig.VirtualCardAtmosphereEnabled.Value = false;
            UnityHost.RunFrame();
            Assert.DoesNotContain("Challenge:", Drawn);
            Assert.DoesNotContain("[Texture", Drawn);
            Assert.DoesNotContain("WARNING", Drawn);
            // With the atmosphere off, the pitch stays at 1 even though the pitch setting is still
            // on.
            Assert.Equal(1f, Music.PitchApply());
        }
    }
}
