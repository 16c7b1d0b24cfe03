/*
 * Stand-in for the game's own assembly (namespace Panik and the global game classes that src/
 * names). It is not the game: each class holds plain state in public static fields that a caller
 * sets, the getters hand those fields back and the actions change them, so the effect of every
 * Harmony patch can be seen. Members that a patch targets are marked NoInlining so that Harmony
 * can patch them on this runtime.
 */
using System.Collections;
using System.Collections.Generic;
using System.Numerics;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace Panik
{
    public static class PlatformAPI
    {
        public static int scoresUploaded;
        public static int topScoresDownloaded;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Leaderboards_PlayerHighcoreSet_Try(BigInteger score)
        {
            scoresUploaded++;
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void LeaderboardsSync(bool uploadPlayerScore, bool downloadTopScores)
        {
            if (uploadPlayerScore) { scoresUploaded++; }
            if (downloadTopScores) { topScoresDownloaded++; }
        }
    }

    public static class Controls
    {
        public class PlayerExt { }
        public enum MouseElement { LeftButton, RightButton, MiddleButton, AxisX, AxisY }
        public enum KeyboardElement { Space, Enter, Escape, Up, Down, Left, Right }
        public enum JoystickElement { ButtonSouth, ButtonEast, LeftStickX, LeftStickY }
        public enum InputAction { Interact, Back, Pause, MoveX, MoveY }

        // What the player's devices report this frame.
        public static bool buttonPressed, buttonReleased, buttonHeld, buttonHeldPrevious;
        public static float axisValue, axisValuePrevious;

        [MethodImpl(MethodImplOptions.NoInlining)] public static bool MouseButton_PressedGet(PlayerExt player, MouseElement element) => buttonPressed;
        [MethodImpl(MethodImplOptions.NoInlining)] public static bool MouseButton_ReleasedGet(PlayerExt player, MouseElement element) => buttonReleased;
        [MethodImpl(MethodImplOptions.NoInlining)] public static bool MouseButton_HoldGet(PlayerExt player, MouseElement element) => buttonHeld;
        [MethodImpl(MethodImplOptions.NoInlining)] public static float MouseAxis_ValueGet(PlayerExt player, MouseElement element) => axisValue;
        [MethodImpl(MethodImplOptions.NoInlining)] public static float MouseAxis_ValuePreviousGet(PlayerExt player, MouseElement element) => axisValuePrevious;
        [MethodImpl(MethodImplOptions.NoInlining)] public static bool KeyboardButton_PressedGet(PlayerExt player, KeyboardElement element) => buttonPressed;
        [MethodImpl(MethodImplOptions.NoInlining)] public static bool KeyboardButton_ReleasedGet(PlayerExt player, KeyboardElement element) => buttonReleased;
        [MethodImpl(MethodImplOptions.NoInlining)] public static bool KeyboardButton_HoldGet(PlayerExt player, KeyboardElement element) => buttonHeld;
        [MethodImpl(MethodImplOptions.NoInlining)] public static bool JoystickButton_PressedGet(PlayerExt player, JoystickElement element) => buttonPressed;
        [MethodImpl(MethodImplOptions.NoInlining)] public static bool JoystickButton_ReleasedGet(PlayerExt player, JoystickElement element) => buttonReleased;
        [MethodImpl(MethodImplOptions.NoInlining)] public static bool JoystickButton_HoldGet(PlayerExt player, JoystickElement element) => buttonHeld;
        [MethodImpl(MethodImplOptions.NoInlining)] public static float JoystickAxis_ValueGet(PlayerExt player, JoystickElement element) => axisValue;
        [MethodImpl(MethodImplOptions.NoInlining)] public static float JoystickAxis_ValuePreviousGet(PlayerExt player, JoystickElement element) => axisValuePrevious;
        [MethodImpl(MethodImplOptions.NoInlining)] public static bool ActionButton_PressedGet(PlayerExt player, InputAction action, bool ignoreBlock) => buttonPressed;
        [MethodImpl(MethodImplOptions.NoInlining)] public static bool ActionButton_ReleasedGet(PlayerExt player, InputAction action, bool ignoreBlock) => buttonReleased;
        [MethodImpl(MethodImplOptions.NoInlining)] public static bool ActionButton_HoldGet(PlayerExt player, InputAction action, bool ignoreBlock) => buttonHeld;
        [MethodImpl(MethodImplOptions.NoInlining)] public static bool ActionButton_HoldPreviousGet(PlayerExt player, InputAction action, bool ignoreBlock) => buttonHeldPrevious;
        [MethodImpl(MethodImplOptions.NoInlining)] public static float ActionAxis_GetValue(PlayerExt player, InputAction action, bool ignoreBlock) => axisValue;
        [MethodImpl(MethodImplOptions.NoInlining)] public static float ActionAxis_GetValuePrevious(PlayerExt player, InputAction action, bool ignoreBlock) => axisValuePrevious;
    }

    public static class Data
    {
        public class Settings { public Translation.Language language = Translation.Language.Undefined; }

        // Null until the game has loaded its settings.
        public static Settings settings;
    }

    public static class Translation
    {
        public enum Language { Undefined = -1, English = 0, French = 1, German = 2, Spanish = 3, Italian = 4, Portuguese = 5, Russian = 6, Chinese = 7, Korean = 8, Japanese = 9 }

        public static Language LanguageGet() => Data.settings.language;
    }

    public static class BigIntegerExtensions
    {
        public static string ToStringSmart(this BigInteger n) => n.ToString("N0");
    }
}

public static class PlatformAPI_Steam
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static IEnumerator Leaderboards_UploadPlayerScore(BigInteger score)
    {
        Panik.PlatformAPI.scoresUploaded++;
        return new object[] { null }.GetEnumerator();
    }
}

