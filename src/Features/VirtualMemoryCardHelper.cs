/*
 * The Virtual Memory Cards: hardcore rule cards that the mod switches on and off. Which cards are
 * active lives in the mod's config entry ActiveVirtualCards alone, never in the game's save. The
 * patches in VirtualMemoryCardPatches read the Is<Card>Active flags and the shared rule state
 * here; the menu and the overlay read the texts, colours and atmosphere values.
 */
using System;
using System.Collections.Generic;
using System.Numerics;
using CloverPitAllInOne.Config;
using CloverPitAllInOne.UI;
using UnityEngine;

namespace CloverPitAllInOne.Features
{
    internal static class VirtualMemoryCardHelper
    {
        public enum VirtualCardId
        {
            DevilsRoulette,
            Hyperinflation,
            Minimalist,
            OneShotGamble,
            ChaosCall
        }

        public sealed class VirtualCardMeta
        {
            public VirtualCardId Id;
            public string NameKey;
            public string ShortNameKey;
            public string RuleKey;
            public string DetailTipKey;
            public string ThemeNameKey;
            public Color ThemeColor;

            public VirtualCardMeta(VirtualCardId id, string key, string themeNameKey, Color themeColor)
            {
                Id = id;
                NameKey = key + ".name";
                ShortNameKey = key + ".short";
                RuleKey = key + ".rule";
                DetailTipKey = key + ".tip";
                ThemeNameKey = themeNameKey;
                ThemeColor = themeColor;
            }
        }

        public static readonly VirtualCardMeta[] AllCards =
        {
            new VirtualCardMeta(VirtualCardId.DevilsRoulette, "vc.devil", "vc.theme.crimson", new Color(0.75f, 0.05f, 0.08f)),
            new VirtualCardMeta(VirtualCardId.Hyperinflation, "vc.hyper", "vc.theme.yellow", new Color(0.95f, 0.78f, 0.1f)),
            new VirtualCardMeta(VirtualCardId.Minimalist, "vc.min", "vc.theme.mono", new Color(0.6f, 0.6f, 0.6f)),
            new VirtualCardMeta(VirtualCardId.OneShotGamble, "vc.oneshot", "vc.theme.purple", new Color(0.42f, 0.12f, 0.55f)),
            new VirtualCardMeta(VirtualCardId.ChaosCall, "vc.chaos", "vc.theme.green", new Color(0.25f, 0.85f, 0.2f)),
        };

        /// <summary>Ceiling for the coin values the patches write back, just below long.MaxValue.</summary>
        public static readonly BigInteger SafeMaxCoins = 9_000_000_000_000_000_000L;

        public const float TelopDuration = 3.2f;

        /// <summary>The first shop reroll of each round is free; round end arms it again.</summary>
        public static bool HyperinflationFreeRerollAvailable { get; set; } = true;
        public static bool IsChaosRestocking { get; set; }

        public static float TelopStartTime { get; private set; } = float.NegativeInfinity;
        public static Color ActiveTelopColor { get; private set; } = Color.white;
        public static string ActiveTelopHeadline { get; private set; } = "";
        public static string ActiveTelopSubtitle { get; private set; } = "";

        private static HashSet<VirtualCardId> ActiveCards()
        {
            var set = new HashSet<VirtualCardId>();
            string stored = ModConfig.ActiveVirtualCards != null ? ModConfig.ActiveVirtualCards.Value : "";
            foreach (string part in (stored ?? "").Split(','))
            {
                if (Enum.TryParse(part.Trim(), out VirtualCardId id) && Enum.IsDefined(id)) set.Add(id);
            }
            return set;
        }

        private static void StoreActiveCards(HashSet<VirtualCardId> set)
        {
            if (ModConfig.ActiveVirtualCards == null) return;
            var ids = new List<string>();
            foreach (VirtualCardMeta c in AllCards) if (set.Contains(c.Id)) ids.Add(c.Id.ToString());
            ModConfig.ActiveVirtualCards.Value = string.Join(",", ids);
        }

        public static bool IsCardActive(VirtualCardId id) => ActiveCards().Contains(id);
        public static int ActiveCardCount => ActiveCards().Count;
        public static bool AnyCardActive => ActiveCardCount > 0;

