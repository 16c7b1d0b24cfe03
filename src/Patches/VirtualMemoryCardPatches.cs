/*
 * Harmony patches that put the hardcore modifier cards into effect, each gated on a
 * VirtualMemoryCardHelper flag so an inactive card leaves the game untouched. Most are postfixes
 * that rewrite the value the game just computed: 666 chance, interest rate, pattern payout, debt,
 * shop and restock prices, ticket bonuses and the charm cap. Others act on game state directly:
 * the BET handlers, the phone navigation and round end. The Hyperinflation free reroll is one
 * shared flag. Round end and the first restock of a deadline arm it, the restock cost postfix
 * reads it, and a later restock clears it, while IsChaosRestocking keeps the chaos shop reroll out
 * of that cycle. Every patch catches and logs its own exceptions, so an error in a patch is not
 * thrown into the game's method.
 */
using System;
using System.Collections.Generic;
using System.Numerics;
using CloverPitAllInOne.Features;
using CloverPitAllInOne.UI;
using HarmonyLib;
using Panik;
using UnityEngine;

namespace CloverPitAllInOne.Patches
{
    // ──────────────────────────────────────────────────────────
    // Virtual Memory Cards - Harmony patches
    // ──────────────────────────────────────────────────────────
    internal static class VirtualMemoryCardPatches
    {
        // ONE SHOT: halves the remaining spins (rounded up, at least 1)
        // after every BET press.
        private static void ApplyOneShotSpinReduction()
        {
            // Called from the three BET postfixes below, so it runs after the game has finished
            // its own bet handling.
            if (!VirtualMemoryCardHelper.IsOneShotGambleActive) { return; }

            int current = GameplayData.SpinsLeftGet();
            // With 0 or 1 spins there is nothing to halve, and no toast is shown.
            if (current <= 1) { return; }

            // (current + 1) / 2 is half rounded up: 7 spins become 4, 8 become 4, 2 become 1.
            int target = Mathf.Max(1, (current + 1) / 2);
            GameplayData.SpinsLeftSet(target);
            // The toast shows both the old and the new spin count.
            Tab1RuntimeController.ShowToast(
                Localization.F("vc.oneshot.toast", current, target),
                2.6f);
        }

        // ── Atmosphere BGM pitch ──────────────────────────
        // Scales the final pitch the game applied to a BGM capsule,
        // clamped into an audible range.
        [HarmonyPatch(typeof(Music), "_ApplyPitchToMusicCapsule")]
        internal static class AtmosphereBgmPitchPatch
        {
            /// <summary>
            /// Runs after the game has set the capsule's pitch, so the multiplier scales the game's
            /// final value rather than a base value.
            /// </summary>
            private static void Postfix(Music.MusicCapsule capsule)
            {
                try
                {
                    if (capsule == null || capsule.myAudioSource == null) { return; }
                    if (!VirtualMemoryCardHelper.IsAtmosphereActive) { return; }

                    float mult = VirtualMemoryCardHelper.GetAtmosphereBgmPitchMultiplier();
                    // Only a multiplier below 1 is applied, with a small tolerance for float
                    // error, so a multiplier of 1 or more leaves the pitch as the game set it.
                    if (mult < 0.999f)
                    {
                        // Example: pitch 1.0 × 0.8 gives 0.8; pitch 0.6 × 0.8 gives 0.48, which
                        // the clamp raises to 0.55.
                        capsule.myAudioSource.pitch = Mathf.Clamp(
                            capsule.myAudioSource.pitch * mult, 0.55f, 1.5f);
                    }
                }
                catch (Exception ex)
                {
                    Plugin.Log?.LogError($"[VirtualCards] AtmosphereBgmPitchPatch error: {ex}");
                }
            }
        }