public class ConsolePrompt : MonoBehaviour
{
    public static int updatesRun;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Update() { updatesRun++; }
}

public class SeedMenuScript : MonoBehaviour
{
    public static int updatesRun;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Update() { updatesRun++; }
}

public class Music
{
    public class MusicCapsule { public AudioSource myAudioSource = new AudioSource(); }

    // The pitch the game gives the playing capsule, and that capsule.
    public static float pitch = 1f;
    public static MusicCapsule playing = new MusicCapsule();

    public static float PitchApply()
    {
        _ApplyPitchToMusicCapsule(playing);
        return playing.myAudioSource.pitch;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void _ApplyPitchToMusicCapsule(MusicCapsule capsule) { capsule.myAudioSource.pitch = pitch; }
}

public class GameplayData
{
    public static GameplayData instance = new GameplayData();

    public static float sixSixSixChance = 0.02f;
    public static int spinsLeft = 7;
    public static BigInteger coins = 100;
    public static float interestRate = 5f;
    public static BigInteger debt = 100;
    public static BigInteger debtIndex = 0;
    public static long ticketsLittleBet = 1, ticketsBigBet = 2, ticketsRoundsLeft = 1;
    public static int maxEquippablePowerups = 7;

    public List<AbilityScript.Identifier> _phone_AbilitiesToPick = new List<AbilityScript.Identifier>
        { AbilityScript.Identifier.ExtraSpins, AbilityScript.Identifier.EvilDebt, AbilityScript.Identifier.MoreCoins };
    public bool _phone_abilityAlreadyPickedUp;
    public int _phone_EvilCallsPicked_Counter;

    [MethodImpl(MethodImplOptions.NoInlining)] public static float SixSixSix_ChanceGet() => sixSixSixChance;
    [MethodImpl(MethodImplOptions.NoInlining)] public static int SpinsLeftGet() => spinsLeft;
    [MethodImpl(MethodImplOptions.NoInlining)] public static void SpinsLeftSet(int n) { spinsLeft = n; }
    [MethodImpl(MethodImplOptions.NoInlining)] public static BigInteger CoinsGet() => coins;
    [MethodImpl(MethodImplOptions.NoInlining)] public static void CoinsAdd(BigInteger n, bool countAsEarned) { coins += n; }
    [MethodImpl(MethodImplOptions.NoInlining)] public static float InterestRateGet() => interestRate;
    [MethodImpl(MethodImplOptions.NoInlining)] public static BigInteger DebtGetExt(BigInteger debtIndex) => debt;
    [MethodImpl(MethodImplOptions.NoInlining)] public static BigInteger DebtIndexGet() => debtIndex;
    [MethodImpl(MethodImplOptions.NoInlining)] public static long CloverTickets_BonusLittleBet_Get() => ticketsLittleBet;
    [MethodImpl(MethodImplOptions.NoInlining)] public static long CloverTickets_BonusBigBet_Get() => ticketsBigBet;
    [MethodImpl(MethodImplOptions.NoInlining)] public static long CloverTickets_BonusRoundsLeft_Get() => ticketsRoundsLeft;
    [MethodImpl(MethodImplOptions.NoInlining)] public static int MaxEquippablePowerupsGet() => maxEquippablePowerups;
}

public class SlotMachineScript
{
    public static BigInteger roundLostCoins;
    public static BigInteger patternValue = 10;

