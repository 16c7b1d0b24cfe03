/*
 * Draws an IMGUI overlay over the game each frame: a tinted vignette, a badge naming the active
 * memory cards, a timed headline banner and a toast message. OnGUI reads visibility from
 * VirtualMemoryCardHelper, ModConfig and the shared toast state, and returns early when nothing is
 * shown. Otherwise it builds styles and textures through EnsureHudStyles, then sets GUI depth, a
 * scale matrix and optionally the Japanese font. It calls the draw methods and restores those
 * three GUI settings afterwards. The vignette is drawn before scaling so it covers the screen in
 * raw pixels, while the badge, banner and toast use scaled coordinates.
 */
using UnityEngine;
using CloverPitAllInOne.Config;
using CloverPitAllInOne.UI;

namespace CloverPitAllInOne.Features
{
    /// <summary>
    /// MonoBehaviour whose Update and OnGUI are driven by Unity; the textures it creates belong to
    /// this instance and are released in OnDestroy.
    /// </summary>
    public class Tab1RuntimeController : MonoBehaviour
    {
        private Rect _lastQuickBarRect;
        /// <summary>
        /// Every texture here is created with HideAndDontSave, so Unity will not unload it with the
        /// scene and it must be destroyed by hand in OnDestroy.
        /// </summary>
        private Texture2D _hudBgTex, _hudSepTex;
        private Texture2D _qbBtnNormalTex, _qbBtnHoverTex, _qbBtnActiveTex;
        private Texture2D _vignetteTex, _whitePixelTex, _telopBgTex;
        private GUIStyle _telopHeadlineStyle, _telopSubtitleStyle;
        private GUIStyle _hudBoxStyle, _hudTitleStyle, _hudTextStyle,
                         _hudAccentStyle, _hudGoodStyle, _hudWarnStyle, _hudDangerStyle, _hudMutedStyle;
        private GUIStyle _toastStyle, _qbButtonStyle, _qbButtonActiveStyle;
        /// <summary>
        /// Holds the base font size the styles were last built for; -1 never equals a computed
        /// size, which is at least 11.
        /// </summary>
        private int _hudStyledFontSize = -1;
        private bool _hudStyledIsJapanese;
        /// <summary>
        /// Static, so the toast is shared by every instance and can be set without a reference to
        /// the component.
        /// </summary>
        private static string _toastMessage = "";
        /// <summary>
        /// Measured in unscaled seconds, so a paused game or changed time scale does not stretch
        /// the toast; -1 means no toast.
        /// </summary>
        private static float _toastExpireTime = -1f;

        public static bool IsSpeedUpActive => false;
        public static bool IsMouseOverQuickBar { get; private set; }

        /// <summary>
        /// A null or empty message is ignored and leaves any current toast in place. Otherwise the
        /// message and timer are replaced: a call at unscaled time 10 with the default lasts until
        /// 12.6. A zero or negative duration makes the toast expire at once, because OnGUI needs
        /// the current time to be strictly below the expiry.
        /// </summary>
        public static void ShowToast(string message, float durationSeconds = 2.6f)
        {
            if (string.IsNullOrEmpty(message))
                return;
            _toastMessage = message;
            _toastExpireTime = Time.unscaledTime + durationSeconds;
        }

        private void Update()
        {
            HandleHotkeys();
        }

        private void OnDestroy()
        {
            // The flag is static and outlives this instance, so it is cleared here.
            IsMouseOverQuickBar = false;
            if (_hudBgTex != null) Destroy(_hudBgTex);
            if (_hudSepTex != null) Destroy(_hudSepTex);
            if (_qbBtnNormalTex != null) Destroy(_qbBtnNormalTex);
            if (_qbBtnHoverTex != null) Destroy(_qbBtnHoverTex);
            if (_qbBtnActiveTex != null) Destroy(_qbBtnActiveTex);
            if (_vignetteTex != null) Destroy(_vignetteTex);
            if (_whitePixelTex != null) Destroy(_whitePixelTex);
            if (_telopBgTex != null) Destroy(_telopBgTex);
        }