        // ── Devil's Roulette / 666 helpers ────────────────
        [HarmonyPatch(typeof(GameplayData), nameof(GameplayData.SixSixSix_ChanceGet))]
        internal static class DevilsRoulette666ChancePatch
        {
            /// <summary>
            /// Multiplies the game's 666 chance by 2.5 and caps it at 0.95; for example 0.02
            /// becomes 0.05 and 0.5 becomes 0.95.
            /// </summary>
            private static void Postfix(ref float __result)
            {
                try
                {
                    if (!VirtualMemoryCardHelper.IsDevilsRouletteActive) { return; }
                    // A chance of zero or below stays as it is, so the card never makes 666
                    // possible where the game has ruled it out.
                    if (__result <= 0f) { return; }

                    __result = Mathf.Clamp(__result * 2.5f, 0f, 0.95f);
                }
                catch (Exception ex)
                {
                    Plugin.Log?.LogError($"[VirtualCards] DevilsRoulette666ChancePatch error: {ex}");
                }
            }
        }

        // Penalty = 25% of Coins at hook time, clamped to [1, Coins].
        [HarmonyPatch(typeof(SlotMachineScript), "_666RoundLostCoinsAdd")]
        internal static class DevilsRoulette666PenaltyPatch
        {
            /// <summary>
            /// Runs after the game's 666-loss method, so the coin balance read here is the one left
            /// after the game's own handling.
            /// </summary>
            private static void Postfix(BigInteger n)
            {
                try
                {
                    if (!VirtualMemoryCardHelper.IsDevilsRouletteActive) { return; }

                    BigInteger coins = GameplayData.CoinsGet();
                    if (coins <= 0) { return; }

                    // Integer division: 10 coins give a penalty of 2, and 3 coins give 0, which
                    // the next line raises to 1.
                    BigInteger penalty = coins / 4;
                    if (penalty < 1) { penalty = 1; }
                    // The upper clamp means a balance of 1 loses exactly 1 and never drops below
                    // zero.
                    if (penalty > coins) { penalty = coins; }

                    GameplayData.CoinsAdd(-penalty, false);

                    Tab1RuntimeController.ShowToast(
                        Localization.F("vc.devil.penalty_toast", penalty.ToStringSmart()),
                        2.6f);
                }
                catch (Exception ex)
                {
                    Plugin.Log?.LogError($"[VirtualCards] DevilsRoulette666PenaltyPatch error: {ex}");
                }
            }
        }

        /// <summary>
        /// Multiplies the interest rate by 1.5 and caps it at 100; for example 5 becomes 7.5.
        /// </summary>
        [HarmonyPatch(typeof(GameplayData), nameof(GameplayData.InterestRateGet))]
        internal static class DevilsRouletteInterestRewardPatch
        {
            /// <summary>
            /// Low priority places this postfix after normal-priority postfixes on the same method,
            /// so it scales their output.
            /// </summary>
            [HarmonyPriority(Priority.Low)]
            private static void Postfix(ref float __result)
            {
                try
                {
                    if (!VirtualMemoryCardHelper.IsDevilsRouletteActive) { return; }
                    // NaN, infinite and non-positive rates pass through unchanged instead of being
                    // clamped to a number.
                    if (float.IsNaN(__result) || float.IsInfinity(__result) || __result <= 0f) { return; }

                    __result = Mathf.Clamp(__result * 1.5f, 0f, 100f);
                }
                catch (Exception ex)
                {
                    Plugin.Log?.LogError($"[VirtualCards] DevilsRouletteInterestRewardPatch error: {ex}");
                }
            }
        }

        [HarmonyPatch(typeof(SlotMachineScript), "_ComputePatternValue")]
        internal static class VirtualCardsPatternPayoutPatch
        {
            /// <summary>
            /// Pattern payouts are scaled by both cards in a fixed order: Devil's Roulette first
            /// (×1.5, rounded), then One Shot (×2), then the SafeMaxCoins cap.
            /// </summary>
            private static void Postfix(ref BigInteger __result)
            {
                try
                {
                    // Zero and negative payouts are never scaled.
                    if (__result <= 0) { return; }
                    bool devOn = VirtualMemoryCardHelper.IsDevilsRouletteActive;
                    bool oneShotOn = VirtualMemoryCardHelper.IsOneShotGambleActive;
                    if (!devOn && !oneShotOn) { return; }

                    BigInteger adjusted = __result;
                    // Example: 5 becomes (15 + 1) / 2 = 8, and 4 becomes 13 / 2 = 6.
                    if (devOn) { adjusted = (adjusted * 3 + 1) / 2; }    // x1.5, round half up
                    // With both cards on, 5 becomes 8 and then 16.
                    if (oneShotOn) { adjusted *= 2; }
                    if (adjusted > VirtualMemoryCardHelper.SafeMaxCoins) { adjusted = VirtualMemoryCardHelper.SafeMaxCoins; }
                    __result = adjusted;
                }
                catch (Exception ex)
                {
                    Plugin.Log?.LogError($"[VirtualCards] VirtualCardsPatternPayoutPatch error: {ex}");
                }
            }
        }

