/*
 * Exercises each hardcore card's rules against the fake game types. Cards are switched through the
 * Hardcore tab or SetCardActive, then game getters and actions are called directly and their
 * numbers checked, with the active set stored in config. Several tests set static game fields that
 * HostTest does not reset, and some put them back at the end.
 */
using System.Collections.Generic;
using System.IO;
using System.Numerics;
using BepInEx.Configuration;
using CloverPitAllInOne.Config;
using CloverPitAllInOne.Features;
using Xunit;
using static CloverPitAllInOne.Features.VirtualMemoryCardHelper;

namespace CloverPitAllInOne.Tests
{
    public class VirtualCardTests : HostTest
    {
        [Fact]
        public void Cards_ToggleSoloAndAllOff_FromTheHardcoreTab()
        {
            OpenMenu();
            Press("Hardcore");
            Press("Devil's Roulette");
            Press("Hyperinflation");
            Assert.Equal(2, ActiveCardCount);
            Assert.Contains("Hardcore: 2 ON", Drawn);
            Assert.Contains("Active Now: Devil's Roulette, Hyperinflation", Drawn);

            // The third Solo button belongs to Minimalist: it leaves that card as the only one on,
            // and pressing the card's toggle then clears it.
            Press("Solo", 3);
            Assert.True(IsMinimalistActive);
            Assert.Equal(1, ActiveCardCount);
            Press("Minimalist");
            Assert.False(AnyCardActive);

            Press("Solo", 5);
            Press("One-Shot Gamble");
            Assert.Equal(2, ActiveCardCount);
            Press("Turn All Off");
            Assert.False(AnyCardActive);
            Assert.Contains("Active Now: Off (Vanilla)", Drawn);
        }

        [Fact]
        public void ActiveCards_AreKeptInConfigAcrossARestart()
        {
            SetCardActive(VirtualCardId.ChaosCall, true);
            SetCardActive(VirtualCardId.DevilsRoulette, true);
            string text = File.ReadAllText(HostFixture.ConfigFilePath);
            // ChaosCall was switched on first but is stored after DevilsRoulette, so the list
            // follows a fixed card order, not the order of switching.
            Assert.Contains("ActiveCards = DevilsRoulette,ChaosCall", text);

            // A number added by hand names no card and counts as none.
            File.WriteAllText(HostFixture.ConfigFilePath, text.Replace("ActiveCards = DevilsRoulette,ChaosCall", "ActiveCards = DevilsRoulette,ChaosCall,7"));
            // Binding a new ConfigFile on the edited file rereads the list the way a restart
            // would, and the unknown 7 is dropped.
            ModConfig.Init(new ConfigFile(HostFixture.ConfigFilePath));
            Assert.True(IsDevilsRouletteActive && IsChaosCallActive);
            Assert.Equal(2, ActiveCardCount);
        }

        [Fact]
        public void DevilsRoulette_Raises666ChanceAndPenalty_AndPaysMore()
        {
            GameplayData.sixSixSixChance = 0.02f; GameplayData.interestRate = 5f; GameplayData.coins = 100;
            SlotMachineScript.patternValue = 10;
            Assert.Equal(0.02f, GameplayData.SixSixSix_ChanceGet());

            SetCardActive(VirtualCardId.DevilsRoulette, true);
            // Devil's Roulette multiplies the 666 chance by 2.5 (0.02 to 0.05), interest by 1.5 (5
            // to 7.5) and the pattern value by 1.5 (10 to 15).
            Assert.Equal(0.05f, GameplayData.SixSixSix_ChanceGet(), 5);
            Assert.Equal(7.5f, GameplayData.InterestRateGet());
            Assert.Equal(15, SlotMachineScript._ComputePatternValue());
            SlotMachineScript._666RoundLostCoinsAdd(1);
            // The extra 666 penalty takes a quarter of the coins, so 100 becomes 75.
            Assert.Equal(75, GameplayData.coins);
        }