        private void HandleHotkeys()
        {
            if (ModMenuUI.IsRebindingAnyKey || ModMenuUI.IsOpen)
                return;
        }

        /// <summary>
        /// Unity may call this several times per frame, once per GUI event, so every pass repeats
        /// the visibility checks and the save/restore of GUI state.
        /// </summary>
        private void OnGUI()
        {
            bool showSpeedUpOverlay = false;
            bool showSpeedTitleBadge = false;
            bool showSaveLoadQuickBar = false;
            // A null config entry counts as turned off, so the badge stays hidden.
            bool showVirtualCardBadge = ModConfig.ShowVirtualCardBadge != null && ModConfig.ShowVirtualCardBadge.Value && VirtualMemoryCardHelper.AnyCardActive;
            bool showVirtualCardAtmosphere = VirtualMemoryCardHelper.IsAtmosphereActive;
            bool showVirtualCardTelop = VirtualMemoryCardHelper.HasActiveTelop;
            // The strict comparison hides the toast at the exact expiry time.
            bool hasToast = !string.IsNullOrEmpty(_toastMessage) && Time.unscaledTime < _toastExpireTime;

            // With nothing to draw, the method returns before any GUI state is changed, so nothing
            // needs restoring.
            if (!showSpeedUpOverlay && !showSpeedTitleBadge && !showSaveLoadQuickBar && !showVirtualCardBadge
                && !showVirtualCardAtmosphere && !showVirtualCardTelop && !hasToast)
            {
                _lastQuickBarRect = Rect.zero;
                return;
            }

            EnsureHudStyles();
            int previousDepth = GUI.depth;
            // Lower GUI.depth values are painted above OnGUI output from scripts with higher
            // depth, which keeps this overlay on top.
            GUI.depth = -900;

            // Drawn before the scale matrix is set, so it fills Screen.width by Screen.height in
            // real pixels at any UI scale.
            if (showVirtualCardAtmosphere)
                DrawVirtualCardVignette();

            float uiScale = GetUiScale();
            Matrix4x4 previousMatrix = GUI.matrix;
            // Scales only x and y; everything drawn after this is laid out in virtual units that
            // the matrix multiplies by uiScale.
            GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity,
                new Vector3(uiScale, uiScale, 1f));

            Font previousSkinFont = GUI.skin.font;
            // The skin font is swapped only when Japanese is active and a font has loaded; the
            // saved font is put back at the end.
            if (Localization.IsJapanese && JapaneseFontHelper.LoadedFont != null)
                GUI.skin.font = JapaneseFontHelper.LoadedFont;

            // Virtual size of the screen: a 1920-pixel width at scale 1.5 gives 1280 units, which
            // the matrix maps back to 1920 pixels.
            float scaledW = Screen.width / uiScale;
            float scaledH = Screen.height / uiScale;

            _lastQuickBarRect = Rect.zero;

            if (showVirtualCardBadge)
                DrawVirtualCardBadge(scaledW, scaledH, showSpeedTitleBadge, showSaveLoadQuickBar);

            if (showVirtualCardTelop)
                DrawVirtualCardTelop(scaledW, scaledH);

            if (hasToast)
                DrawToastBanner(scaledW);

            // Restores every GUI setting changed above, so other OnGUI code sees the state it had
            // before.
            GUI.depth = previousDepth;
            GUI.skin.font = previousSkinFont;
            GUI.matrix = previousMatrix;
        }