        [HarmonyPatch(typeof(GameplayData), nameof(GameplayData.DebtGetExt))]
        internal static class HyperinflationDebtScalingPatch
        {
            /// <summary>
            /// For debt index 0 or below, the debt is ×1.5 rounded half up (100 becomes 150); above
            /// that it is ×(index + 1), so 100 at index 2 becomes 300.
            /// </summary>
            private static void Postfix(BigInteger debtIndex, ref BigInteger __result)
            {
                try
                {
                    if (!VirtualMemoryCardHelper.IsHyperinflationActive) { return; }
                    if (__result <= 0) { return; }

                    BigInteger result;
                    if (debtIndex <= 0)
                    {
                        result = (__result * 3 + 1) / 2;
                    }
                    else
                    {
                        // x(index + 1), capped at x1000.
                        BigInteger scale = debtIndex + 1;
                        // The scale caps at 1000, so a very high index multiplies by 1000 instead
                        // of its own value plus one.
                        if (scale > 1000) { scale = 1000; }
                        result = __result * scale;
                    }
                    // Clamped to the range 1 to SafeMaxCoins before being written back.
                    if (result > VirtualMemoryCardHelper.SafeMaxCoins) { result = VirtualMemoryCardHelper.SafeMaxCoins; }
                    if (result < 1) { result = 1; }
                    __result = result;
                }
                catch (Exception ex)
                {
                    Plugin.Log?.LogError($"[VirtualCards] HyperinflationDebtScalingPatch error: {ex}");
                }
            }
        }

        [HarmonyPatch(typeof(StoreCapsuleScript), nameof(StoreCapsuleScript.GetCapsuleCost))]
        internal static class HyperinflationShopPricePatch
        {
            /// <summary>
            /// The surcharge grows with the debt index, which is clamped to 0–20: price + (price ×
            /// (index + 1) + 1) / 2.
            /// </summary>
            private static void Postfix(StoreCapsuleScript __instance, ref BigInteger __result)
            {
                try
                {
                    if (!VirtualMemoryCardHelper.IsHyperinflationActive) { return; }
                    // The refresh button is skipped because its cost is handled by
                    // HyperinflationRestockCostPatch.
                    if (__instance == null || __instance.isRefreshButton || __result <= 0) { return; }

                    BigInteger debtIndex = GameplayData.DebtIndexGet();
                    if (debtIndex < 0) { debtIndex = 0; }
                    if (debtIndex > 20) { debtIndex = 20; }
                    // Example: price 10 at index 0 gives 10 + 5 = 15, at index 2 gives 10 + 15 =
                    // 25, and at index 20 gives 10 + 105 = 115.
                    BigInteger adjusted = __result + (__result * (debtIndex + 1) + 1) / 2;
                    // The price is capped at SafeMaxCoins, just below long.MaxValue.
                    if (adjusted > VirtualMemoryCardHelper.SafeMaxCoins) { adjusted = VirtualMemoryCardHelper.SafeMaxCoins; }
                    __result = adjusted;
                }
                catch (Exception ex)
                {
                    Plugin.Log?.LogError($"[VirtualCards] HyperinflationShopPricePatch error: {ex}");
                }
            }
        }

        [HarmonyPatch(typeof(StoreCapsuleScript), nameof(StoreCapsuleScript.RestockCost_Get))]
        internal static class HyperinflationRestockCostPatch
        {
            /// <summary>
            /// While the free reroll is armed the restock cost is 0; otherwise the game's positive
            /// cost is doubled, up to SafeMaxCoins.
            /// </summary>
            private static void Postfix(ref BigInteger __result)
            {
                try
                {
                    if (!VirtualMemoryCardHelper.IsHyperinflationActive) { return; }
                    if (VirtualMemoryCardHelper.HyperinflationFreeRerollAvailable)
                    {
                        __result = 0;
                        return;
                    }
                    if (__result > 0)
                    {
                        BigInteger adjusted = __result * 2;
                        if (adjusted > VirtualMemoryCardHelper.SafeMaxCoins) { adjusted = VirtualMemoryCardHelper.SafeMaxCoins; }
                        __result = adjusted;
                    }
                }
                catch (Exception ex)
                {
                    Plugin.Log?.LogError($"[VirtualCards] HyperinflationRestockCostPatch error: {ex}");
                }
            }
        }