        [Fact]
        public void Hyperinflation_InflatesDebtAndPrices_AndAddsTickets()
        {
            GameplayData.debt = 100; GameplayData.debtIndex = 0;
            GameplayData.ticketsLittleBet = 1; GameplayData.ticketsBigBet = 2; GameplayData.ticketsRoundsLeft = 1;
            SetCardActive(VirtualCardId.Hyperinflation, true);

            // With a debt of 100, the inflated debt reads 150 at index 0 and 300 at index 2.
            Assert.Equal(150, GameplayData.DebtGetExt(0));
            Assert.Equal(300, GameplayData.DebtGetExt(2));
            Assert.Equal(15, new StoreCapsuleScript().GetCapsuleCost());
            // Capsule prices rise to 15 while the refresh button is priced at 10. Each ticket
            // bonus doubles: 1 to 2, 2 to 4 and 1 to 2.
            Assert.Equal(10, new StoreCapsuleScript { isRefreshButton = true }.GetCapsuleCost());
            Assert.Equal((2L, 4L, 2L), (GameplayData.CloverTickets_BonusLittleBet_Get(), GameplayData.CloverTickets_BonusBigBet_Get(), GameplayData.CloverTickets_BonusRoundsLeft_Get()));
        }

        [Fact]
        public void Hyperinflation_FirstRerollOfEachRoundIsFree()
        {
            StoreCapsuleScript.restockCost = 5;
            StoreCapsuleScript.list = new List<StoreCapsuleScript> { new StoreCapsuleScript() };
            SetCardActive(VirtualCardId.Hyperinflation, true);
            // The test starts without the free reroll, so the cost is the paid one: 5 doubled to
            // 10.
            HyperinflationFreeRerollAvailable = false;
            Assert.Equal(10, StoreCapsuleScript.RestockCost_Get());

            // Round end grants the free reroll, so the cost reads 0 while the capsule's shown cost
            // stays at 15.
            GameplayMaster.FCall_StopPlaying();
            Assert.Equal(0, StoreCapsuleScript.RestockCost_Get());
            Assert.Equal(15, StoreCapsuleScript.list[0].costShown);
            // A restock with the last flag true uses up the free reroll and the cost returns to
            // 10. A restock with the first flag true and the last false makes the cost 0 again.
            StoreCapsuleScript.Restock(false, false, null, false, true);
            Assert.Equal(10, StoreCapsuleScript.RestockCost_Get());
            StoreCapsuleScript.Restock(true, false, null, false, false);
            Assert.Equal(0, StoreCapsuleScript.RestockCost_Get());

            // Chaos Call's own shop shuffle at round end does not use the free reroll.
            SetCardActive(VirtualCardId.ChaosCall, true);
            int restocks = StoreCapsuleScript.restocksDone;
            GameplayMaster.FCall_StopPlaying();
            Assert.Equal(restocks + 1, StoreCapsuleScript.restocksDone);
            Assert.Equal(0, StoreCapsuleScript.RestockCost_Get());
        }

        [Fact]
        public void Minimalist_CapsCharmsAtThree()
        {
            SetCardActive(VirtualCardId.Minimalist, true);
            GameplayData.maxEquippablePowerups = 7;
            // The cap is min(limit, 3): a limit of 7 gives 3, and 2 stays 2.
            Assert.Equal(3, GameplayData.MaxEquippablePowerupsGet());
            GameplayData.maxEquippablePowerups = 2;
            Assert.Equal(2, GameplayData.MaxEquippablePowerupsGet());
            GameplayData.maxEquippablePowerups = 7;
        }

        [Fact]
        public void OneShotGamble_HalvesSpinsOnEachBet_AndDoublesPayout()
        {
            SlotMachineScript.patternValue = 10;
            SetCardActive(VirtualCardId.OneShotGamble, true);
            GameplayData.spinsLeft = 7;
            GameplayMaster._BetMax();
            // Halving rounds up and never goes below one: 7 gives 4 and 1 stays 1. The payout
            // doubles, so 10 becomes 20.
            Assert.Equal(4, GameplayData.spinsLeft);
            GameplayData.spinsLeft = 1;
            GameplayMaster._BetFree();
            Assert.Equal(1, GameplayData.spinsLeft);
            Assert.Equal(20, SlotMachineScript._ComputePatternValue());
        }