        private void DrawVirtualCardVignette()
        {
            // Built once on first use and kept for later frames.
            if (_vignetteTex == null)
                _vignetteTex = CreateVignetteTexture(256);

            float intensity = VirtualMemoryCardHelper.AtmosphereIntensity;
            Color themeColor = VirtualMemoryCardHelper.GetActiveThemeColor();
            // Pulse swings between 0.94 and 1.06, with one cycle about every 4.65 seconds.
            float pulse = 1f + 0.06f * Mathf.Sin(Time.unscaledTime * 1.35f);
            // Alpha is capped at 0.78, so at full intensity the upper half of the pulse is
            // flattened: 1 × 0.78 × 1.06 clamps to 0.78. At intensity 0.5 it varies between about
            // 0.37 and 0.41.
            float combined = Mathf.Clamp(intensity * 0.78f * pulse, 0f, 0.78f);

            Color prevColor = GUI.color;
            // The texture is white with an alpha mask, so GUI.color sets the tint and multiplies
            // the mask by the combined alpha.
            GUI.color = new Color(themeColor.r, themeColor.g, themeColor.b, combined);
            GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), _vignetteTex, ScaleMode.StretchToFill);
            GUI.color = prevColor;
        }

        private void DrawVirtualCardTelop(float scaledW, float scaledH)
        {
            // Time since the banner started; a start time in the future or more than 3.2 seconds
            // ago draws nothing, even while HasActiveTelop is true.
            float elapsed = Time.unscaledTime - VirtualMemoryCardHelper.TelopStartTime;
            float duration = VirtualMemoryCardHelper.TelopDuration;
            if (elapsed < 0f || elapsed >= duration)
                return;

            // The fade rises from 0 to 1 over the first 0.25 s, holds, then falls over the last
            // 0.65 s. For example, 0.1 s gives 0.4 and 2.9 s gives 0.3 / 0.65 ≈ 0.46.
            float fade = 1f;
            if (elapsed < 0.25f)
                fade = elapsed / 0.25f;
            else if (elapsed > duration - 0.65f)
                fade = (duration - elapsed) / 0.65f;

            // Atmosphere intensity 0 still leaves 45 % of the alpha, and intensity 1 leaves all of
            // it; Mathf.Lerp clamps the factor to 0..1.
            float intensityAmp = Mathf.Lerp(0.45f, 1f, VirtualMemoryCardHelper.AtmosphereIntensity);
            float alpha = Mathf.Clamp01(fade * intensityAmp);

            // Width is capped at 640 units with at least 30 units of margin on each side: a
            // 600-unit screen gives a 540-unit panel at x = 30.
            float panelW = Mathf.Min(640f, scaledW - 60f);
            float panelH = 66f;
            float panelX = (scaledW - panelW) * 0.5f;
            float panelY = scaledH * 0.14f;

            Color themeAccent = VirtualMemoryCardHelper.ActiveTelopColor;
            Color prevColor = GUI.color;
            GUI.color = new Color(1f, 1f, 1f, alpha * 0.92f);
            if (_telopBgTex != null)
                GUI.DrawTexture(new Rect(panelX, panelY, panelW, panelH), _telopBgTex);

            // Frames the panel in the accent colour, with 3-unit bars at top and bottom and 5-unit
            // bars on the left and right.
            if (_whitePixelTex != null)
            {
                GUI.color = new Color(themeAccent.r, themeAccent.g, themeAccent.b, alpha);
                GUI.DrawTexture(new Rect(panelX, panelY, panelW, 3f), _whitePixelTex);
                GUI.DrawTexture(new Rect(panelX, panelY + panelH - 3f, panelW, 3f), _whitePixelTex);
                GUI.DrawTexture(new Rect(panelX, panelY, 5f, panelH), _whitePixelTex);
                GUI.DrawTexture(new Rect(panelX + panelW - 5f, panelY, 5f, panelH), _whitePixelTex);
            }

            // The headline uses the accent colour moved 45 % toward white, so it stays readable
            // against the dark panel.
            GUI.color = new Color(Mathf.Lerp(themeAccent.r, 1f, 0.45f),
                                  Mathf.Lerp(themeAccent.g, 1f, 0.45f),
                                  Mathf.Lerp(themeAccent.b, 1f, 0.45f),
                                  alpha);
            GUI.Label(new Rect(panelX + 14f, panelY + 7f, panelW - 28f, 28f),
                      VirtualMemoryCardHelper.ActiveTelopHeadline, _telopHeadlineStyle);

            GUI.color = new Color(0.92f, 0.94f, 0.98f, alpha * 0.95f);
            GUI.Label(new Rect(panelX + 14f, panelY + 36f, panelW - 28f, 24f),
                      VirtualMemoryCardHelper.ActiveTelopSubtitle, _telopSubtitleStyle);

            GUI.color = prevColor;
        }

        /// <summary>
        /// The badge text is measured with the same style used to draw it, so the box fits the
        /// label. Width is the text width plus 26, kept between 156 and the smaller of 480 and the
        /// screen width minus 24: text 200 units wide gives a 226-unit badge.
        /// </summary>
        private void DrawVirtualCardBadge(float scaledW, float scaledH, bool showHud, bool showQuickBar)
        {
            string badgeText = Localization.F("vc.badge_prefix", VirtualMemoryCardHelper.GetActiveCardsBadgeText());
            GUIContent badge = new GUIContent(badgeText);
            float badgeWidth = Mathf.Clamp(_hudWarnStyle.CalcSize(badge).x + 26f, 156f, Mathf.Min(480f, scaledW - 24f));
            float badgeHeight = 26f;
            float x = 12f;
            float y = 12f;

            GUI.Box(new Rect(x, y, badgeWidth, badgeHeight), "", _hudBoxStyle);

            Color tcol = VirtualMemoryCardHelper.GetActiveThemeColor();
            if (_whitePixelTex != null)
            {
                Color savedC = GUI.color;
                GUI.color = tcol;
                // A 4-unit stripe in the theme colour along the badge's left edge.
                GUI.DrawTexture(new Rect(x, y, 4f, badgeHeight), _whitePixelTex);
                GUI.color = savedC;
            }

            Color prevColor = GUI.color;
            // The label colour is the theme colour moved 45 % toward white, multiplied with the
            // warm text colour of _hudWarnStyle.
            GUI.color = Color.Lerp(tcol, Color.white, 0.45f);
            GUI.Label(new Rect(x + 10f, y + 4f, badgeWidth - 16f, badgeHeight - 6f), badgeText, _hudWarnStyle);
            GUI.color = prevColor;
        }

        /// <summary>
        /// Centred near the top, at most 560 units wide, with at least 20 units of margin on each
        /// side. It is drawn after the badge and banner, so it paints over them where they overlap.
        /// </summary>
        private void DrawToastBanner(float scaledW)
        {
            float w = Mathf.Min(560f, scaledW - 40f);
            float h = 34f;
            float x = (scaledW - w) * 0.5f;
            float y = 16f;

            GUI.Box(new Rect(x, y, w, h), _toastMessage, _toastStyle);
        }

        private static float GetUiScale()
        {
            // A missing config entry gives scale 1; otherwise the value is kept between 0.8 and
            // 1.5.
            if (ModConfig.UiScale == null) return 1f;
            return Mathf.Clamp(ModConfig.UiScale.Value, 0.8f, 1.5f);
        }

        /// <summary>
        /// Rebuilds styles only when the base size or language changes, or when the box style or
        /// background texture is missing. The base size is the configured font size minus 2, at
        /// least 11, so the default 14 gives 12. It reads GUI.skin, which Unity allows only during
        /// OnGUI, so it is called from there.
        /// </summary>
        private void EnsureHudStyles()
        {
            int baseFont = Mathf.Max(11, ((ModConfig.FontSize != null) ? ModConfig.FontSize.Value : 14) - 2);
            bool jp = Localization.IsJapanese;
            if (_hudBoxStyle != null && _hudStyledFontSize == baseFont
                && _hudStyledIsJapanese == jp
                && _hudBgTex != null)
                return;

            // The font helper gets the configured size itself, not the reduced base size.
            Font font = JapaneseFontHelper.EnsureFont(
                (ModConfig.FontSize != null) ? ModConfig.FontSize.Value : 14,
                jp, Plugin.Log);
            _hudStyledIsJapanese = jp;

            // The solid textures are created once, together, and survive later style rebuilds;
            // only the styles are replaced when the size or language changes.
            if (_hudBgTex == null)
            {
                _hudBgTex = CreateTex(new Color(0.06f, 0.08f, 0.12f, 0.82f));
                _hudSepTex = CreateTex(new Color(0.38f, 0.45f, 0.58f, 0.55f));
                _qbBtnNormalTex = CreateTex(new Color(0.18f, 0.22f, 0.30f, 0.92f));
                _qbBtnHoverTex = CreateTex(new Color(0.26f, 0.33f, 0.46f, 0.96f));
                _qbBtnActiveTex = CreateTex(new Color(0.16f, 0.46f, 0.84f, 0.96f));
                _whitePixelTex = CreateTex(Color.white);
                _telopBgTex = CreateTex(new Color(0.03f, 0.04f, 0.07f, 0.90f));
            }

            // Copying the default skin keeps its state settings; only font, size, padding and
            // background are replaced.
            _hudBoxStyle = new GUIStyle(GUI.skin.box)
            {
                font = font,
                fontSize = baseFont,
                padding = new RectOffset(8, 8, 6, 6)
            };
            _hudBoxStyle.normal.background = _hudBgTex;

            _hudTitleStyle = new GUIStyle(GUI.skin.label)
            {
                font = font,
                fontSize = baseFont + 1,
                fontStyle = FontStyle.Bold,
                margin = new RectOffset(0, 0, 0, 0),
                padding = new RectOffset(0, 0, 0, 0)
            };
            _hudTitleStyle.normal.textColor = new Color(0.58f, 0.82f, 1f);

            _hudTextStyle = new GUIStyle(GUI.skin.label)
            {
                font = font,
                fontSize = baseFont,
                margin = new RectOffset(0, 0, 1, 1),
                padding = new RectOffset(0, 0, 0, 0)
            };
            _hudTextStyle.normal.textColor = new Color(0.93f, 0.95f, 0.98f);

            // The coloured variants copy _hudTextStyle, so they share its font, size and margins
            // and differ in bold weight and colour.
            _hudAccentStyle = new GUIStyle(_hudTextStyle) { fontStyle = FontStyle.Bold };
            _hudAccentStyle.normal.textColor = new Color(0.45f, 0.85f, 1f);
            _hudGoodStyle = new GUIStyle(_hudTextStyle) { fontStyle = FontStyle.Bold };
            _hudGoodStyle.normal.textColor = new Color(0.45f, 0.94f, 0.58f);
            _hudWarnStyle = new GUIStyle(_hudTextStyle) { fontStyle = FontStyle.Bold };
            _hudWarnStyle.normal.textColor = new Color(1f, 0.74f, 0.32f);
            _hudDangerStyle = new GUIStyle(_hudTextStyle) { fontStyle = FontStyle.Bold };
            _hudDangerStyle.normal.textColor = new Color(1f, 0.38f, 0.40f);
            // One size smaller than the text, never below 10.
            _hudMutedStyle = new GUIStyle(_hudTextStyle) { fontSize = Mathf.Max(10, baseFont - 1) };
            _hudMutedStyle.normal.textColor = new Color(0.68f, 0.74f, 0.84f);

            _toastStyle = new GUIStyle(GUI.skin.box)
            {
                font = font,
                fontSize = baseFont + 1,
                fontStyle = FontStyle.Bold,
                alignment = TextAnchor.MiddleCenter
            };
            _toastStyle.normal.background = _hudBgTex;
            _toastStyle.normal.textColor = new Color(0.95f, 0.98f, 1f);

            _qbButtonStyle = new GUIStyle(GUI.skin.button)
            {
                font = font,
                fontSize = Mathf.Max(10, baseFont - 1),
                alignment = TextAnchor.MiddleCenter,
                padding = new RectOffset(4, 4, 2, 2),
                margin = new RectOffset(0, 0, 0, 0)
            };
            _qbButtonStyle.normal.background = _qbBtnNormalTex;
            _qbButtonStyle.normal.textColor = new Color(0.92f, 0.95f, 0.99f);
            _qbButtonStyle.hover.background = _qbBtnHoverTex;
            _qbButtonStyle.hover.textColor = Color.white;
            _qbButtonStyle.active.background = _qbBtnActiveTex;
            _qbButtonStyle.active.textColor = Color.white;

            // Copies the normal button style and swaps the normal and hover backgrounds for the
            // pressed texture, so the button looks pressed at all times.
            _qbButtonActiveStyle = new GUIStyle(_qbButtonStyle) { fontStyle = FontStyle.Bold };
            _qbButtonActiveStyle.normal.background = _qbBtnActiveTex;
            _qbButtonActiveStyle.normal.textColor = Color.white;
            _qbButtonActiveStyle.hover.background = _qbBtnActiveTex;
            _qbButtonActiveStyle.hover.textColor = Color.white;

            // Headline is 5 sizes above the base size, which is 17 with the default settings.
            _telopHeadlineStyle = new GUIStyle(GUI.skin.label)
            {
                font = font,
                fontSize = baseFont + 5,
                fontStyle = FontStyle.Bold,
                alignment = TextAnchor.MiddleCenter
            };
            _telopHeadlineStyle.normal.textColor = Color.white;

            _telopSubtitleStyle = new GUIStyle(GUI.skin.label)
            {
                font = font,
                fontSize = baseFont,
                alignment = TextAnchor.MiddleCenter
            };
            _telopSubtitleStyle.normal.textColor = new Color(0.90f, 0.93f, 0.98f);

            // Stored last, so the early-return check at the top only passes once a full rebuild
            // has finished.
            _hudStyledFontSize = baseFont;
        }

        /// <summary>
        /// Builds a white radial alpha mask: the pixel index is mapped to -1..1, and r is the
        /// distance from the centre. Alpha is 0 inside radius 0.54 and rises along a smoothstep
        /// curve to 1 at radius 1.38. The middle of an edge (r = 1) gets about 0.57, and the
        /// corners (r ≈ 1.41) are fully opaque. size must be at least 2, or the step divides by
        /// zero.
        /// </summary>
        private static Texture2D CreateVignetteTexture(int size)
        {
            Texture2D tex = new Texture2D(size, size, TextureFormat.RGBA32, false)
            {
                hideFlags = HideFlags.HideAndDontSave,
                wrapMode = TextureWrapMode.Clamp,
                filterMode = FilterMode.Bilinear
            };
            Color[] pixels = new Color[size * size];
            float step = 2f / (size - 1);
            for (int py = 0; py < size; py++)
            {
                float ny = py * step - 1f;
                for (int px = 0; px < size; px++)
                {
                    float nx = px * step - 1f;
                    float r = Mathf.Sqrt(nx * nx + ny * ny);
                    float blend = Mathf.InverseLerp(0.54f, 1.38f, r);
                    float smooth = blend * blend * (3f - 2f * blend);
                    pixels[py * size + px] = new Color(1f, 1f, 1f, Mathf.Clamp01(smooth));
                }
            }
            tex.SetPixels(pixels);
            tex.Apply();
            return tex;
        }

        /// <summary>
        /// A 1×1 solid-colour texture, which DrawTexture or a style background stretches to any
        /// rectangle.
        /// </summary>
        private static Texture2D CreateTex(Color color)
        {
            Texture2D t = new Texture2D(1, 1, TextureFormat.RGBA32, false)
            {
                hideFlags = HideFlags.HideAndDontSave
            };
            t.SetPixel(0, 0, color);
            t.Apply();
            return t;
        }
    }
}