        [HarmonyPatch(typeof(StoreCapsuleScript), nameof(StoreCapsuleScript.Restock))]
        internal static class HyperinflationFreeRerollConsumePatch
        {
            /// <summary>
            /// Prefix, so the flag changes before the game performs the restock.
            /// </summary>
            private static void Prefix(bool isFirstRestockOfDeadline, bool isLoadingFromFile)
            {
                try
                {
                    if (!VirtualMemoryCardHelper.IsHyperinflationActive) { return; }
                    // Restocks from loading a save and the chaos round-end restock neither arm nor
                    // use the free reroll.
                    if (isLoadingFromFile || VirtualMemoryCardHelper.IsChaosRestocking) { return; }

                    // The first restock of a deadline arms the reroll. Any later restock while it
                    // is armed disarms it, so one restock per arming sees the zero cost.
                    if (isFirstRestockOfDeadline)
                    {
                        VirtualMemoryCardHelper.HyperinflationFreeRerollAvailable = true;
                    }
                    else if (VirtualMemoryCardHelper.HyperinflationFreeRerollAvailable)
                    {
                        VirtualMemoryCardHelper.HyperinflationFreeRerollAvailable = false;
                    }
                }
                catch (Exception ex)
                {
                    Plugin.Log?.LogError($"[VirtualCards] HyperinflationFreeRerollConsumePatch error: {ex}");
                }
            }
        }

        // ── HYPERINFLATION - Ticket additive variance ──────────
        [HarmonyPatch(typeof(GameplayData), nameof(GameplayData.CloverTickets_BonusLittleBet_Get))]
        internal static class HyperinflationLittleBetTicketsPatch
        {
            /// <summary>
            /// Adds 1 ticket to the little-bet bonus, but only below a ceiling near long.MaxValue
            /// so the addition cannot overflow.
            /// </summary>
            private static void Postfix(ref long __result)
            {
                try
                {
                    if (!VirtualMemoryCardHelper.IsHyperinflationActive) { return; }
                    if (__result < 8_999_999_999_999_999_999L)
                    {
                        __result += 1L;
                    }
                }
                catch (Exception ex)
                {
                    Plugin.Log?.LogError($"[VirtualCards] HyperinflationLittleBetTicketsPatch error: {ex}");
                }
            }
        }

        [HarmonyPatch(typeof(GameplayData), nameof(GameplayData.CloverTickets_BonusBigBet_Get))]
        internal static class HyperinflationBigBetTicketsPatch
        {
            /// <summary>
            /// Adds 2 tickets; the guard sits one lower than the little-bet guard to leave room for
            /// the larger step.
            /// </summary>
            private static void Postfix(ref long __result)
            {
                try
                {
                    if (!VirtualMemoryCardHelper.IsHyperinflationActive) { return; }
                    if (__result < 8_999_999_999_999_999_998L)
                    {
                        __result += 2L;
                    }
                }
                catch (Exception ex)
                {
                    Plugin.Log?.LogError($"[VirtualCards] HyperinflationBigBetTicketsPatch error: {ex}");
                }
            }
        }

        [HarmonyPatch(typeof(GameplayData), nameof(GameplayData.CloverTickets_BonusRoundsLeft_Get))]
        internal static class HyperinflationRoundsLeftTicketsPatch
        {
            /// <summary>
            /// Only a positive bonus gets +1, so a rounds-left bonus of zero stays zero.
            /// </summary>
            private static void Postfix(ref long __result)
            {
                try
                {
                    if (!VirtualMemoryCardHelper.IsHyperinflationActive) { return; }
                    if (__result > 0 && __result < 8_999_999_999_999_999_999L)
                    {
                        __result += 1L;
                    }
                }
                catch (Exception ex)
                {
                    Plugin.Log?.LogError($"[VirtualCards] HyperinflationRoundsLeftTicketsPatch error: {ex}");
                }
            }
        }