    [MethodImpl(MethodImplOptions.NoInlining)] public static void _666RoundLostCoinsAdd(BigInteger n) { roundLostCoins += n; }
    [MethodImpl(MethodImplOptions.NoInlining)] public static BigInteger _ComputePatternValue() => patternValue;
}

public class StoreCapsuleScript
{
    public static List<StoreCapsuleScript> list = new List<StoreCapsuleScript> { new StoreCapsuleScript(), new StoreCapsuleScript(), new StoreCapsuleScript() };
    public static BigInteger restockCost = 5;
    public static int restocksDone;

    public BigInteger cost = 10;
    public BigInteger costShown = 10;
    public bool isRefreshButton;

    [MethodImpl(MethodImplOptions.NoInlining)] public BigInteger GetCapsuleCost() => cost;
    [MethodImpl(MethodImplOptions.NoInlining)] public static BigInteger RestockCost_Get() => restockCost;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void Restock(bool isFirstRestockOfDeadline, bool fillEmptySlots, List<StoreCapsuleScript> keep, bool isLoadingFromFile, bool playSound)
    {
        restocksDone++;
    }

    // The capsule's price tag shows what GetCapsuleCost gives now.
    public void CostTextUpdate() { costShown = GetCapsuleCost(); }
}

public class GameplayMaster
{
    public static int betsPlaced, roundsEnded;

    [MethodImpl(MethodImplOptions.NoInlining)] public static void _BetFree() { betsPlaced++; }
    [MethodImpl(MethodImplOptions.NoInlining)] public static void _BetMid() { betsPlaced++; }
    [MethodImpl(MethodImplOptions.NoInlining)] public static void _BetMax() { betsPlaced++; }
    [MethodImpl(MethodImplOptions.NoInlining)] public static void FCall_StopPlaying() { roundsEnded++; }
}

public class PhoneUiScript
{
    // The ability the player picks in the next navigation update; null when the player picks none.
    public static AbilityScript playerChoice;
    public static AbilityScript picked;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void NavigationUpdate(GameplayData gpDataInst, ref bool goBack, ref bool rerolled, ref AbilityScript abilityPicked)
    {
        abilityPicked = playerChoice;
        if (playerChoice != null) { AbilityPick(playerChoice); }
    }

    public void AbilityPick(AbilityScript ability) { picked = ability; }
}

public class AbilityScript
{
    public enum Identifier { NULL, ExtraSpins, MoreCoins, LuckyCharm, EvilDebt, EvilFewerSpins }
    public enum Category { POSITIVE, NEGATIVE }

    private readonly Identifier identifier;
    private AbilityScript(Identifier id) { identifier = id; }

    private static readonly Dictionary<Identifier, AbilityScript> abilities = new Dictionary<Identifier, AbilityScript>();

    public static AbilityScript AbilityGet(Identifier id)
    {
        if (id == Identifier.NULL) { return null; }
        if (!abilities.TryGetValue(id, out AbilityScript a)) { abilities[id] = a = new AbilityScript(id); }
        return a;
    }

    public Identifier IdentifierGet() => identifier;
    public Category CategoryGet() => identifier.ToString().StartsWith("Evil") ? Category.NEGATIVE : Category.POSITIVE;
    public string NameGetTranslated() => identifier.ToString();
}

public static class PowerupScript
{
    public static List<AbilityScript.Identifier> holeCrossRecorded = new List<AbilityScript.Identifier>();

    public static void HoleCross_RecordAbilityTry(AbilityScript.Identifier id) { holeCrossRecorded.Add(id); }
}

public static class FloppySlotScript
{
    public static int textureUpdates;

    public static void SixSixSixTextureUpdateToIgnoredCallsLevel(bool playSound) { textureUpdates++; }
}

public static class TwitchUiScript
{
    public static bool isOpen;

    public static bool IsEnabled() => isOpen;
    public static void Close(bool playSound) { isOpen = false; }
}