        public static bool IsDevilsRouletteActive => IsCardActive(VirtualCardId.DevilsRoulette);
        public static bool IsHyperinflationActive => IsCardActive(VirtualCardId.Hyperinflation);
        public static bool IsMinimalistActive => IsCardActive(VirtualCardId.Minimalist);
        public static bool IsOneShotGambleActive => IsCardActive(VirtualCardId.OneShotGamble);
        public static bool IsChaosCallActive => IsCardActive(VirtualCardId.ChaosCall);

        public static void SetCardActive(VirtualCardId id, bool active)
        {
            HashSet<VirtualCardId> set = ActiveCards();
            if (active ? !set.Add(id) : !set.Remove(id)) return;
            StoreActiveCards(set);
            if (active) StartTelop(GetMeta(id));
        }

        /// <summary>Turns every other card off and this one on.</summary>
        public static void ActivateSingleCard(VirtualCardId id)
        {
            StoreActiveCards(new HashSet<VirtualCardId> { id });
            StartTelop(GetMeta(id));
        }

        /// <summary>Turns every card off; with stopTelop a running warning telop ends at once.</summary>
        public static void DisableAllCards(bool stopTelop)
        {
            StoreActiveCards(new HashSet<VirtualCardId>());
            if (stopTelop) TelopStartTime = float.NegativeInfinity;
        }

        public static bool IsAtmosphereActive => AnyCardActive && ModConfig.VirtualCardAtmosphereEnabled != null && ModConfig.VirtualCardAtmosphereEnabled.Value;
        public static float AtmosphereIntensity => ModConfig.VirtualCardAtmosphereIntensity != null ? Mathf.Clamp01(ModConfig.VirtualCardAtmosphereIntensity.Value) : 0.25f;

        public static Color GetActiveThemeColor()
        {
            foreach (VirtualCardMeta c in AllCards) if (IsCardActive(c.Id)) return c.ThemeColor;
            return Color.white;
        }

        /// <summary>1 without the BGM pitch effect; with it, 0.8 at full intensity.</summary>
        public static float GetAtmosphereBgmPitchMultiplier()
        {
            if (!IsAtmosphereActive || ModConfig.VirtualCardBgmPitchEnabled == null || !ModConfig.VirtualCardBgmPitchEnabled.Value) return 1f;
            return 1f - 0.2f * AtmosphereIntensity;
        }

        public static bool HasActiveTelop => IsAtmosphereActive && Time.unscaledTime - TelopStartTime < TelopDuration;

        public static void TriggerActiveCardsTelopPreview()
        {
            VirtualCardMeta first = Array.Find(AllCards, c => IsCardActive(c.Id));
            if (first == null) return;
            StartTelop(first);
            ActiveTelopHeadline = Localization.F("vc.telop.headline", GetActiveCardsBadgeText());
        }

        public static string GetActiveCardsBadgeText() => JoinActiveNames(" + ", false);

        public static string GetActiveCardsFullSummary()
        {
            string names = JoinActiveNames(", ", true);
            return names.Length > 0 ? names : Localization.T("vc.none");
        }

        /// <summary>Asks each shop capsule to show its cost again, so a changed price rule is seen at once.</summary>
        public static void RefreshShopCostsSafely()
        {
            try
            {
                if (StoreCapsuleScript.list == null) return;
                foreach (StoreCapsuleScript capsule in StoreCapsuleScript.list) capsule?.CostTextUpdate();
            }
            catch (Exception ex)
            {
                Plugin.Log?.LogWarning($"[VirtualCards] Shop cost refresh skipped: {ex.Message}");
            }
        }

        private static VirtualCardMeta GetMeta(VirtualCardId id) => Array.Find(AllCards, c => c.Id == id);

        private static void StartTelop(VirtualCardMeta card)
        {
            TelopStartTime = Time.unscaledTime;
            ActiveTelopColor = card.ThemeColor;
            ActiveTelopHeadline = Localization.F("vc.telop.headline", Localization.T(card.ShortNameKey));
            ActiveTelopSubtitle = Localization.T(card.RuleKey);
        }

        private static string JoinActiveNames(string separator, bool fullNames)
        {
            var names = new List<string>();
            foreach (VirtualCardMeta c in AllCards)
                if (IsCardActive(c.Id)) names.Add(Localization.T(fullNames ? c.NameKey : c.ShortNameKey));
            return string.Join(separator, names);
        }
    }
}