        // ── MINIMALIST - Max Charms cap ──────────────────────
        // Runs last so the cap of 3 wins over other postfixes.
        [HarmonyPatch(typeof(GameplayData), nameof(GameplayData.MaxEquippablePowerupsGet))]
        internal static class MinimalistMaxCharmsCapPatch
        {
            /// <summary>
            /// Last priority makes this postfix run after the others on the same method, so no
            /// later postfix can lift the value above 3.
            /// </summary>
            [HarmonyPriority(Priority.Last)]
            private static void Postfix(ref int __result)
            {
                try
                {
                    if (!VirtualMemoryCardHelper.IsMinimalistActive) { return; }
                    // A result of 3 or less is left as it is.
                    if (__result > 3) { __result = 3; }
                }
                catch (Exception ex)
                {
                    Plugin.Log?.LogError($"[VirtualCards] MinimalistMaxCharmsCapPatch error: {ex}");
                }
            }
        }

        // ── ONE SHOT - Spins left halving ─────────────────
        // One hook per BET button.
        [HarmonyPatch(typeof(GameplayMaster), "_BetFree")]
        internal static class OneShotBetFreePatch
        {
            /// <summary>
            /// Same hook as the two below; each BET button has its own handler, and all three share
            /// one halving routine.
            /// </summary>
            private static void Postfix()
            {
                try { VirtualMemoryCardPatches.ApplyOneShotSpinReduction(); }
                catch (Exception ex) { Plugin.Log?.LogError($"[VirtualCards] OneShotBetFreePatch error: {ex}"); }
            }
        }

        [HarmonyPatch(typeof(GameplayMaster), "_BetMid")]
        internal static class OneShotBetMidPatch
        {
            private static void Postfix()
            {
                try { VirtualMemoryCardPatches.ApplyOneShotSpinReduction(); }
                catch (Exception ex) { Plugin.Log?.LogError($"[VirtualCards] OneShotBetMidPatch error: {ex}"); }
            }
        }

        [HarmonyPatch(typeof(GameplayMaster), "_BetMax")]
        internal static class OneShotBetMaxPatch
        {
            private static void Postfix()
            {
                try { VirtualMemoryCardPatches.ApplyOneShotSpinReduction(); }
                catch (Exception ex) { Plugin.Log?.LogError($"[VirtualCards] OneShotBetMaxPatch error: {ex}"); }
            }
        }