        [Fact]
        public void ChaosCall_PicksForThePlayer_AndShufflesTheShopAtRoundEnd()
        {
            var data = new GameplayData { _phone_AbilitiesToPick = new List<AbilityScript.Identifier> { AbilityScript.Identifier.EvilDebt } };
            PhoneUiScript.playerChoice = null;
            TwitchUiScript.isOpen = true;
            SetCardActive(VirtualCardId.ChaosCall, true);

            bool goBack = true, rerolled = true;
            AbilityScript picked = null;
            // With no player choice, the card picks the only offered ability, EvilDebt, and clears
            // the go-back and reroll flags. It closes the Twitch panel and records the pick in the
            // picked flag, the evil-call counter and holeCrossRecorded.
            new PhoneUiScript().NavigationUpdate(data, ref goBack, ref rerolled, ref picked);
            Assert.Equal(AbilityScript.Identifier.EvilDebt, picked.IdentifierGet());
            Assert.Same(picked, PhoneUiScript.picked);
            Assert.False(goBack || rerolled || TwitchUiScript.isOpen);
            Assert.True(data._phone_abilityAlreadyPickedUp);
            Assert.Equal(1, data._phone_EvilCallsPicked_Counter);
            Assert.Contains(AbilityScript.Identifier.EvilDebt, PowerupScript.holeCrossRecorded);

            // The player's own pick stands.
            PhoneUiScript.playerChoice = AbilityScript.AbilityGet(AbilityScript.Identifier.MoreCoins);
            // A pick the player has already made stands, and the evil-call counter does not rise a
            // second time.
            new PhoneUiScript().NavigationUpdate(data, ref goBack, ref rerolled, ref picked);
            Assert.Equal(AbilityScript.Identifier.MoreCoins, picked.IdentifierGet());
            Assert.Equal(1, data._phone_EvilCallsPicked_Counter);
            PhoneUiScript.playerChoice = null;

            int restocks = StoreCapsuleScript.restocksDone;
            GameplayMaster.FCall_StopPlaying();
            Assert.Equal(restocks + 1, StoreCapsuleScript.restocksDone);
        }

        [Fact]
        public void CardRules_ClampToTheirCaps()
        {
            SetCardActive(VirtualCardId.DevilsRoulette, true);
            SetCardActive(VirtualCardId.OneShotGamble, true);
            SetCardActive(VirtualCardId.Hyperinflation, true);

            GameplayData.sixSixSixChance = 0.5f;
            // The caps apply to combined values: 0.5 * 2.5 = 1.25 is held at 0.95.
            Assert.Equal(0.95f, GameplayData.SixSixSix_ChanceGet());
            GameplayData.coins = 2;
            // A quarter of 2 coins is less than one coin, so the one-coin minimum applies.
            SlotMachineScript._666RoundLostCoinsAdd(1);
            Assert.Equal(1, GameplayData.coins);          // at least one coin is taken
            SlotMachineScript.patternValue = 10;
            // Devil's Roulette and One-Shot Gamble stack: 10 * 1.5 * 2 = 30.
            Assert.Equal(30, SlotMachineScript._ComputePatternValue());
            SlotMachineScript.patternValue = BigInteger.Parse("5000000000000000000");
            // A very large pattern value is held at SafeMaxCoins instead of growing further.
            Assert.Equal(SafeMaxCoins, SlotMachineScript._ComputePatternValue());
            GameplayData.debt = 100;
            // At a high index, inflated debt is capped at 100,000.
            Assert.Equal(100_000, GameplayData.DebtGetExt(5000));

            GameplayData.sixSixSixChance = 0.02f; GameplayData.coins = 100; SlotMachineScript.patternValue = 10;
        }
    }
}
