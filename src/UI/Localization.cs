/*
 * Chooses Japanese or English for the mod's own menu and looks up that language's text in a fixed
 * table of Japanese/English string pairs. Text lookups read the language through CurrentLanguage,
 * whose getter runs ResolveIfNeeded first. That method reuses its last answer for half a second
 * unless the configured mode text changes. Otherwise it resolves again in this order: explicit
 * config mode, then the game's own language setting, then Unity's system language or the current
 * UI culture. F runs T's result through invariant-culture string.Format, and C and CText wrap
 * results in Unity GUIContent objects for IMGUI controls. The three static fields hold the cached
 * language, the time it was resolved and the mode it was resolved under; InvalidateCache forces
 * the next read to resolve again.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace CloverPitAllInOne.UI
{
    /// <summary>
    /// ランタイム UI 多言語辞書 (日本語 / English)
    ///
    /// 【目的】
    ///   ゲーム本体の Localization テーブルは改変せず、MOD の UI 専用に表示言語を切り替える。
    ///
    /// 【判定順序】
    ///   (1) 設定の Language.Mode が "Japanese" / "English" → 強制上書き
    ///   (2) ゲームの実言語 `Panik.Translation.LanguageGet()`（`Data.settings` が存在する場合）
    ///       Japanese=9 なら日本語、未設定(-1)以外なら English、未設定なら (3) へ。
    ///   (3) UnityEngine.Application.systemLanguage == SystemLanguage.Japanese
    ///       または CultureInfo の2文字言語名が "ja" なら日本語、それ以外は English。
    ///
    /// 【辞書方針】
    ///   キーは UI 専用の名前空間（"win.*" / "t1.*" / "t2.*" / "t3.*" / "corner.*" / "compat.*" 等）。
    /// </summary>
    public static class Localization
    {
        // ─────────────────────── 言語解決（自動判定つき） ───────────────────────

        private static ModLanguage _cachedLanguage = ModLanguage.English;
        /// <summary>
        /// Unscaled game time, in seconds, of the last full resolution. The initial -999 makes the
        /// very first ResolveIfNeeded call skip the cache. Time.unscaledTime is never negative, so
        /// the gap is at least 999 seconds, well past the 0.5 second window. For example, a first
        /// read at unscaledTime 0.2 sees a gap of 999.2 and resolves.
        /// </summary>
        private static float _lastResolveTime = -999f;
        /// <summary>
        /// Mode text seen at the last resolution. The cache check compares it with == (ordinal,
        /// case-sensitive), so any change in the configured text forces a fresh resolve inside the
        /// 0.5 second window. Even a case-only edit such as "auto" to "Auto" counts as a change,
        /// although both give the same automatic detection.
        /// </summary>
        private static string _lastConfigMode = "";

        /// <summary>現在の解決済み表示言語（短時間キャッシュ・設定モード変化に追従）。</summary>
        public static ModLanguage CurrentLanguage
        {
            // The language is resolved lazily on every read, so no start-up call is needed. The
            // English default in _cachedLanguage is never handed to callers, because this getter
            // always resolves before returning. IsJapanese goes through this getter too, so every
            // IsJapanese check also passes through the cache logic.
            get
            {
                // This call has to come before the return. Without it, a mode switched in the
                // settings menu would not be seen until something else triggered a resolve. Within
                // the same half second and the same mode, the call returns at once and does no
                // work.
                ResolveIfNeeded();
                // The value returned here is whatever the resolve just set, or the earlier result
                // if the 0.5 second cache was still valid.
                return _cachedLanguage;
            }
        }

        /// <summary>日本語表示中か。</summary>
        public static bool IsJapanese => CurrentLanguage == ModLanguage.Japanese;

        /// <summary>モード変更時などに即時再解決させたい場合に呼ぶ（キャッシュ破棄）。</summary>
        public static void InvalidateCache()
        {
            // Setting the timestamp to -999 makes the next elapsed-time check come out at 999
            // seconds or more. The early return is then skipped whatever the mode text is, so the
            // very next read of CurrentLanguage, IsJapanese, T or F resolves again.
            // _cachedLanguage itself is left alone until that resolve overwrites it.
            _lastResolveTime = -999f;
            // The remembered mode is cleared together with the timestamp. The timestamp reset
            // alone already forces the next resolve.
            _lastConfigMode = "";
        }

        /// <summary>
        /// Decides the language and stores it in _cachedLanguage, unless the cache is still fresh.
        /// Each full pass records the mode text and the time first, then tries three sources in
        /// order. The first source that gives a definite answer returns early. The game-language
        /// step is wrapped in try/catch, so any exception there falls through to the OS and culture
        /// check instead of reaching callers such as T. Any mode text other than Japanese or
        /// English, "Auto" included, goes the automatic route.
        /// </summary>
        private static void ResolveIfNeeded()
        {
            // When the LanguageMode config entry is null, or its Value is null, "Auto" is used
            // instead. Misspelled or unknown values are not rejected. They simply fail both
            // explicit checks below and get automatic detection.
            string modeStr = CloverPitAllInOne.Config.ModConfig.LanguageMode?.Value ?? "Auto";

            // 短時間(0.5秒)の連続呼出しをキャッシュで抑える（かつ即座に設定追随）
            float now = UnityEngine.Time.unscaledTime;
            // Example: in "Auto" mode, a resolve at unscaledTime 10.0 means a read at 10.3 returns
            // the cached value, while a read at 10.6 resolves again. If the mode changes to
            // "English" at 10.2, the mode texts differ and the resolve happens at once. In
            // automatic mode, a change to the game's language shows up at most about half a second
            // later. unscaledTime ignores Time.timeScale, so a paused or slowed game does not
            // stretch this window.
            if (modeStr == _lastConfigMode && (now - _lastResolveTime) < 0.5f)
            {
                // The early exit leaves _cachedLanguage as it is, so callers get the result of the
                // last full pass.
                return;
            }
            // The mode and time are recorded before any branch runs. Every exit path (the explicit
            // returns, the game-language returns and the fallback at the end) therefore restarts
            // the 0.5 second window, including when the game probe throws.
            _lastConfigMode = modeStr;
            // Example: a resolve at unscaledTime 42.0 that falls back to the OS check still stamps
            // 42.0. No further resolve happens before 42.5 unless the mode text changes.
            _lastResolveTime = now;

            // (1) 明示モード優先
            if (string.Equals(modeStr, "Japanese", StringComparison.OrdinalIgnoreCase))
            {
                // A forced Japanese mode skips both the game probe and the OS probe. The
                // comparison ignores case, so "japanese" and "JAPANESE" are also accepted.
                _cachedLanguage = ModLanguage.Japanese;
                // Returning here matters. Without it, the automatic steps below would overwrite
                // the forced choice.
                return;
            }
            // Forced English also ignores case and skips every probe. It works the same way as the
            // Japanese branch above, but stores the other value.
            if (string.Equals(modeStr, "English", StringComparison.OrdinalIgnoreCase))
            {
                // English is stored even when the game or the OS is set to Japanese. The explicit
                // mode always wins over detection.
                _cachedLanguage = ModLanguage.English;
                // Same reason as the Japanese return: it keeps automatic detection from replacing
                // the forced choice.
                return;
            }

            // (2) ゲームの実言語（Japanese=9、未設定=-1）
            try
            {
                // When the game's settings object is null, this step is skipped and the OS and
                // culture check decides the language. Because every pass repeats this probe once
                // the 0.5 second window runs out, the game's own language takes over automatically
                // once settings become available.
                if (Panik.Data.settings != null)
                {
                    // Reads the game's current language setting. If Panik types or data are not
                    // yet usable and this throws, the catch below sends control to the OS and
                    // culture step.
                    Panik.Translation.Language gameLang = Panik.Translation.LanguageGet();
                    // The enum value is compared with its numeric value 9, the value the existing
                    // notes give for Japanese, rather than with a named member.
                    if (gameLang == (Panik.Translation.Language)9)
                    {
                        // The game's language is Japanese, so the mod menu follows it. This result
                        // takes precedence over the OS and culture settings.
                        _cachedLanguage = ModLanguage.Japanese;
                        // Returning here keeps a Japanese OS check below from mattering once the
                        // game has answered.
                        return;
                    }
                    else if ((int)gameLang != -1)
                    {
                        // Any set game language other than Japanese maps to English, because the
                        // table has only the two columns. Only the unset value -1 falls through to
                        // the OS and culture check.
                        _cachedLanguage = ModLanguage.English;
                        // Returning here means a Japanese OS does not override a non-Japanese game
                        // language. For example, a game set to another language on a Japanese
                        // system still gives English.
                        return;
                    }
                }
            }
            catch { /* Panik.Data / Panik.Translation 未ロード時は OS/カルチャ判定へフォールバック */ }

            // (3) OS / カルチャ判定（ゲーム言語参照が取得できない場合）
            _cachedLanguage = (UnityEngine.Application.systemLanguage == UnityEngine.SystemLanguage.Japanese ||
                               string.Equals(CultureInfo.CurrentUICulture.TwoLetterISOLanguageName, "ja", StringComparison.OrdinalIgnoreCase))
                              ? ModLanguage.Japanese
                              : ModLanguage.English;
        }

        // ─────────────────────── 取得 API ───────────────────────

        /// <summary>キーから現在言語の表示文字列を取得（辞書未登録キーはキー名をそのまま返す）。</summary>
        public static string T(string key)
        {
            // Null or empty keys give an empty string rather than the key. This also keeps a null
            // key away from Dictionary.TryGetValue, which throws ArgumentNullException for null
            // keys. Because F and C build on T, they inherit this rule: F with a null key formats
            // "" and C with a null label key shows an empty label.
            if (string.IsNullOrEmpty(key)) return "";
            // Lookups are ordinal and case-sensitive, so "Corner.2" does not match "corner.2". The
            // table is built with index-initializer syntax, which assigns through the indexer: a
            // key written twice keeps its last pair instead of throwing. New entries may go
            // anywhere in the initializer, as "sub.1.3" does, but a repeated key replaces the
            // earlier text without any warning.
            if (Entries.TryGetValue(key, out var loc))
            {
                // The language is resolved at this point, which may run ResolveIfNeeded. Example:
                // T("corner.2") gives "左下" in Japanese and "Bot-L" in English. Entries with
                // placeholders come back raw, so T("footer.speed") gives "Slot Speed: {0}x"; F
                // should be used for those. "lang.en" and "lang.ja" hold the same text in both
                // columns, so each language name always appears in its own script.
                return IsJapanese ? loc.ja : loc.en;
            }
            // An unregistered key is shown as its own name instead of a blank. For example,
            // T("foo.bar") returns "foo.bar", so a missing entry is easy to spot on screen.
            // Language is not checked on this path.
            return key;
        }

        /// <summary>キーに対する書式付き取得（例: F("x.fmt", 5, 7)）。</summary>
        public static string F(string key, params object[] args)
        {
            // The template comes from T, so the empty-key and missing-key rules apply here too. A
            // missing key becomes the template itself and normally formats to itself unchanged.
            string fmt = T(key);
            try
            {
                // InvariantCulture keeps number formatting the same on every locale. For example,
                // F("footer.speed", 2.5) gives "Slot Speed: 2.5x" or "スロット倍速：2.5x", never "2,5x".
                // Extra arguments are ignored. Both the Japanese and English templates receive the
                // same args, so the two must use the same placeholder indices. A literal brace
                // inside a template would also have to be doubled for the format to succeed.
                return string.Format(CultureInfo.InvariantCulture, fmt, args);
            }
            catch
            {
                // Any formatting exception returns the unformatted template rather than throwing
                // into UI code. Example: F("t1.repay.wallet", 10) supplies only {0}, the {1} index
                // has no argument, string.Format throws FormatException, and the raw text "Now:
                // Coins {0} / Debt Left {1} / Max Spin Cost {2}" is shown.
                return fmt;
            }
        }

        /// <summary>ラベルキーとツールチップキーから UI コンポーネント用の GUIContent を生成する。</summary>
        public static UnityEngine.GUIContent C(string labelKey, string tooltipKey = null)
        {
            // The label follows T's rules, so a missing label key shows its own name, and
            // placeholders are left unfilled.
            string label = T(labelKey);
            // A null or empty tooltip key gives an empty tooltip without a lookup. Any other key
            // goes through T, so an unregistered tooltip key would show its own name as the
            // tooltip. Example: C("btn.apply", "preset.comfort_tip") in English gives the label
            // "Apply" with the QoL preset explanation as its tooltip.
            string tip = string.IsNullOrEmpty(tooltipKey) ? "" : T(tooltipKey);
            // GUIContent carries both strings to the IMGUI control. A new object is built on every
            // call, so the text reflects the language current at the time of drawing.
            return new UnityEngine.GUIContent(label, tip);
        }

        /// <summary>既に翻訳済み/ランタイム値である文字列をそのまま使い、
        /// ツールチップだけキー辞書から引くヘルパ（例: ゲーム側バリエーション名の表示など）。</summary>
        public static UnityEngine.GUIContent CText(string label, string tooltipKey)
        {
            // The label is used as given, with null turned into "", and is never looked up or
            // translated. Only the tooltip goes through T, with the same empty-key and missing-key
            // rules as in C. For example, CText(name, "t3.charm.give_tip") keeps a runtime name as
            // is while its tooltip follows the current language.
            return new UnityEngine.GUIContent(label ?? "", string.IsNullOrEmpty(tooltipKey) ? "" : T(tooltipKey));
        }

        // =====================================================================
        //  辞書（UI 専用キー）
        // =====================================================================
        private static readonly Dictionary<string, (string ja, string en)> Entries = new Dictionary<string, (string, string)>(StringComparer.Ordinal)
        {
            // ─── ウィンドウ共通 ───
            ["win.title"]        = ("CloverPit オールインワンMOD  v{0}", "CloverPit All-In-One Mod  v{0}"),
            ["win.subtitle"]     = ("上部ドラッグで移動・右下 ◢ でリサイズ（自動保存）", "Drag title to move · Drag ◢ corner to resize (auto-saved)"),
            ["win.hotkey_wait"]  = ("キー入力待ち...", "Press any key..."),
            ["win.hotkey_badge"] = ("[{0}] 開閉", "[{0}] Toggle"),
            ["safe.leaderboard_badge"] = ("Leaderboard: Disabled (Safe Mode) — ランキング送信は常時遮断中", "Leaderboard: Disabled (Safe Mode) — Score uploads are permanently blocked"),
            ["lang.label"]       = ("言語:", "Lang:"),
            ["lang.auto"]        = ("自動", "Auto"),
            ["lang.en"]          = ("English", "English"),
            ["lang.ja"]          = ("日本語", "日本語"),
            ["preset.label"]     = ("プリセット：", "Presets:"),
            ["preset.comfort"]   = ("快適化のみ (QoL)", "QoL Only (Safe)"),
            ["preset.comfort_tip"] = ("ゲームバランスを変えない快適化設定のみ一括ONにし、軽度・重度チートをすべてOFFに戻します。", "Enables safe Quality-of-Life features only and resets all balance/cheat options to vanilla."),
            ["preset.testing"]   = ("検証用 (Sandbox)", "Testing (Sandbox)"),
            ["preset.testing_tip"] = ("ビルド検証向けにスロット最速・自動バックアップ・無料リロール・無敵モードを一括ONにします。", "Enables fast slot mode, auto-backup, free rerolls, and game-over protection for build testing."),
            ["preset.comfort_applied"] = ("プリセット「快適化のみ」を適用しました（チート全OFF・チャーム演出維持）", "Applied 'QoL Only' preset (all cheats OFF, charm animations preserved)."),
            ["preset.testing_applied"] = ("プリセット「検証用」を適用しました（最速・無料リロール・無敵ON）", "Applied 'Testing' preset (fast slots, free rerolls, no game-over ON)."),

            // ─── タブ・バナー ───
            ["tab.qol"]          = ("快適化 (QoL)", "QoL (Safe)"),
            ["tab.mild"]         = ("軽度チート (Balance)", "Mild (Balance)"),
            ["tab.heavy"]        = ("重度チート (Cheat/Fun)", "Heavy (Cheat/Fun)"),

            ["banner.qol"]       = ("【QoL / 快適化】ゲームバランスを変えず、速度・自動化・表示を快適にします。", "[QoL / Safe] Improves speed, automation, and readability without altering game balance."),
            ["banner.mild"]      = ("【Balance / 軽度チート】ランの緊張感を残しつつ、枠・ショップ・電話・運気・ノルマを緩和します。", "[Balance / Mild Cheat] Gently tweaks charm slots, shop, phone, luck, and debt while keeping run tension."),
            ["banner.heavy"]     = ("【Cheat / Fun / 重度チート】検証・ビルド実験・無双プレイ用の強力な操作ツールです。", "[Cheat / Fun] Unrestricted sandbox tools for build testing, spawning charms, and custom experiments."),

            // コンパクトモード向けサブタブ
            ["sub.0.0"] = ("スロット・演出", "Slots & Perf"),
            ["sub.0.1"] = ("返済・自動化", "Repay & Auto"),
            ["sub.0.2"] = ("チャーム自動取得", "Auto-Charms"),
            ["sub.0.3"] = ("表示・カメラ・HUD", "Camera & HUD"),
            ["sub.0.4"] = ("出力・UI設定", "Export & UI"),
            ["sub.1.0"] = ("ショップ・枠・借金", "Shop, Slots & Debt"),
            ["sub.1.1"] = ("電話・運気", "Phone & Luck"),
            ["sub.1.2"] = ("カード・シード", "Cards & Seed"),
            ["sub.2.0"] = ("チャーム操作", "Charms"),
            ["sub.2.1"] = ("シンボル・666", "Symbols & 666"),
            ["sub.2.2"] = ("通貨・進行・無敵", "Currency & God"),
            ["sub.2.3"] = ("ビルド保存", "Build Presets"),
            ["sub.2.4"] = ("移動・お遊び", "Move & Fun"),

            // ─── 共通ボタン ───
            ["btn.reset"]        = ("リセット", "Reset"),
            ["btn.clear"]        = ("クリア", "Clear"),
            ["btn.copy"]         = ("コピー", "Copy"),
            ["btn.change_key"]   = ("キー変更", "Rebind"),
            ["btn.wait_key_del"] = ("入力待ち (Del解除)", "Press key (Del=None)"),
            ["btn.wait_key_esc"] = ("キー押下 (Esc取消)", "Press key (Esc=Cancel)"),
            ["btn.delete"]       = ("削除", "Delete"),
            ["btn.remove"]       = ("取消", "Remove"),
            ["btn.apply"]        = ("適用", "Apply"),
            ["cat.all"]          = ("すべて", "All"),
            ["cat.normal"]       = ("通常", "Normal"),
            ["cat.instant"]      = ("即時", "Instant"),
            ["cat.skeleton"]     = ("骨", "Skeleton"),

            // 画面コーナー位置
            ["corner.0"]         = ("左上", "Top-L"),
            ["corner.1"]         = ("右上", "Top-R"),
            ["corner.2"]         = ("左下", "Bot-L"),
            ["corner.3"]         = ("右下", "Bot-R"),

            // 共通
            ["common.unset"]     = ("未設定", "None"),
            ["common.not_in_run"] = ("※ ラン開始後に利用できます。", "* Available once a run has started."),

            // ツールチップ既定
            ["tooltip.default"]  = ("💡 各項目にマウスを合わせると詳細説明がここに表示されます。", "Hover over any option or button to view detailed info here."),
            ["footer.block_on"]  = ("入力遮断：ON", "Input Block: ON"),
            ["footer.block_off"] = ("入力遮断：OFF", "Input Block: OFF"),
            ["footer.speed"]     = ("スロット倍速：{0}x", "Slot Speed: {0}x"),
            ["footer.god"]       = ("無敵ON", "No GameOver"),

            // ─── QoL-1 スロット速度・軽量化・返済・自動化・ラン出力 ───
            ["t1.slot.card"]     = ("スロット速度・演出短縮（チャーム発動演出は維持）", "Slot Speed & Animation (Charm Animations Preserved)"),
            ["t1.slot.speed"]    = ("スロット回転倍速", "Slot Spin Speed"),
            ["t1.slot.speed_tip"]= ("Time.timeScale を変更せずスロットの回転・払い出しのみ 1.0x〜10.0x に安全高速化します。チャーム発動演出は通常速度のまま維持されます。", "Safely speeds up slot reel spins and payouts (1.0x–10.0x) without touching Time.timeScale. Charm trigger animations stay at vanilla speed."),
            ["t1.slot.hotkey"]   = ("倍速切替キー：[{0}]（1.0x ⇔ {1}x）", "Speed Hotkey: [{0}] (1.0x <-> {1}x)"),
            ["t1.slot.toggle_now"] = ("今すぐ切替", "Toggle Now"),
            ["t1.slot.toggle_tip"] = ("設定中のスロット倍速と等倍（1.0x）を瞬時に切り替えます。", "Instantly toggles between 1.0x and your saved slot speed multiplier."),
            ["t1.slot.shorten"]  = (" 払い出し短縮 — 回転停止〜配当演出を高速化", " Shorten Payouts — Faster reel stop & payout timing"),
            ["t1.slot.shorten_tip"] = ("スロットの回転・払い出しアニメーションを大幅に短縮します。チャーム発動アニメーションの速度には影響しません。", "Significantly shortens slot reel and payout animations while keeping charm trigger animations at normal speed."),
            ["t1.slot.ultrafast"] = (" スロット超高速化 — 待機時間・連続配当を極限カット", " Ultra-Fast Slots — Fast-forward slot coroutines"),
            ["t1.slot.ultrafast_tip"] = ("スロット専用コルーチンを安全に早送りし、連続配当や待ち時間を極限まで削減します（Time.timeScale未使用）。", "Fast-forwards slot coroutines per frame to cut waiting time without altering Time.timeScale."),
            ["t1.slot.hide_text"] = (" スコア文字非表示 — +金額や獲得バナーを消去", " Hide Score Text — Hide +coin text & win banner"),
            ["t1.slot.hide_text_tip"] = ("スロット上に浮かぶスコア数値（+金額・JACKPOT等）と合計獲得バナーを非表示にします。", "Hides floating score numbers (+amount, JACKPOT, etc.) and total win banners."),
            ["t1.slot.hide_icons"] = (" パターン枠非表示 — 巨大アイコンと当選枠を消去", " Hide Pattern Icons — Hide big icons & win frames"),
            ["t1.slot.hide_icons_tip"] = ("特殊パターン成立時の巨大アイコン（目・ピラミッド等）と当選マス強調枠を非表示にします。", "Hides giant special-pattern icons and winning cell highlight squares."),
            ["t1.slot.hide_coins"] = (" コイン粒子非表示 — 当選時の飛散エフェクトを消去", " Hide Coin Particles — Disable coin/star bursts"),
            ["t1.slot.hide_coins_tip"] = ("当選時に飛散するコイン・星パーティクルエフェクトを非表示にして描画負荷を減らします。", "Disables coin and star particle bursts on wins to reduce visual clutter and GPU load."),
            ["t1.slot.skip_charm"] = (" (任意) チャーム演出スキップ — 発動ポップアップ省略", " (Optional) Skip Charm Popups — Instant effect only"),
            ["t1.slot.skip_charm_tip"] = ("デフォルトOFF推奨。ONにするとチャーム発動時の3Dポップアップ演出自体をスキップし効果のみ即発動します（新規解放演出は維持）。", "OFF by default. When ON, skips 3D charm trigger popups and applies effects instantly (new unlock animations remain)."),
            ["t1.slot.fast_all"] = ("スロット最速ON（チャーム維持）", "Max Slot Speed (Keep Charms)"),
            ["t1.slot.fast_all_tip"] = ("チャーム発動演出を通常維持したまま、スロット高速化と不要表示オフを一括ONにします。", "Enables ultra-fast slots and visual cuts while keeping charm trigger animations intact."),
            ["t1.slot.restore_all"] = ("表示設定を戻す", "Restore Visuals"),
            ["t1.slot.restore_all_tip"] = ("超高速化・文字/アイコン/粒子非表示・チャームスキップをすべてOFFへ戻します。", "Turns off ultra-fast mode and restores all hidden slot visuals."),
            ["t1.slot.sfx_reduce"] = (" 倍速時SE自動低下 — 倍速中のみ効果音を抑える", " Auto Lower SFX — Reduce SFX volume while sped up"),
            ["t1.slot.sfx_reduce_tip"] = ("倍速ONの間だけ効果音（SE）音量を自動で下げます。ゲーム本体の音量設定は書き換えません。", "Automatically lowers sound effect volume only while slot speed-up is active, without changing game audio settings."),
            ["t1.slot.sfx_scale"] = ("倍速時のSE音量", "Speed-Up SFX Vol"),

            ["t1.perf.card"]     = ("軽量化・ログ抑制", "Performance & Log Reduction"),
            ["t1.perf.light"]    = (" 高ノルマ帯軽量化 — 銀河・燃焼・火花・フラッシュOFF", " Lightweight Mode — Disable heavy high-debt FX"),
            ["t1.perf.light_tip"]= ("高スコア時の銀河エフェクト・筐体燃焼・火花・画面フラッシュ演出をオフにして処理落ちを抑えます。", "Disables galaxy FX, burning effects, lever sparks, and screen flashes for smoother late-game performance."),
            ["t1.perf.logs"]     = (" 不要ログ抑制 — ゲーム内コンソール出力を停止", " Suppress Logs — Block noisy console log spam"),
            ["t1.perf.logs_tip"] = ("ゲーム内コンソールへの通常ログ・警告ログ出力を止めてCPU負荷を軽くします。", "Blocks unnecessary info/warning logs to the in-game console."),

            ["t1.repay.card"]    = ("借金の2段階一括返済", "2-Stage Bulk Debt Repayment"),
            ["t1.repay.keep_label"] = ("第1段階で残す額：", "Stage 1 Keep:"),
            ["t1.repay.keep_1"]  = ("残り1コイン", "Keep 1 Coin"),
            ["t1.repay.keep_1_tip"] = ("1回目押下で手元に1コイン残して投入します（完済1コイン手前で停止）。", "Stage 1 keeps 1 coin in wallet (and stops 1 coin before clearing debt)."),
            ["t1.repay.keep_spin"] = ("次スピン代残し", "Keep Next Spin"),
            ["t1.repay.keep_spin_tip"] = ("1回目押下で次の最大スピン費用を手元に残して投入します。", "Stage 1 keeps enough coins for the next max spin cost."),
            ["t1.repay.atm_hook"]= (" ATMボタン連動 — ゲーム内ATMにも2段階返済を適用", " Hook In-Game ATM — Apply 2-stage repay to ATM"),
            ["t1.repay.atm_hook_tip"] = ("ゲーム内のATM返済ボタンを押した際にも2段階一括返済を行います（メモリーパック取引時はバニラ動作を優先）。", "Applies 2-stage bulk repayment when clicking the in-game ATM button (preserves Memory Pack deals)."),
            ["t1.repay.hotkey"]  = ("一括返済キー：[{0}]", "Bulk Repay Hotkey: [{0}]"),
            ["t1.repay.wallet"]  = ("現在：所持 {0} / 残債 {1} / 次スピン最大費 {2}", "Now: Coins {0} / Debt Left {1} / Max Spin Cost {2}"),

            ["t1.auto.card"]     = ("自動化・セーブ自動バックアップ", "Automation & Auto Save Backup"),
            ["t1.auto.interest"] = (" 利子の自動回収 — 準備フェーズで利子を自動取得", " Auto-Collect Interest — Claim interest automatically"),
            ["t1.auto.interest_tip"]= ("準備フェーズ中に利子が溜まっている場合、自動で回収します。", "Automatically collects earned interest during the preparation phase."),
            ["t1.auto.spin"]     = (" 自動スピン — スロット稼働時にオートスピン自動ON", " Auto-Spin — Enable slot auto-spin automatically"),
            ["t1.auto.spin_tip"] = ("スロットが稼働して残りスピンがあるとき、自動でオートスピンをONにします。", "Automatically toggles slot auto-spin ON whenever spins remain."),
            ["t1.auto.backup"]   = (" ラウンド開始時バックアップ — 最大30世代を自動保存", " Round-Start Backup — Auto-save up to 30 snapshots"),
            ["t1.auto.backup_tip"]= ("スロット起動時（ラウンド開始時）にゲームのセーブデータ（.json）を日時フォルダへ自動コピーします。", "Copies game save (.json) files into timestamped folders on every round start (keeps latest 30)."),
            ["t1.auto.backup_now"]= ("今すぐバックアップ", "Backup Now"),
            ["t1.auto.backup_last"]= ("最終：{0}", "Last: {0}"),

            ["t1.pack.card"]     = ("メモリーパック取得の短縮・自動化", "Memory Pack Fast Open & Auto-Claim"),
            ["t1.pack.fast"]     = (" パック演出短縮＆自動開封 — 開封・カードめくりを自動化", " Fast Auto-Open — Skip pack anim & card flips"),
            ["t1.pack.fast_tip"] = ("取引承諾後のコイン連続投入・パック開封アニメ・カード1枚ずつの手動めくりを省略し、全カードを自動取得してトースト通知します。", "Skips coin-by-coin deposits, pack animations, and manual card flips; auto-claims all cards and shows a toast summary."),
            ["t1.pack.auto_accept"]= (" 取引確認も自動承諾 — ATM押下で即完済＆自動取得", " Auto-Accept Deal — Skip Yes/No prompt completely"),
            ["t1.pack.auto_accept_tip"]= ("ATM押下時のメモリーパック取引ダイアログ（「はい／いいえ」）も自動承諾し、1クリックで完済＆全パック取得まで完了します。", "Automatically accepts the Memory Pack deal prompt on ATM press, instantly clearing debt and opening all packs."),

            // ─── QoL-2 優先度付きチャーム自動取得 ───
            ["t1.autopick.card"] = ("チャーム自動取得（優先度ホワイトリスト）", "Auto-Pick Shop Charms (Priority Whitelist)"),
            ["t1.autopick.enable"] = (" 優先度自動取得 — ショップに欲しいチャームが出たら自動購入", " Enable Auto-Pick — Auto-buy whitelisted shop charms"),
            ["t1.autopick.enable_tip"] = ("準備フェーズ中、ショップ陳列チャームを下の優先度リスト上位（#1〜）から順に照合し、チケットと枠が足りれば自動購入します。", "During prep phase, checks stocked shop charms against your priority whitelist from #1 down and buys when tickets & slots allow."),
            ["t1.autopick.stop_nonlist"] = (" 安全停止 — リスト外のチャームのみ出現時は自動で手動へ切替", " Safe Stop — Pause to manual if no whitelist match"),
            ["t1.autopick.stop_nonlist_tip"] = ("ショップに優先度リスト内のチャームが1つも含まれない場合、自動取得を自動OFFにして手動選択へ戻します（意図しない放置や購入を防止）。", "Automatically turns OFF auto-pick when the shop only has non-whitelisted charms so you can decide manually."),
            ["t1.autopick.presets_lbl"] = ("ビルド別プリセット：", "Build Presets:"),
            ["t1.autopick.p_666"] = ("666ビルド", "666 Build"),
            ["t1.autopick.p_666_tip"] = ("悪魔の角・ネクロノミコン・バフォメット・憑依電話・影の書・666系チャームを優先登録します。", "Loads 666 synergy charms (HornDevil, Necronomicon, Baphomet, PossessedPhone, BookOfShadows, etc.)."),
            ["t1.autopick.p_interest"] = ("利子特化", "Interest Build"),
            ["t1.autopick.p_interest_tip"] = ("Stonks・招き猫系・おばあちゃんの財布・Wallet・資本家など利子＆コイン増殖系を優先登録します。", "Loads interest & coin scaling charms (Stonks, LuckyCat, GrandmasPurse, Wallet, Capitalist, etc.)."),
            ["t1.autopick.p_ticket"] = ("チケット特化", "Ticket Build"),
            ["t1.autopick.p_ticket_tip"] = ("クローバー引換券・鉢・ペット・鈴・ポイントカード・タバコなどチケット＆ショップ回転系を優先登録します。", "Loads ticket & shop economy charms (CloverVoucher, CloverPot, CloverPet, CloverBell, FideltyCard, Cigarettes, etc.)."),
            ["t1.autopick.list_card"] = ("優先度リスト（上位から優先取得：{0} 件 / プリセット：{1}）", "Priority Whitelist (Top = Highest: {0} / Preset: {1})"),
            ["t1.autopick.list_empty"] = ("ホワイトリストが空です。上のプリセットを押すか、下の検索から追加してください。", "Whitelist is empty. Pick a build preset above or add charms from the search list below."),
            ["t1.autopick.add_card"] = ("ホワイトリストへチャームを追加（検索）", "Add Charms to Priority Whitelist (Search)"),
            ["t1.autopick.add_btn"] = ("+ 追加", "+ Add"),
            ["t1.autopick.added_tag"] = (" [登録済]", " [Listed]"),
            ["t1.autopick.status"] = ("最新動作：{0}", "Last Action: {0}"),
            ["t1.autopick.bought_msg"] = ("優先自動取得：{0}", "Auto-Picked: {0}"),
            ["t1.autopick.stopped_manual"] = ("優先リスト外のチャームのみ出現：自動取得を停止し手動へ切り替えました", "No whitelist match in shop: Auto-pick stopped (switched to manual)."),
            ["t1.autopick.preset_applied"] = ("優先度プリセット「{0}」（{1}件）を適用しました", "Applied whitelist preset '{0}' ({1} charms)."),

            // ─── 電話UI拡張 ───
            ["t2.phone.tag_all"] = ("全効果", "All Tags"),
            ["t2.phone.tag_sym"] = ("シンボル", "Symbol"),
            ["t2.phone.tag_mult"] = ("倍率・役", "Mult/Pat"),
            ["t2.phone.tag_econ"] = ("経済・店", "Econ"),
            ["t2.phone.tag_util"] = ("枠・他", "Utility"),
            ["t2.phone.detail_title"] = ("選択・ホバー中の効果全文", "Full Effect Description (Hover / Selected)"),
            ["t2.phone.detail_empty"] = ("一覧の項目にマウスを合わせるか選択すると、ここに効果全文が折り返し表示されます。", "Hover or select any phone ability above to read its full wrapped description here."),

            // ─── QoL-2 表示・カメラ・画面揺れ・数値表記・HUD・Export・UI設定 ───
            ["t1.cam.card"]      = ("カメラ・FOV（視野角）・画面揺れ", "Camera, FOV & Screen Shake"),
            ["t1.cam.skip"]      = (" カメラ移動スキップ — 視点切替アニメを瞬時化", " Skip Camera Transitions — Instant viewpoint snaps"),
            ["t1.cam.skip_tip"]  = ("ATM・ショップ・電話・スロット等へのカメラ移動アニメーションをスキップして即座に切り替えます。", "Snaps camera instantly between ATM, shop, phone, and slot machine without slow transitions."),
            ["t1.cam.noshake"]   = (" カメラ揺れOFF — スクリーンシェイクを無効化", " Disable Screen Shake — Remove all camera shake"),
            ["t1.cam.noshake_tip"]= ("当選時や演出時のカメラ揺れ（スクリーンシェイク）を完全に無効化します。", "Completely disables camera screen shake effects."),
            ["t1.cam.fov_on"]    = (" カスタムFOV — 視野角を指定値で上書き", " Custom FOV — Override camera field of view"),
            ["t1.cam.fov_on_tip"]= ("カメラの視野角（FOV）をスライダーで指定した角度（45°〜110°）に固定します。", "Overrides the camera Field of View with the custom angle below (45°–110°)."),
            ["t1.cam.fov_val"]   = ("FOV（視野角）", "Field of View"),
            ["t1.num.card"]      = ("表示補助：指数表記の単位変換", "Display Helper: Large Number Units"),
            ["t1.num.enable"]    = (" 単位表記へ変換 — 1.2e+15 等を読みやすく表示", " Format Large Numbers — Convert 1.2e+15 to units"),
            ["t1.num.enable_tip"]= ("指数表記（例 1.2e+15）を K/M/B/T/Qa または 万/億/兆/京 の読みやすい単位に変換します。", "Replaces scientific notation (e.g. 1.2e+15) with readable suffixes like K/M/B/T/Qa or Japanese units."),
            ["t1.num.style"]     = ("単位スタイル：", "Unit Style:"),
            ["t1.num.style_0"]   = ("英字 (K/M/B/T/Qa)", "Short (K/M/B/T/Qa)"),
            ["t1.num.style_1"]   = ("日本語 (万/億/兆/京)", "Japanese (万/億/兆/京)"),
            ["t1.num.thresh"]    = ("開始しきい値：", "Threshold:"),
            ["t1.num.th_0"]      = ("1兆以上 (バニラ帯)", "1T+ (Vanilla)"),
            ["t1.num.th_1"]      = ("100万以上", "1M+"),
            ["t1.num.th_2"]      = ("1千 / 1万以上", "1K / 1万+"),
            ["t1.num.preview"]   = ("表示例：1.2345E+15 → {0}", "Preview: 1.2345E+15 -> {0}"),
            ["t1.hud.card"]      = ("ミニHUD・クイックバー表示", "Mini HUD & QuickBar"),
            ["t1.hud.mini_on"]   = (" ミニHUD表示 — 666率・スピン・出現率・電池を常時表示", " Show Mini HUD — Live 666%, spins, rates & battery"),
            ["t1.hud.mini_on_tip"]= ("画面隅に666出現率・経過スピン数・シンボル出現率・赤ボタンバッテリー残量警告を表示します。", "Displays 666% chance, spin counters, symbol rates, and red-button battery warnings in a screen corner."),
            ["t1.hud.pos"]       = ("HUD位置：", "HUD Corner:"),
            ["t1.hud.s666"]      = (" 666率・スピン", " 666% & Spins"),
            ["t1.hud.ssym"]      = (" シンボル率", " Symbol Rates"),
            ["t1.hud.sbat"]      = (" バッテリー警告", " Battery Warn"),
            ["t1.hud.qb_on"]     = (" クイックバー表示 — 画面端にワンクリック操作バー常駐", " Show QuickBar — Compact corner action bar"),
            ["t1.hud.qb_on_tip"] = ("倍速切替・一括返済・自動スピン・JSONコピー・メニュー開閉を画面端から1クリックで実行できます。", "Keeps a small bar on screen for 1-click speed toggle, bulk repay, auto-spin, JSON copy, and menu toggle."),
            ["t1.hud.qb_pos"]    = ("バー位置：", "Bar Corner:"),
            ["t1.exp.card"]      = ("ラン状態のJSON出力", "Export Run State as JSON"),
            ["t1.exp.btn"]       = ("ラン状態をJSONでクリップボードへコピー", "Copy Current Run State JSON to Clipboard"),
            ["t1.exp.tip"]       = ("所持チャーム・引き出し・メモリーカード・シンボル確率・バッテリー・経済情報を整形JSONでコピーします。", "Copies equipped/drawer charms, memory cards, symbol chances, battery status, and economy stats as JSON."),
            ["t1.ui.card"]       = ("メニュー・言語・UI設定（Config自動保存）", "Menu, Language & UI Settings (Auto-Saved)"),
            ["t1.ui.lang_row"]   = ("表示言語（現在：{0}）", "Language (Active: {0})"),
            ["t1.ui.lang_tip"]   = ("Autoはゲーム言語またはOS言語が日本語以外のとき自動でEnglishにします。English時はOS日本語フォント読み込みをスキップします。", "Auto selects English on non-Japanese OS/game. English mode skips loading Windows JP fonts for Steam Deck / international compatibility."),
            ["t1.ui.menukey"]    = ("メニュー開閉キー：[{0}]", "Menu Toggle Key: [{0}]"),
            ["t1.ui.block"]      = (" 入力貫通防止 — メニュー中は裏ゲームの全操作を遮断", " Block Game Input — Prevent mouse/keyboard leak"),
            ["t1.ui.block_tip"]  = ("メニュー表示中はキーボード・マウス・パッド入力が裏のゲームに一切反応しないようにします（ON推奨）。", "Blocks all keyboard, mouse, and gamepad inputs from reaching the game while the menu is open (recommended ON)."),
            ["t1.ui.scale"]      = ("UIスケール（拡大率）", "UI Scale"),
            ["t1.ui.fontsize"]   = ("文字サイズ ({0})", "Font Size ({0})"),
            ["t1.ui.wininfo"]    = ("位置({0}, {1})  サイズ({2}×{3})", "Pos({0}, {1})  Size({2}x{3})"),
            ["t1.ui.winreset"]   = ("位置・サイズ初期化", "Reset Window"),

            // ─── 軽度チート-1 スロット・ショップ・借金 ───
            ["t2.slots.card"]    = ("チャーム最大保有数の変更", "Max Equipped Charms Limit"),
            ["t2.slots.info"]    = ("装備枠上限：{0} 枠（現在 {1} / 補正 {2}）", "Max Slots: {0} (Equipped {1} / Offset {2})"),
            ["t2.slots.tip"]     = ("基本7枠に対する増減値（1〜50枠）。ゲーム内チャームによる枠増減効果も併用されます。", "Adjusts max normal charm capacity (1–50). Compatible with in-game slot modifiers."),
            ["t2.shop.card"]     = ("ショップ緩和", "Shop Relief"),
            ["t2.shop.free_reroll"]= (" 無料リロール — ショップ補充コストを 0 にする", " Free Shop Reroll — Set restock cost to 0"),
            ["t2.shop.free_reroll_tip"]=("ショップの補充（リロール）にかかるコイン消費を 0 にします。", "Makes shop restocks cost 0 coins."),
            ["t2.shop.first_free"]=(" 開始時1個無料 — 初期ショップの最初の1個を無料化", " First Shop 1 Free — 1st item free at run start"),
            ["t2.shop.first_free_tip"]=("ラン開始直後の最初のショップのみ、好きなチャームを1個無料で購入できます。", "Makes any 1 item free in the very first shop of each run."),
            ["t2.shop.first_state_on"]=("無料枠：有効（初期ショップで1個無料）", "Free Slot: Ready (1 item free in initial shop)"),
            ["t2.shop.first_state_off"]=("無料枠：消費済み / 次回ラン開始時に有効化", "Free Slot: Used / Ready on next run"),
            ["t2.debt.card"]     = ("ノルマ（借金）倍率カスタム", "Custom Debt Quota Multiplier"),
            ["t2.debt.mult"]     = ("ノルマ倍率", "Debt Multiplier"),
            ["t2.debt.tip"]      = ("要求される借金ノルマ額に 0.50x〜2.00x の倍率を掛けます。", "Scales deadline debt requirements from 0.50x to 2.00x."),
            ["t2.debt.now"]      = ("現在ノルマ：{0} コイン（残債：{1}）", "Current Debt: {0} coins (Remaining: {1})"),

            // ─── 軽度チート-2 電話・運気 ───
            ["t2.phone.card"]    = ("電話UI改善 ＆ 任意バランス調整", "Phone UI Helper & Optional Balance Controls"),
            ["t2.phone.opt_banner"]=("[Optional / 任意] 以下の電話緩和・予約機能はバニラバランスに影響します (Affects vanilla balance)。純粋な快適化のみ求める場合はすべてOFFのままご利用ください。", "[Optional / 任意] The phone perks & slot overrides below affect vanilla balance (バニラバランスに影響します). Keep them OFF for pure QoL."),
            ["t2.phone.free"]    = (" [Optional / 任意] 電話無料リロール — リロール時のチケット消費を 0 にする", " [Optional / 任意] Free Phone Reroll — 0 ticket cost for phone rerolls"),
            ["t2.phone.free_tip"]= ("[Optional / 任意] バニラバランスに影響します (Affects vanilla balance)。電話の選択肢リロールにかかるクローバーチケット消費を 0 にします。", "[Optional / 任意] Affects vanilla balance (バニラバランスに影響します). Removes clover ticket cost when rerolling phone choices."),
            ["t2.phone.diary"]   = (" [Optional / 任意] 引き出し日記4択 — 日記を引き出し収納中でも4択化", " [Optional / 任意] Drawer Diary 4-Choice — DearDiary works in drawer"),
            ["t2.phone.diary_tip"]=("[Optional / 任意] バニラバランスに影響します (Affects vanilla balance)。日記（DearDiary）を装備枠ではなく引き出しにしまった状態でも電話が4択になります。", "[Optional / 任意] Affects vanilla balance (バニラバランスに影響します). Enables 4 phone choices even while DearDiary is stored inside a drawer."),
            ["t2.phone.override_en"]=(" [Optional / 任意] 電話選択肢の自由指定（枠1〜4予約）を有効化（要再起動）", " [Optional / 任意] Enable Custom Phone Choice Override (Slots 1–4, Restart)"),
            ["t2.phone.override_en_tip"]=("[Optional / 任意] バニラバランスに影響します (Affects vanilla balance)。OFF時は選択肢の検索・全文閲覧（純粋QoL）のみを行い、出現内容へは一切介入しません。", "[Optional / 任意] Affects vanilla balance (バニラバランスに影響します). When OFF, the list below works as a pure QoL encyclopedia/search viewer without altering choices."),
            ["t2.phone.diary_yes"]=("日記状態：引き出し内に検出済み（4択有効）", "Diary Status: Detected in drawer (4 choices active)"),
            ["t2.phone.diary_no"]=("日記状態：引き出し内に日記なし", "Diary Status: DearDiary not in drawer"),
            ["t2.phone.pick_title"]=("電話選択肢の検索・全文閲覧 ／ 枠1〜4予約（[Optional / 任意]）", "Phone Choice Search & Preview / Slot 1–4 Override ([Optional / 任意])"),
            ["t2.phone.open_list"]=("選択リストを開く ▼", "Open List ▼"),
            ["t2.phone.close_list"]=("選択リストを閉じる ▲", "Close List ▲"),
            ["t2.phone.slot"]    = ("枠{0}", "Slot {0}"),
            ["t2.phone.slot_cur"]= ("枠{0} の予約：{1}", "Slot {0} Reserved: {1}"),
            ["t2.phone.slot_rand"]= ("選択枠をランダムへ", "Reset Slot"),
            ["t2.phone.clear_all"]= ("全枠クリア", "Clear All"),
            ["t2.phone.reroll_now"]= ("[Optional] 今すぐ無料リロール", "[Optional] Free Reroll Now"),
            ["t2.phone.reroll_now_tip"]=("[Optional / 任意] バニラバランスに影響します (Affects vanilla balance)。現在開いている電話の選択肢をチケット消費なしで即座に引き直します。", "[Optional / 任意] Affects vanilla balance (バニラバランスに影響します). Immediately rerolls the currently open phone choices for free."),
            ["t2.phone.search"]  = ("検索：", "Search:"),

            ["t2.luck.card"]     = ("運気倍率の微調整（既定 1.00x）", "Luck Multipliers (Default 1.00x)"),
            ["t2.luck.base"]     = ("基本運気倍率", "Base Luck Mult"),
            ["t2.luck.base_tip"] = ("スロット等の基本運気に倍率（0.50x〜5.00x）を掛けます。", "Multiplies base luck (0.50x–5.00x)."),
            ["t2.luck.store"]    = ("ショップ運気倍率", "Shop Luck Mult"),
            ["t2.luck.store_tip"]= ("ショップ陳列時の運気に倍率（0.50x〜5.00x）を掛けます。", "Multiplies store luck when restocking items (0.50x–5.00x)."),
            ["t2.luck.act"]      = ("発動率倍率", "Activation Mult"),
            ["t2.luck.act_tip"]  = ("確率発動チャームの発動率に倍率（0.50x〜5.00x）を掛けます。", "Multiplies charm trigger probability (0.50x–5.00x)."),

            // ─── 軽度チート-3 カード・シード ───
            ["t2.cards.card"]    = ("メモリーカード2枚持ち", "Dual Memory Cards"),
            ["t2.cards.enable"]  = (" カード2枚持ち — ラン開始時に2枚連続で選択・併用", " Enable Dual Cards — Pick & combine 2 memory cards"),
            ["t2.cards.enable_tip"]=("ラン開始時のカード選択画面で2枚連続選択でき、開始時ボーナスと主要パッシブ効果を両方適用します。", "Lets you pick 2 memory cards sequentially at run start and combines their starting bonuses and passives."),
            ["t2.cards.info"]    = ("1枚目：{0}  /  2枚目：{1}", "Card 1: {0}  /  Card 2: {1}"),
            ["t2.cards.clear2"]  = ("2枚目を解除", "Clear 2nd"),
            ["t2.seed.card"]     = ("シード値（Seed）の表示・固定", "Run Seed Display & Lock"),
            ["t2.seed.now"]      = ("現在のシード：{0}", "Current Seed: {0}"),
            ["t2.seed.set_cur"]  = ("固定欄へセット", "Use Current"),
            ["t2.seed.lock"]     = (" シード固定 — 新規ラン開始時に指定シードを使用", " Lock Seed — Force this seed on new runs"),
            ["t2.seed.lock_tip"] = ("ONにすると新規ラン開始時に下のシード値（数値または任意文字列）で固定されます。", "Forces every new run to start with the specified integer or hashed text seed."),
            ["t2.seed.input"]    = ("固定シード：", "Locked Seed:"),
            ["t2.seed.parsed"]   = ("内部シード整数：{0}", "Internal Seed Int: {0}"),

            // ─── 重度チート-1 チャーム ───
            ["t3.charm.card"]    = ("チャーム検索：ショップ確定予約 ＆ 直接入手", "Charm Search: Shop Queue & Direct Equip"),
            ["t3.charm.reserve"] = ("ショップ予約", "Queue Shop"),
            ["t3.charm.reserve_tip"]=("次回ショップ補充時に確定出現するよう予約キューへ追加します（最大20件）。", "Adds this charm to the next shop restock queue (up to 4 appear per restock)."),
            ["t3.charm.give"]    = ("直接入手", "Give Now"),
            ["t3.charm.trigger"] = ("即発動", "Trigger"),
            ["t3.charm.give_tip"]= ("ショップを経由せず、装備枠上限を無視して即座に装備・発動します。", "Directly equips (or triggers if instant) this charm, bypassing shop and slot limits."),
            ["t3.charm.owned_tag"] = (" [所持中]", " [Owned]"),
            ["t3.charm.reserved_tag"] = (" [予約済]", " [Queued]"),
            ["t3.charm.no_match"] = ("一致するチャームが見つかりませんでした。", "No matching charms found."),
            ["t3.queue.card"]    = ("ショップ出現予約キュー（{0} 件）", "Shop Reservation Queue ({0})"),
            ["t3.queue.empty"]   = ("予約なし。上の検索一覧から「ショップ予約」を押してください。", "Queue is empty. Use 'Queue Shop' above to reserve charms."),
            ["t3.queue.restock"] = ("今すぐショップを補充する", "Restock Shop Now"),
            ["t3.queue.restock_tip"]=("予約キュー先頭から最大4枠をショップへ即時出現させます。", "Immediately restocks the shop and spawns up to 4 queued charms."),
            ["t3.queue.clear"]   = ("予約全クリア", "Clear Queue"),
            ["t3.owned.card"]    = ("所持中チャームの確認・直接削除", "Owned Charms (Direct Remove)"),
            ["t3.owned.empty"]   = ("現在所持しているチャームはありません。", "No charms currently equipped or in drawers."),
            ["t3.owned.remove_all"]=("装備中の通常チャームをすべて削除", "Remove All Equipped Normal Charms"),
            ["t3.owned.remove_all_tip"]=("現在装備中の通常チャームを効果・演出なしで一括削除します。", "Silently removes all currently equipped normal charms."),

            // ─── 重度チート-2 基礎シンボル ───
            ["t3.sym.card"]      = ("シンボル出現率の直接編集（0% / 100% 対応）", "Direct Symbol Probability Editor (0% / 100%)"),
            ["t3.sym.reset"]     = ("全シンボルを標準値へリセット", "Reset All Symbols to Vanilla"),
            ["t3.sym.zero_tip"]  = ("装備チャームの補正を含めてこのシンボルを強制0%に固定します。", "Forces this symbol to 0% even with boosting charms equipped."),
            ["t3.sym.hundred_tip"]= ("このシンボルのみ強制100%・他6種を0%に固定します。", "Forces this symbol to 100% and all other 6 symbols to 0%."),

            // ─── 重度チート-3 666 ───
            ["t3.666.card"]      = ("666（悪魔出目）の完全制御", "666 (Devil Spin) Control"),
            ["t3.666.disable"]   = (" 666を完全無効化 — 出現率0%・予約666も阻止", " Disable 666 Completely — 0% chance & block booked 666"),
            ["t3.666.disable_tip"]=("666出現率を0%にし、通常抽選・予約666のどちらも発生しないようにします。", "Sets 666 chance to 0% and prevents both random and booked 666 triggers."),
            ["t3.666.next_label"]= ("次回スピン強制666：{0}", "Force 666 Next Spin: {0}"),
            ["t3.666.armed"]     = ("予約中（次回スピンで確定発動）", "ARMED (guaranteed on next spin)"),
            ["t3.666.idle"]      = ("未予約", "Idle"),
            ["t3.666.force_btn"] = ("次回スピンで強制666", "Force 666 Next Spin"),
            ["t3.666.cancel_btn"]= ("強制666をキャンセル", "Cancel Forced 666"),
            ["t3.666.force_tip"] = ("次の1スピンのみ確実に666を発生させます（無効化ONや序盤制限より優先）。", "Guarantees a 666 trigger on the very next spin (overrides Disable 666 & early debt limit)."),

            // ─── 重度チート-4 通貨 ───
            ["t3.cur.card"]      = ("通貨操作（コイン・クローバーチケット加算）", "Currency Editor (Coins & Clover Tickets)"),
            ["t3.cur.now"]       = ("現在：コイン {0}  /  チケット {1} 枚", "Now: Coins {0}  /  Tickets {1}"),
            ["t3.cur.coin_lbl"]  = ("コイン指定額：", "Coins Amount:"),
            ["t3.cur.coin_add"]  = ("コイン加算", "Add Coins"),
            ["t3.cur.coin_tip"]  = ("指定した整数（BigInteger・マイナスも可）を所持コインに加算します。", "Adds the specified integer amount (supports huge BigInteger & negative values) to Coins."),
            ["t3.cur.ticket_lbl"]= ("チケット指定：", "Tickets Amt:"),
            ["t3.cur.ticket_add"]= ("チケット加算", "Add Tickets"),
            ["t3.cur.ticket_tip"]= ("指定した整数をクローバーチケットに加算します。", "Adds the specified integer amount to Clover Tickets."),

            // ─── 重度チート-5 進行・無敵 ───
            ["t3.prog.card"]     = ("赤ボタン・スピン・ラウンド・借金即時完済", "Red Button, Spins, Rounds & Instant Debt Clear"),
            ["t3.prog.nocd"]     = (" 赤ボタンクールダウン撤廃 — 消費なし・何度でも発動可", " No Red Button Cooldown — Infinite button uses"),
            ["t3.prog.nocd_tip"] = ("赤ボタン押下時のチャージ消費をなくし、毎ターン何度でも発動可能にします。", "Removes charge consumption on Red Button presses so button charms can be triggered endlessly."),
            ["t3.prog.recharge"] = ("今すぐ全回復", "Recharge Now"),
            ["t3.prog.spins"]    = ("残りスピン：{0}", "Spins Left: {0}"),
            ["t3.prog.rounds"]   = ("残りラウンド：{0}", "Rounds Left: {0}"),
            ["t3.prog.clear_debt"]=("現在の借金ノルマを即時完済する（残債：{0}）", "Instant Clear Current Debt (Missing: {0})"),
            ["t3.prog.clear_debt_idle"]=("現在の借金ノルマを即時完済する（ラン開始後）", "Instant Clear Current Debt (Start a run)"),
            ["t3.prog.clear_debt_tip"]=("所持コインを消費せず残債を一発で完済状態にし、死亡カウントダウンも解除します。", "Instantly pays off the remaining debt quota without spending wallet coins."),
            ["t3.god.card"]      = ("ゲームオーバー無効化（検証用サバイバルモード）", "Disable Game Over (Sandbox Survival Mode)"),
            ["t3.god.enable"]    = (" ゲームオーバー無効化 — 借金未達・残り0Rでも続行可", " Disable Game Over — Never die on unmet debt"),
            ["t3.god.enable_tip"]= ("借金未達や残りラウンド0になっても死亡しません。残り0Rでスロット起動時は自動で+1R延長します（手動リスタートは通常動作）。", "Prevents death countdown and trapdoor fall. Auto-grants +1 round when pulling the slot at 0 rounds left (manual Restart still works)."),

            // ─── 重度チート-6 ビルド保存・移動お遊び ───
            ["t3.build.save_card"]= ("現在のチャーム構成をビルド保存", "Save Current Charm Build"),
            ["t3.build.equipped"]= ("装備中の通常チャーム：{0} 個（モディファイアも保存）", "Equipped Normal Charms: {0} (includes modifiers)"),
            ["t3.build.name"]    = ("ビルド名：", "Preset Name:"),
            ["t3.build.save_btn"]= ("現在ビルドを保存", "Save Current Build"),
            ["t3.build.save_tip"]= ("現在装備中の通常チャームとモディファイアを Mod 専用 JSON に保存します。", "Saves all currently equipped normal charms and their modifiers to a JSON file."),
            ["t3.build.list_card"]=("保存済みビルド一覧（{0} 件）", "Saved Build Presets ({0})"),
            ["t3.build.empty"]   = ("保存済みビルドはまだありません。", "No saved builds yet. Save your current loadout above."),
            ["t3.build.load_btn"]= ("再現", "Load"),
            ["t3.build.load_tip"]= ("現在の通常チャームを入れ替えて、保存時のビルドとモディファイアを再現します。", "Replaces currently equipped normal charms with this saved build and restores modifiers."),
            ["p3.move.card"]     = ("移動速度・ゲーム全体倍速・ドア後短縮", "Movement Speed, Global Speed & Post-Door"),
            ["p3.move.speed"]    = ("移動速度倍率", "Move Speed"),
            ["p3.move.speed_tip"]= ("部屋内およびドアを出た後の歩行速度を 1.0x〜5.0x に変更します。", "Multiplies player walking speed (1.0x–5.0x) both inside the room and after exiting the door."),
            ["p3.global.label"]  = ("全体安全倍速：", "Global Speed:"),
            ["p3.global.tip"]    = ("Time.timeScale を使わず内部 Tick のみ安全クランプ付きで 1x/2x/4x 加速します（暗転・カメラ発散ゼロ）。", "Safely speeds up the entire game (1x / 2x / 4x) via clamped Panik.Tick without breaking rendering or camera."),
            ["p3.global.hotkey"] = ("全体倍速キー：[{0}]（1x → 2x → 4x）", "Global Speed Hotkey: [{0}] (1x -> 2x -> 4x)"),
            ["p3.global_speed_toast"]=("ゲーム全体倍速：{0}x", "Global Game Speed: {0}x"),
            ["p3.door.shorten"]  = (" ドア後の移動・演出を短縮 — 待機カット＆廊下2.5倍速", " Shorten Post-Door Sequence — Fast timers & 2.5x hall speed"),
            ["p3.door.shorten_tip"]=("ドア開放後のエンディング待機時間を早送りし、廊下歩行速度を最低 2.5x に引き上げます。", "Fast-forwards post-door cutscene wait timers and boosts ending hallway walk speed to at least 2.5x."),
            ["p3.warp.btn"]      = ("ドア後の次の操作地点へワープ", "Warp to Post-Door Control Point"),
            ["p3.warp.tip"]      = ("ドアを出た後のフリー移動中、廊下奥の制御盤またはスロット前へ即座にワープします。", "Teleports you directly in front of the ending control panel or slot machine during post-door roaming."),
            ["p3.warp.done"]     = ("ドア後の操作地点前へワープしました！", "Warped to the post-door control point!"),
            ["p3.warp.not_ending"]=("ドアを出た後のエンディング移動中のみ使用できます", "Only available while roaming after exiting the door."),
            ["p3.warp.not_found"]=("ワープ先の操作地点が見つかりませんでした", "Could not locate the post-door target."),
            ["p3.fun.card"]      = ("お遊びスイッチ（ジャンプ・低重力・視野角）", "Fun Modifiers (Jump, Low Gravity & FOV)"),
            ["p3.fun.jump"]      = (" ジャンプ有効化 — Spaceキーでジャンプ可能にする", " Enable Jump — Press Space to jump"),
            ["p3.fun.jump_tip"]  = ("本来ジャンプできない部屋内・廊下でも Space キーでジャンプできるようになります（天井・床抜け防止付き）。", "Lets you jump with Space in the room and hallway (includes safe ceiling/floor clamp)."),
            ["p3.fun.jump_pow"]  = ("ジャンプ力倍率", "Jump Power"),
            ["p3.fun.lowgrav"]   = (" 低重力モード — ふわふわ滞空＆空中ジャンプ可", " Low Gravity — Floaty descent & air jumps"),
            ["p3.fun.lowgrav_tip"]=("落下速度を大幅に抑えた低重力モードにします。ジャンプと組み合わせると空中浮遊できます。", "Slows downward velocity for floaty moon-like gravity and allows mid-air jumps."),
            ["p3.fun.fov_note"]  = ("※ FOV（視野角）設定は「快適化 → 表示・カメラ・HUD」と連動します。", "* FOV setting is synced with QoL -> Camera & HUD."),

            // ─── 通貨上限開放 & 桁溢れ防止ガード ───
            ["p3.cap.card"]      = ("通貨上限開放＆クラッシュ防止ガード", "Currency Cap Unlock & Crash-Prevention Guard"),
            ["p3.cap.types"]     = ("内部型：コイン=BigInteger (安全上限 1e300) / チケット=Int64 (安全上限 9e18)", "Types: Coins=BigInteger (Cap 1e300) / Tickets=Int64 (Cap 9e18)"),
            ["p3.cap.guard"]     = (" オーバーフロー＆NaN防止ガード（ON推奨）— 桁崩れUI短縮含む", " Overflow & NaN Crash Guard (Recommended ON) + Huge UI Format"),
            ["p3.cap.guard_tip"] = ("BigInteger の 1e300 超え・Int64 チケットの負数ラップアラウンド・float NaN/Infinity を自動防止し、100万枚以上のチケット表示も短縮表記します。", "Clamps Coins (<=1e300), prevents Int64 ticket wrap-around (<=9e18), auto-resets float NaN/Infinity, and formats huge tickets cleanly."),
            ["p3.cap.unlock"]    = (" 上限値開放モード — 利子率100%上限を10,000%まで安全開放", " Unlock Cap Mode — Raise Interest cap from 100% to 10,000%"),
            ["p3.cap.unlock_tip"]= ("バニラで100%上限の利子率を安全圏の最大10,000%まで開放し、下の超高額テストボタンを有効にします。", "Unlocks the vanilla 100% interest rate cap up to a safe 10,000% and enables safe max-cap test buttons."),
            ["p3.cap.btn_c100"]  = ("コイン 1e+100", "Coins 1e+100"),
            ["p3.cap.btn_c300"]  = ("コイン最大(1e300)", "Max Coins(1e300)"),
            ["p3.cap.btn_t14"]   = ("チケット 100兆", "Tickets 100T"),
            ["p3.cap.btn_tmax"]  = ("チケット最大(9e18)", "Max Tkt(9e18)"),
            ["p3.cap.btn_repair"]= ("異常値チェック＆安全修復", "Sanity Check & Repair"),
            ["p3.cap.set_coins_ok"]=("所持コインを安全上限値 {0} に設定しました", "Set Coins to safe value: {0}"),
            ["p3.cap.set_tickets_ok"]=("チケットを安全上限値 {0} に設定しました", "Set Tickets to safe value: {0}"),
            ["p3.cap.repair_fixed"]=("異常値を {0} 件検知し安全値へ修復しました", "Repaired {0} abnormal currency value(s)."),
            ["p3.cap.repair_clean"]=("すべての通貨・数値は正常な安全圏内です", "All currency values are clean and within safe bounds."),
            ["p3.cap.reset_toast"]=("異常値({0})を検知し安全値へ自動リセットしました", "Abnormal value ({0}) detected and safely reset."),

            // ─── MOD競合回避ステータス ───
            ["compat.card"]      = ("他MOD競合回避・個別パッチ稼働状況", "Mod Compatibility & Conditional Patch Status"),
            ["compat.autodetect"]= (" 他MOD自動検知（要再起動）— 重複機能のパッチ適用を自動スキップ", " Auto-Detect Conflicting Mods (Restart) — Skip overlapping patches"),
            ["compat.autodetect_tip"]=("起動時に他MOD（QoL・オーバーフロー・FOV・自動選択系等）を検知した場合、競合するパッチを自動で未適用にします。", "Scans Chainloader.PluginInfos at startup and skips overlapping patches when other QoL/Overflow/FOV/Auto-Pick mods are installed."),
            ["compat.summary"]   = ("稼働パッチモジュール：{0} 件 / 他プラグイン検知：{1} 件 / 自動スキップ：{2} 件", "Active Patch Modules: {0} / Other Plugins: {1} / Auto-Skipped: {2}"),
            ["compat.none_skipped"]=("競合により自動無効化された機能はありません。", "No modules were auto-disabled by mod conflicts."),
            ["compat.skipped_item"]=("⚠ 自動無効化: {0}（検知MOD: {1}）", "! Auto-Disabled: {0} (Detected: {1})"),
            ["compat.restart_note"]=("※ OFFからONへ切り替えた一部機能は、次回ゲーム起動時からHarmonyパッチが適用されます。", "* Modules that were OFF at startup require a game restart to apply their Harmony patches."),

            // ─── シンボル名 ───
            ["sym.lemon"]        = ("レモン", "Lemon"),
            ["sym.cherry"]       = ("チェリー", "Cherry"),
            ["sym.clover"]       = ("クローバー", "Clover"),
            ["sym.bell"]         = ("ベル", "Bell"),
            ["sym.diamond"]      = ("ダイヤ", "Diamond"),
            ["sym.coins"]        = ("コイン", "Coins"),
            ["sym.seven"]        = ("セブン (7)", "Seven (7)"),

            // ─── HUD 表示 ───
            ["hud.speed"]        = ("⚡ 倍速 {0}x", "Fast {0}x"),
            ["hud.chance999"]    = ("999 出現率：{0}%", "999 Chance: {0}%"),
            ["hud.chance666"]    = ("666 出現率：{0}%", "666 Chance: {0}%"),
            ["hud.spins"]        = ("スピン：累計 {0} / 今R {1} (残 {2})", "Spins: Run {0} / Rnd {1} (Left {2})"),
            ["hud.symbols"]      = ("シンボル出現率", "Symbol Rates"),
            ["hud.bat_warn"]     = ("バッテリー（⚠ 要充電 {0}件）", "Battery (! Low: {0})"),
            ["hud.bat_ok"]       = ("バッテリー（赤ボタン）", "Battery (Red Button)"),
            ["hud.none"]         = ("装備なし", "None"),
            ["hud.empty"]        = (" ⚠空", " !Empty"),
            ["hud.charging"]     = (" 充電中", " Charging"),
            ["qb.menu_open"]     = ("メニュー▼", "Menu ▼"),
            ["qb.menu_closed"]   = ("メニュー[{0}]", "Menu [{0}]"),
            ["qb.speed_on"]      = ("倍速:{0}x", "Spd:{0}x"),
            ["qb.speed_off"]     = ("倍速:OFF", "Spd:OFF"),
            ["qb.repay_2"]       = ("完済[2段]", "Clear[2]"),
            ["qb.repay_1"]       = ("返済[1段]", "Pay[1]"),
            ["qb.auto_on"]       = ("自動:ON", "Auto:ON"),
            ["qb.auto_off"]      = ("自動:OFF", "Auto:OFF"),

            // ─── Virtual Cards / Challenge UI ───
            ["sub.1.3"]          = ("仮想カード", "Challenge"),

            ["vc.header.card"]   = ("Challenge / 仮想メモリーカード（セーブデータ完全非干渉）", "Challenge / Virtual Memory Cards (Save-Safe)"),
            ["vc.safe_note"]     = ("※ MOD専用メモリ＆Configのみで管理します。ゲーム本体のセーブやカード一覧には一切書き込まず、MODを外せば100%バニラへ戻ります。", "* Stored only in MOD memory/Config. Zero writes to game save data or card lists — removing the MOD restores vanilla 100%."),
            ["vc.active_now"]    = ("現在発動中：{0}", "Active Now: {0}"),
            ["vc.none"]          = ("なし（バニラ）", "Off (Vanilla)"),
            ["vc.off_all"]       = ("すべてOFF（バニラへ戻す）", "Turn All Off (Vanilla)"),
            ["vc.off_all_tip"]   = ("有効な仮想メモリーカードをすべて解除し、バニラルールへ即座に戻します。", "Disables all active Virtual Memory Cards and returns immediately to vanilla rules."),
            ["vc.badge_toggle"]  = (" 画面端に発動中カード名バッジを表示 — プレイ中も一目で確認", " Show Active Card Corner Badge — Visible while playing"),
            ["vc.badge_toggle_tip"]=("仮想メモリーカードが1枚以上ONのとき、ゲーム画面の隅に小さくカード名を表示します。", "Displays a small corner badge with the active Virtual Memory Card name(s) during gameplay."),
            ["vc.badge_prefix"]  = ("挑戦カード：{0}", "Challenge: {0}"),
            ["vc.patch_off_warn"]= ("⚠ 起動時に EnableVirtualCardsPatch が OFF だったため未適用です。設定保存後にゲームを再起動してください。", "! EnableVirtualCardsPatch was OFF at startup. Restart the game to activate Virtual Card hooks."),

            ["vc.list.card"]     = ("仮想メモリーカード一覧（単体切替 / 複数同時ON対応）", "Virtual Memory Card Presets (1-Click Solo or Multi-Stack)"),
            ["vc.solo_btn"]      = ("これだけON", "Solo"),
            ["vc.solo_tip"]      = ("他の仮想カードをすべてOFFにし、このカードだけをワンクリックで有効化します。", "Turns off other Virtual Cards and activates only this card in one click."),
            ["vc.status_on"]     = ("仮想カード有効化：{0}", "Virtual Card ON: {0}"),
            ["vc.status_off"]    = ("仮想カード解除：{0}", "Virtual Card OFF: {0}"),
            ["vc.status_all_off"]= ("仮想メモリーカードをすべてOFFにしました（バニラ）", "All Virtual Memory Cards disabled (Vanilla)."),

            // 各カード名 & 効果説明
            ["vc.devil.name"]    = ("デビルズ・ルーレット (Devil's Roulette)", "Devil's Roulette"),
            ["vc.devil.short"]   = ("デビルズ・ルーレット", "Devil's Roulette"),
            ["vc.devil.rule"]    = ("666率 2.5倍＆666時コイン25%追加没収 ／ 見返り：基本配当 1.5倍＋利子率 1.5倍", "2.5x 666 chance & +25% coin 666 penalty / Reward: 1.5x base payout & 1.5x interest"),
            ["vc.devil.tip"]     = ("666出現率を2.5倍（上限95%）にし、666発動時に所持コインの25%を追加没収します。見返りとしてパターン基本配当と利子率が1.5倍になります。", "Multiplies 666 chance by 2.5x (cap 95%) and deducts an extra 25% of current coins on 666. In return, base pattern payout and interest rate are multiplied by 1.5x."),
            ["vc.devil.penalty_toast"]=("デビルズ・ルーレット：666追加ペナルティ -{0} コイン！", "Devil's Roulette: Extra 666 penalty -{0} coins!"),

            ["vc.hyper.name"]    = ("ハイパーインフレ地獄 (Hyperinflation)", "Hyperinflation"),
            ["vc.hyper.short"]   = ("ハイパーインフレ地獄", "Hyperinflation"),
            ["vc.hyper.rule"]    = ("ノルマ＆ショップ価格が2倍速インフレ ／ 見返り：毎R初回リロール無料＆チケット増量", "2x faster debt & shop inflation / Reward: Free 1st reroll/round & bonus tickets"),
            ["vc.hyper.tip"]     = ("期限ごとの借金ノルマとショップ価格（チャーム・リロール）が通常より2倍速で高騰します。見返りとして毎ラウンド初回ショップリロールが無料になり、ベット/残Rチケット報酬も増加します。", "Accelerates debt and shop prices (charms & rerolls) at 2x speed per deadline. Rewards 1 free shop reroll every round and bonus clover tickets."),
            ["vc.hyper.reroll_ready"]=("  └ 今ラウンド初回リロール無料：利用可能", "  - Free 1st reroll this round: READY"),
            ["vc.hyper.reroll_used"]=("  └ 今ラウンド初回リロール無料：使用済み（次Rで回復）", "  - Free 1st reroll this round: USED (resets next round)"),

            ["vc.min.name"]      = ("ミニマリストの試練 (Minimalist)", "Minimalist"),
            ["vc.min.short"]     = ("ミニマリストの試練", "Minimalist"),
            ["vc.min.rule"]      = ("チャーム最大装備枠を「3個」に強制制限（ショップでの入れ替えは自由）", "Caps max equipped charms at 3 (free to swap in shop)"),
            ["vc.min.tip"]       = ("チャームの装備枠上限を最大3個に制限します（既存チャームの売却・ショップ入れ替えは通常通り自由、セーブデータは書き換えません）。", "Strictly limits max equippable charm slots to 3 via Priority.Last hook. Selling and swapping charms remain free; save data is untouched."),

            ["vc.oneshot.name"]  = ("ワンショット・ギャンブル (One-Shot Gamble)", "One-Shot Gamble"),
            ["vc.oneshot.short"] = ("ワンショット・ギャンブル", "One-Shot Gamble"),
            ["vc.oneshot.rule"]  = ("1Rのスピン回数を半分以下（切上げ・最低1回）に削減 ／ 見返り：配当倍率 2倍", "Halves spins per round (ceil, min 1) / Reward: 2x payout per spin"),
            ["vc.oneshot.tip"]   = ("ベット時のスピン回数を半分（端数切り上げ・最低1回）へ削減し、1回ごとの重みを極限化します。見返りとして1スピンあたりの配当が2倍になります。", "Cuts round spins in half (rounded up, minimum 1) at bet time. In return, pattern payout per spin is doubled (2x)."),
            ["vc.oneshot.toast"] = ("ワンショット・ギャンブル：スピン {0} → {1}（配当2倍！）", "One-Shot Gamble: Spins {0} -> {1} (2x Payout!)"),

            ["vc.chaos.name"]    = ("カオス・コール (Chaos Call)", "Chaos Call"),
            ["vc.chaos.short"]   = ("カオス・コール", "Chaos Call"),
            ["vc.chaos.rule"]    = ("電話の選択肢を自動ランダム決定 ＋ 毎ラウンド終了時にショップ強制シャッフル", "Auto-random phone choice + forced shop shuffle every round"),
            ["vc.chaos.tip"]     = ("電話に出ると選択肢を自動でランダム決定します。またバニラにはショップロック機能がないため、毎ラウンド終了時に強制リフレッシュ＋MOD予約無効化で擬似ロックを完全封じます。", "Automatically picks a random phone option when answering. Since vanilla has no shop-lock feature, forces a full shop restock after every round and ignores MOD shop reservations."),
            ["vc.chaos.phone_toast"]=("カオス・コール：ランダム決定 → {0}", "Chaos Call: Randomly picked -> {0}"),
            ["vc.chaos.shop_toast"]=("カオス・コール：ショップを強制シャッフル！", "Chaos Call: Shop lineup forcibly shuffled!"),

            // ─── ヘッダー / ナビゲーション / Home ───
            ["win.mode_compact"] = ("コンパクト表示", "Compact Mode"),
            ["win.mode_full"]    = ("全画面表示", "Full-Screen"),
            ["win.mode_tip"]     = ("全画面オーバーレイ（背景暗転・88%ワイド）とコンパクト小窓をワンクリックで切り替えます。", "Switch between Wide Full-Screen Overlay (88% with dimmed backdrop) and Compact movable window."),
            ["win.edition_badge"]= ("構成：{0}", "Edition: {0}"),
            ["nav.title"]        = ("カテゴリ", "CATEGORIES"),
            ["nav.home"]         = ("Home / ホーム", "Home"),
            ["nav.home_desc"]    = ("安全モード・言語切替・UI設定・他MOD競合回避ステータス", "Safe Mode, Language, UI Settings & Mod Compatibility Status"),
            ["nav.qol"]          = ("QoL / 快適化", "QoL"),
            ["nav.qol_desc"]     = ("スロット倍速・軽量化・借金一括返済・自動セーブ保護・HUD", "Slot Speed, Lightweight FX, Bulk Debt Repay, Save Backup & HUD"),
            ["nav.phone_charm"]  = ("Phone & Charm", "Phone & Charm"),
            ["nav.phone_charm_desc"]=("電話UI改善（検索・全文表示・予約）＆チャーム優先ホワイトリスト自動選択", "Improved Phone Picker (Search/Preview) & Priority Whitelist Auto-Charm"),
            ["nav.hardcore"]     = ("Hardcore / 挑戦", "Hardcore"),
            ["nav.hardcore_desc"]= ("セーブ非干渉の仮想メモリーカード5種＆テーマカラー雰囲気演出", "5 Save-Safe Virtual Memory Cards & Themed Atmosphere FX"),
            ["nav.sandbox"]      = ("Sandbox / 検証", "Sandbox"),
            ["nav.sandbox_desc"] = ("通貨上限開放・移動速度・お遊び・チャーム/シンボル/666/ビルド再現", "Currency Caps, Move/Global Speed, Fun Jump, Charms, Symbols & Presets"),
            ["home.overview.card"]= ("MOD概要・安全状態", "Overview & Safety Status"),
            ["home.overview.pkg"]= ("パッケージ：{0} v{1}（GUID: {2}）", "Package: {0} v{1} (GUID: {2})"),
            ["home.overview.safe"]=("オンラインランキング送信は常時強制ブロック中です（BAN対策・設定で無効化不可）。", "Online leaderboard uploads are permanently blocked in all builds (Safe Mode)."),
            ["home.overview.mode"]=("現在の表示モード：{0}（右上ボタンでいつでも切替可）", "Current Layout: {0} (Toggle anytime from top-right button)"),
            ["home.presets.card"]= ("クイックプリセット切替", "Quick Presets"),

            // ─── 大カテゴリ別サブタブ ───
            ["sub.qol.0"]        = ("スロット・軽量化", "Slot & Perf"),
            ["sub.qol.1"]        = ("返済・自動・保護", "Repay & Save"),
            ["sub.qol.2"]        = ("表示・カメラ・HUD", "Camera & HUD"),
            ["sub.qol.3"]        = ("ラン出力", "Export"),
            ["sub.sbx.0"]        = ("上限開放・移動・お遊び", "Caps & Fun"),
            ["sub.sbx.1"]        = ("チャーム入手・予約", "Charms"),
            ["sub.sbx.2"]        = ("シンボル・666制御", "Symbols & 666"),
            ["sub.sbx.3"]        = ("通貨・無敵・赤ボタン", "Currency & God"),
            ["sub.sbx.4"]        = ("枠・店・運気・2枚持ち", "Slots & Cards"),
            ["sub.sbx.5"]        = ("ビルド保存・再現", "Build Presets"),

            // ─── スロット倍速 トースト/表示 ───
            ["t1.slot.speed_off_toast"]=("スロット演出倍速：OFF（通常 1.0x）", "Slot Speed-Up: OFF (1.0x)"),
            ["t1.slot.speed_on_toast"]=("スロット演出倍速：ON（{0}x{1}）", "Slot Speed-Up: ON ({0}x{1})"),
            ["t1.slot.sfx_note"]=(" / SE音量低下中", " / SFX Lowered"),

            // ─── Atmosphere / Visual-Audio Immersion FX (vc.atmo.*) ───
            ["vc.atmo.card"]     = ("雰囲気演出（画面酔い対策・テーマ演出）", "Atmosphere FX (Comfort & Visual/Audio Immersion)"),
            ["vc.atmo.enable"]   = (" 雰囲気演出を有効化 — 画面端ビネット・発動警告テロップ・BGMピッチ変更", " Enable Atmosphere FX — Screen-edge vignette, warning telop & eerie BGM pitch"),
            ["vc.atmo.enable_tip"]=("仮想メモリーカード発動中、カード固有テーマカラーの画面端ビネット、発動時警告テロップ、不気味なBGMピッチ低下を適用します。画面酔いが気になる場合はOFFにしてください。", "Applies themed screen-edge vignette, activation warning telop, and lowered BGM pitch while a Virtual Card is active. Turn OFF if sensitive to screen effects."),
            ["vc.atmo.intensity"]= ("エフェクトの強さ", "FX Intensity"),
            ["vc.atmo.intensity_tip"]=("ビネットの濃さ・テロップの存在感・BGMピッチ低下幅を調整します（既定 25%・画面酔い配慮）。", "Adjusts vignette opacity, telop presence, and BGM pitch drop (default 25% for visual comfort)."),
            ["vc.atmo.bgm"]      = (" BGMのピッチを少し下げて不気味にする", " Slightly lower BGM pitch for eerie atmosphere"),
            ["vc.atmo.bgm_tip"]  = ("Panik.Music の再生ピッチのみを非破壊で少し下げます。OFFやカード解除時に即座に原曲ピッチへ戻ります。", "Non-destructively lowers BGM playback pitch while active; immediately restores 1.0x pitch when turned off."),
            ["vc.atmo.preview"]  = ("警告テロップをプレビュー", "Preview Warning Telop"),
            ["vc.atmo.preview_tip"]=("現在発動中の仮想カードの警告テロップ演出を今すぐ再生して確認します。", "Plays the activation warning telop for the currently active Virtual Card."),
            ["vc.atmo.pitch_now"]= ("現在のBGMピッチ倍率：{0}x", "Current BGM Pitch Multiplier: {0}x"),
            ["vc.telop.headline"]= ("⚠ 警告：{0} 発動 ⚠", "⚠ WARNING: {0} ENGAGED ⚠"),
            ["vc.theme.crimson"] = ("深紅", "Crimson"),
            ["vc.theme.yellow"]  = ("警告黄", "Warning Yellow"),
            ["vc.theme.mono"]    = ("モノクロ", "Monochrome"),
            ["vc.theme.purple"]  = ("暗紫", "Dark Purple"),
            ["vc.theme.green"]   = ("毒緑", "Venom Green"),
        };
    }
}