        // ── CHAOS CALL - Phone auto pick & load reroll ────
        [HarmonyPatch(typeof(PhoneUiScript), nameof(PhoneUiScript.NavigationUpdate))]
        internal static class ChaosCallAutoRandomPhonePatch
        {
            /// <summary>
            /// When the phone's navigation update ends without a pick, this chooses one of the
            /// offered abilities at random. It then repeats the pick's side effects that this patch
            /// triggers itself.
            /// </summary>
            private static void Postfix(PhoneUiScript __instance,
                                        GameplayData gpDataInst,
                                        ref bool goBack,
                                        ref bool rerolled,
                                        ref AbilityScript abilityPicked)
            {
                try
                {
                    if (!VirtualMemoryCardHelper.IsChaosCallActive) { return; }
                    if (__instance == null || gpDataInst == null) { return; }
                    // An ability the player or the game picked this frame is never replaced.
                    if (abilityPicked != null) { return; }

                    if (gpDataInst._phone_AbilitiesToPick == null
                        || gpDataInst._phone_AbilitiesToPick.Count == 0)
                    {
                        return;
                    }

                    var candidates = new List<AbilityScript>(gpDataInst._phone_AbilitiesToPick.Count);
                    for (int i = 0; i < gpDataInst._phone_AbilitiesToPick.Count; i++)
                    {
                        AbilityScript.Identifier pickId = gpDataInst._phone_AbilitiesToPick[i];
                        // NULL identifiers and identifiers that AbilityGet does not resolve are
                        // left out of the draw.
                        if (pickId == AbilityScript.Identifier.NULL) { continue; }

                        AbilityScript candidate = AbilityScript.AbilityGet(pickId);
                        if (candidate != null) { candidates.Add(candidate); }
                    }

                    if (candidates.Count == 0) { return; }

                    // Random.Range with integer bounds excludes the maximum, so the index runs
                    // from 0 to Count − 1 with equal odds.
                    AbilityScript random = candidates[UnityEngine.Random.Range(0, candidates.Count)];
                    // The by-ref outputs are set so the caller sees a plain pick, not a back or
                    // reroll action.
                    goBack = false;
                    rerolled = false;
                    abilityPicked = random;

                    __instance.AbilityPick(random);
                    // Marks the phone's current offer as already taken.
                    gpDataInst._phone_abilityAlreadyPickedUp = true;
                    PowerupScript.HoleCross_RecordAbilityTry(random.IdentifierGet());

                    // A negative ability also raises the evil-calls counter and refreshes the 666
                    // slot texture to match.
                    if (random.CategoryGet() == AbilityScript.Category.NEGATIVE)
                    {
                        gpDataInst._phone_EvilCallsPicked_Counter++;
                        FloppySlotScript.SixSixSixTextureUpdateToIgnoredCallsLevel(true);
                    }

                    // The Twitch UI is closed once the pick is made, but only when it is enabled.
                    if (TwitchUiScript.IsEnabled())
                    {
                        TwitchUiScript.Close(true);
                    }

                    string name;
                    // If the translated name throws or is empty, the identifier's enum name is
                    // shown instead.
                    try { name = random.NameGetTranslated(); } catch { name = random.IdentifierGet().ToString(); }
                    if (string.IsNullOrEmpty(name)) { name = random.IdentifierGet().ToString(); }

                    Tab1RuntimeController.ShowToast(
                        Localization.F("vc.chaos.phone_toast", name),
                        3.4f);
                }
                catch (Exception ex)
                {
                    Plugin.Log?.LogError($"[VirtualCards] ChaosCallAutoRandomPhonePatch error: {ex}");
                }
            }
        }

        // Round-end effects: re-arm the free reroll, chaos shop reroll,
        // and shop cost refresh.
        [HarmonyPatch(typeof(GameplayMaster), nameof(GameplayMaster.FCall_StopPlaying))]
        internal static class RoundEndVirtualCardEffectsPatch
        {
            /// <summary>
            /// The three effects run in a fixed order: re-arm the free reroll, run the chaos shop
            /// reroll, then refresh costs so the refresh sees the restocked shop.
            /// </summary>
            private static void Postfix()
            {
                try
                {
                    if (VirtualMemoryCardHelper.IsHyperinflationActive)
                    {
                        VirtualMemoryCardHelper.HyperinflationFreeRerollAvailable = true;
                    }

                    // The chaos reroll needs a non-empty capsule list and is skipped if a chaos
                    // restock is already in progress.
                    if (VirtualMemoryCardHelper.IsChaosCallActive
                        && StoreCapsuleScript.list != null
                        && StoreCapsuleScript.list.Count > 0
                        && !VirtualMemoryCardHelper.IsChaosRestocking)
                    {
                        // The flag is set before the call so the Restock prefix leaves the free
                        // reroll alone during this restock.
                        VirtualMemoryCardHelper.IsChaosRestocking = true;
                        try
                        {
                            StoreCapsuleScript.Restock(false, true, null, false, false);
                            Tab1RuntimeController.ShowToast(Localization.T("vc.chaos.shop_toast"), 2.6f);
                        }
                        finally
                        {
                            // The flag is cleared in finally so a throwing restock cannot leave it
                            // stuck on, which would block every later chaos reroll.
                            VirtualMemoryCardHelper.IsChaosRestocking = false;
                        }
                    }

                    // Placed after the chaos restock so the refresh covers whatever capsules the
                    // shop holds after it.
                    if (VirtualMemoryCardHelper.IsHyperinflationActive)
                    {
                        VirtualMemoryCardHelper.RefreshShopCostsSafely();
                    }
                }
                catch (Exception ex)
                {
                    Plugin.Log?.LogError($"[VirtualCards] RoundEndVirtualCardEffectsPatch error: {ex}");
                }
            }
        }
    }
}
