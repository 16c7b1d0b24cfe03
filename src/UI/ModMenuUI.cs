/*
 * Draws and runs a hotkey-toggled IMGUI settings window whose controls read and write ModConfig
 * entries directly as they are drawn. Update polls the menu key and calls SetMenuOpen. Opening
 * saves the cursor state, unlocks the cursor and, when input blocking is on, disables the current
 * EventSystem; closing saves the window rect and restores both. While open, OnGUI runs for each
 * IMGUI event: it builds textures and styles on demand, applies the UI-scale matrix, lets the
 * key-rebind and resize handlers take the event first, draws the window through
 * DrawWindowContents, then consumes leftover input. The window rect is kept in scale-divided units
 * and reaches config only through SaveWindowRectIfChanged.
 */
using System;
using System.Globalization;
using BepInEx.Configuration;
using CloverPitAllInOne.Config;
using CloverPitAllInOne.Features;
using CloverPitAllInOne.Patches;
using UnityEngine;
using UnityEngine.EventSystems;

namespace CloverPitAllInOne.UI
{
    /// <summary>
    /// Unity drives this component through Awake, Update, LateUpdate, OnGUI, OnDisable and
    /// OnDestroy. The open state is static and shared, so IsOpen, IsBlockingGameInput and
    /// IsRebindingAnyKey can be read without a reference to the instance. ToggleFromExternal
    /// reaches the component through _instance.
    /// </summary>
    public class ModMenuUI : MonoBehaviour
    {
        // サイドバー左メニューのタブ定義（静的リスト）
        // ── サイドバーのタブ定義（Hardcore 専用） ──
        private readonly struct SidebarTabDef
        {
            /// <summary>
            /// Id is compared ordinally, so case-sensitively, against ModConfig.SelectedSidebarTab.
            /// LabelKey and DescKey are Localization keys for the sidebar label and for the tooltip
            /// and banner text.
            /// </summary>
            public readonly string Id, LabelKey, DescKey;
            /// <summary>
            /// DrawSidebarCategoryBanner maps 0 and 1 to the QoL banner style and 2 to the mild
            /// style. Every other value, including 3, gets the heavy style.
            /// </summary>
            public readonly int BannerKind; // 0,1=QoL 2=Mild 3=Heavy

            public SidebarTabDef(string id, string labelKey, string descKey, int bannerKind)
            {
                Id = id;
                LabelKey = labelKey;
                DescKey = descKey;
                BannerKind = bannerKind;
            }
        }

        /// <summary>
        /// The sidebar draws tabs in this order. Index 0 is the fallback when the stored tab id
        /// matches none of these. A new tab also needs a case in the switch in DrawWindowContents;
        /// without one, Home's content is drawn.
        /// </summary>
        private static readonly SidebarTabDef[] AvailableTabs = new SidebarTabDef[]
        {
            new SidebarTabDef("Home",     "nav.home",     "nav.home_desc",     0),
            new SidebarTabDef("Hardcore", "nav.hardcore", "nav.hardcore_desc", 2),
        };

        /// <summary>
        /// Set in Awake and cleared in OnDestroy only if it still points at this object, so a
        /// second component being destroyed cannot null the live one. While it is null,
        /// ToggleFromExternal does nothing.
        /// </summary>
        private static ModMenuUI _instance;
        /// <summary>
        /// Written only by SetMenuOpen. Because it is static, it is shared across instances.
        /// </summary>
        public static bool IsOpen { get; private set; }
        /// <summary>
        /// A missing config entry counts as blocking. For example, with the menu open and
        /// BlockGameInputWhenOpen null, this returns true.
        /// </summary>
        public static bool IsBlockingGameInput => IsOpen && (ModConfig.BlockGameInputWhenOpen == null || ModConfig.BlockGameInputWhenOpen.Value);

        /// <summary>
        /// Position and size are in GUI units after the UI-scale matrix, i.e. screen pixels divided
        /// by GetUiScale(). At 1920 pixels wide and scale 1.5, the usable width is 1280.
        /// </summary>
        private Rect _windowRect;
        private bool _windowInitialized;
        private Vector2 _scrollPosition;
        private bool _isResizing;
        /// <summary>
        /// Snapshot taken on mouse-down over the grip. Each drag event computes the size from this
        /// start size plus the total mouse movement, not incrementally, so rounding does not
        /// accumulate.
        /// </summary>
        private Vector2 _resizeStartMouse;
        private Vector2 _resizeStartSize;

        /// <summary>
        /// The rect values last written to config. The -1 values are overwritten by
        /// InitializeWindowRect before any comparison. SaveWindowRectIfChanged only writes when
        /// some edge has moved at least 1 unit from these.
        /// </summary>
        private float _lastSavedWindowX = -1f;
        private float _lastSavedWindowY = -1f;
        private float _lastSavedWindowW = -1f;
        private float _lastSavedWindowH = -1f;

        /// <summary>
        /// The status line shows while Time.unscaledTime is below _statusExpireTime. An empty
        /// message is never shown.
        /// </summary>
        private string _statusMessage = "";
        private float _statusExpireTime = -1f;
        /// <summary>
        /// Captured from GUI.tooltip on Repaint and kept across the other events of the frame, so
        /// the detail bar has text to lay out on every event.
        /// </summary>
        private string _hoverTooltip = "";

        /// <summary>
        /// Cursor state captured when the menu opens and written back when it closes.
        /// </summary>
        private CursorLockMode _savedCursorLockMode = CursorLockMode.Locked;
        private bool _savedCursorVisible;
        /// <summary>
        /// Only the EventSystem this class disabled itself is remembered, so RestoreEventSystem
        /// re-enables exactly that object and no other.
        /// </summary>
        private EventSystem _disabledEventSystem;

        /// <summary>
        /// Cache key for EnsureStyles: the styles are rebuilt whenever the flag is cleared or the
        /// font size or Japanese flag differs from these.
        /// </summary>
        private bool _stylesInitialized;
        private int _styledFontSize = -1;
        private bool _styledIsJapanese;

        // ===== Textures (Catppuccin-inspired monochrome palette) =====
        private Texture2D _texWindowBg;
        /// <summary>
        /// Each texture is a 1x1 solid colour from CreateSolidTexture. EnsureTextures builds them
        /// all together and treats a non-null _texWindowBg as proof that the whole set exists;
        /// DisposeTextures frees them together.
        /// </summary>
        private Texture2D _texBackdrop;
        private Texture2D _texSidebarBg;
        private Texture2D _texWhite;
        private Texture2D _texCardBg;
        private Texture2D _texHeaderBg;
        private Texture2D _texSafeBarBg;
        private Texture2D _texQolBannerBg;
        private Texture2D _texMildBannerBg;
        private Texture2D _texHeavyBannerBg;
        private Texture2D _texTooltipBg;
        private Texture2D _texTabNormal;
        private Texture2D _texTabHover;
        private Texture2D _texTabActive;
        private Texture2D _texTabAccentBar;
        private Texture2D _texSubTabBarBg;
        private Texture2D _texSubTabNormal;
        private Texture2D _texSubTabActive;
        private Texture2D _texButtonNormal;
        private Texture2D _texButtonHover;
        private Texture2D _texButtonActive;
        private Texture2D _texPrimaryBtnNormal;
        private Texture2D _texPrimaryBtnHover;
        private Texture2D _texPresetTestNormal;
        private Texture2D _texPresetTestHover;
        private Texture2D _texDangerNormal;
        private Texture2D _texDangerHover;
        private Texture2D _texCloseNormal;
        private Texture2D _texCloseHover;
        private Texture2D _texSeparator;
        private Texture2D _texSubSeparator;
        private Texture2D _texStatusBg;
        private Texture2D _texInputBg;

        // ===== GUI Styles =====
        private GUIStyle _windowStyle;
        /// <summary>
        /// All styles are rebuilt as a group by EnsureStyles. Several are copies of others, such as
        /// _valueLabelStyle of _labelStyle and _primaryButtonStyle of _buttonStyle, so their order
        /// of creation there matters.
        /// </summary>
        private GUIStyle _titleStyle;
        private GUIStyle _subtitleStyle;
        private GUIStyle _safeBarStyle;
        private GUIStyle _qolBannerStyle;
        private GUIStyle _mildBannerStyle;
        private GUIStyle _heavyBannerStyle;
        private GUIStyle _tooltipBoxStyle;
        private GUIStyle _categoryHeaderStyle;
        private GUIStyle _cardStyle;
        private GUIStyle _subTabBarStyle;
        private GUIStyle _subTabNormalStyle;
        private GUIStyle _subTabActiveStyle;
        private GUIStyle _labelStyle;
        private GUIStyle _valueLabelStyle;
        private GUIStyle _mutedLabelStyle;
        private GUIStyle _badgeStyle;
        private GUIStyle _tabNormalStyle;
        private GUIStyle _tabActiveStyle;
        private GUIStyle _sidebarStyle;
        private GUIStyle _sidebarTitleStyle;
        private GUIStyle _sidebarBtnNormalStyle;
        private GUIStyle _sidebarBtnActiveStyle;
        private GUIStyle _buttonStyle;
        private GUIStyle _primaryButtonStyle;
        private GUIStyle _presetTestButtonStyle;
        private GUIStyle _dangerButtonStyle;
        private GUIStyle _selectedOptionStyle;
        private GUIStyle _closeButtonStyle;
        private GUIStyle _toggleStyle;
        private GUIStyle _statusBoxStyle;
        private GUIStyle _resizeGripStyle;
        private GUIStyle _textFieldStyle;

        /// <summary>
        /// Which hotkey is waiting for capture. While it is not None, Update stops polling the menu
        /// key and OnGUI routes KeyDown events to HandleHotkeyRebindEvent.
        /// </summary>
        private enum RebindTarget
        {
            None,
            MenuToggle,
            SpeedToggle,
            DebtBulkRepay,

            GlobalSpeed
        }

        /// <summary>
        /// Static so IsRebindingAnyKey can report it. SetMenuOpen resets it on every real open or
        /// close, so a capture never survives closing the menu.
        /// </summary>
        private static RebindTarget _rebindTarget = RebindTarget.None;

        public static void ToggleFromExternal()
        {
            // Flips the current state through SetMenuOpen, so the cursor and EventSystem handling
            // is the same as with the hotkey.
            if (_instance != null) _instance.SetMenuOpen(!IsOpen);
        }

        public static bool IsRebindingAnyKey => _rebindTarget != RebindTarget.None;

        /// <summary>
        /// The window rect is computed from config once, at component start. Later changes to the
        /// screen or scale are handled by ClampWindowToScreen.
        /// </summary>
        private void Awake()
        {
            _instance = this;
            InitializeWindowRect();
        }

        private void Update()
        {
            // Polling is skipped during a rebind, so pressing the current menu key to capture it
            // does not also close the window. BepInEx's IsDown fires on the frame the shortcut is
            // pressed, so holding the key toggles once.
            if (_rebindTarget == RebindTarget.None && ModConfig.MenuToggleKey != null)
            {
                if (ModConfig.MenuToggleKey.Value.IsDown()) SetMenuOpen(!IsOpen);
            }

            // 開いている間は、Windows UI のロックを上書きしてマウスを使えるようにし続ける。
            if (IsOpen) EnforceUnlockedCursor();
        }

        /// <summary>
        /// LateUpdate runs after every Update, so a cursor lock applied by game scripts during this
        /// frame's Update is undone again before rendering.
        /// </summary>
        private void LateUpdate()
        {
            if (IsOpen) EnforceUnlockedCursor();
        }

        /// <summary>
        /// Closing here restores the cursor and any disabled EventSystem when the component is
        /// disabled while the menu is open.
        /// </summary>
        private void OnDisable()
        {
            if (IsOpen) SetMenuOpen(false);
        }

        /// <summary>
        /// The order matters: the instance is cleared first, then the menu is closed, which saves
        /// the rect and restores input state, and only then are textures and the font helper
        /// released.
        /// </summary>
        private void OnDestroy()
        {
            if (_instance == this) _instance = null;
            if (IsOpen) SetMenuOpen(false);
            DisposeTextures();
            JapaneseFontHelper.Dispose();
        }
        private void SetStatus(string message, float seconds = 3.5f)
        {
            // Uses unscaled time, so messages still expire while the game is paused with timeScale
            // 0. A call at 10.0 s with the default 3.5 s shows until 13.5 s.
            _statusMessage = message; _statusExpireTime = Time.unscaledTime + seconds;
        }

        // ===========================================================
        // メニュー開閉
        // ===========================================================
        private void SetMenuOpen(bool open)
        {
            // The early return makes repeated calls harmless. Without it, a second open would
            // record the already unlocked cursor as the state to restore on close.
            if (IsOpen == open) return;
            // Any key capture or resize drag in progress is dropped on both open and close.
            IsOpen = open; _rebindTarget = RebindTarget.None; _isResizing = false;
            if (open)
            {
                // Captured before EnforceUnlockedCursor changes the cursor, so the game's own lock
                // mode and visibility are what is restored on close.
                _savedCursorLockMode = Cursor.lockState; _savedCursorVisible = Cursor.visible;
                EnforceUnlockedCursor();
                // Only an enabled EventSystem is disabled and remembered. This line reads
                // BlockGameInputWhenOpen.Value directly, unlike IsBlockingGameInput.
                if (ModConfig.BlockGameInputWhenOpen.Value && EventSystem.current != null && EventSystem.current.enabled)
                {
                    _disabledEventSystem = EventSystem.current; _disabledEventSystem.enabled = false;
                }
                // Re-clamps in case the resolution or UI scale changed while the menu was closed.
                ClampWindowToScreen(GetUiScale());
            }
            else
            {
                // The rect is saved first, then the EventSystem and the cursor are restored.
                SaveWindowRectIfChanged();
                RestoreEventSystem();
                Cursor.lockState = _savedCursorLockMode; Cursor.visible = _savedCursorVisible;
            }
        }

        // Windows / Runtime Inspector / Other Mods から UI が簡単に戻された時でも、開いている間は必ず解除する。
        private void EnforceUnlockedCursor()
        {
            // Each property is written only when it differs, so calling this twice per frame from
            // Update and LateUpdate costs little.
            if (Cursor.lockState != CursorLockMode.None) Cursor.lockState = CursorLockMode.None;
            if (!Cursor.visible) Cursor.visible = true;

            // Also catches cases where nothing was disabled at open, such as blocking being
            // switched on from the menu while open or an EventSystem becoming current later. Once
            // one is held, no further EventSystem is disabled.
            if (ModConfig.BlockGameInputWhenOpen.Value && _disabledEventSystem == null && EventSystem.current != null && EventSystem.current.enabled)
            {
                _disabledEventSystem = EventSystem.current; _disabledEventSystem.enabled = false;
            }
        }

        private void RestoreEventSystem()
        {
            // The reference is cleared, so later calls do nothing until another EventSystem is
            // disabled. Besides closing, this runs when blocking is switched off from the menu.
            if (_disabledEventSystem != null) { _disabledEventSystem.enabled = true; _disabledEventSystem = null; }
        }

        private static float GetUiScale()
        {
            // A missing entry gives 1. Stored values outside 0.8 to 1.5 are clamped, so 2.0 acts
            // as 1.5 and 0.5 acts as 0.8.
            return ModConfig.UiScale != null ? Mathf.Clamp(ModConfig.UiScale.Value, 0.8f, 1.5f) : 1f;
        }

        // ===========================================================
        // ウィンドウ位置
        // ===========================================================
        private void InitializeWindowRect()
        {
            // Screen size is divided by the scale so the default centring happens in the same
            // units as the GUI matrix.
            float scale = GetUiScale();
            float screenW = Screen.width / scale;
            float screenH = Screen.height / scale;
            float w = ModConfig.WindowWidth != null ? ModConfig.WindowWidth.Value : 740f;
            float h = ModConfig.WindowHeight != null ? ModConfig.WindowHeight.Value : 660f;
            float x = ModConfig.WindowX != null ? ModConfig.WindowX.Value : -1f;
            float y = ModConfig.WindowY != null ? ModConfig.WindowY.Value : -1f;
            // A negative x or y in config means "not yet placed": the window is centred, but at
            // least 20 units from the top-left. At 1280x720 and scale 1, a 740x660 window goes to
            // (270, 30).
            if (x < 0f || y < 0f) { x = Mathf.Max(20f, (screenW - w) * 0.5f); y = Mathf.Max(20f, (screenH - h) * 0.5f); }
            _windowRect = new Rect(x, y, w, h);
            // Marking these values as already saved means that opening and closing without moving
            // the window writes nothing to config.
            _lastSavedWindowX = x; _lastSavedWindowY = y; _lastSavedWindowW = w; _lastSavedWindowH = h;
            _windowInitialized = true;
        }

        /// <summary>
        /// Sizes are kept at least 540x420 and at most the screen minus 20. The minimum wins on
        /// small screens, so there the window can extend past the edge.
        /// </summary>
        private void ClampWindowToScreen(float scale)
        {
            if (!_windowInitialized) InitializeWindowRect();
            float screenW = Screen.width / scale;
            float screenH = Screen.height / scale;
            // For an 800x600 screen at scale 1: maxW is 780 and maxH is 580, so a 1000x660 window
            // becomes 780x580.
            float maxW = Mathf.Max(540f, screenW - 20f);
            float maxH = Mathf.Max(420f, screenH - 20f);
            _windowRect.width = Mathf.Clamp(_windowRect.width, 540f, maxW);
            _windowRect.height = Mathf.Clamp(_windowRect.height, 420f, maxH);
            // The window is kept 10 units from each edge. Continuing the 800x600 example, x can
            // only be max(10, 800 - 780 - 10) = 10, so it is pinned to 10.
            _windowRect.x = Mathf.Clamp(_windowRect.x, 10f, Mathf.Max(10f, screenW - _windowRect.width - 10f));
            _windowRect.y = Mathf.Clamp(_windowRect.y, 10f, Mathf.Max(10f, screenH - _windowRect.height - 10f));
        }

        private void SaveWindowRectIfChanged()
        {
            if (!_windowInitialized) return;
            if (ModConfig.WindowX == null || ModConfig.WindowY == null) return;
            // A 1-unit threshold on any of the four values stops sub-pixel drags from causing
            // config writes.
            bool changed = Mathf.Abs(_windowRect.x - _lastSavedWindowX) >= 1f || Mathf.Abs(_windowRect.y - _lastSavedWindowY) >= 1f ||
                Mathf.Abs(_windowRect.width - _lastSavedWindowW) >= 1f || Mathf.Abs(_windowRect.height - _lastSavedWindowH) >= 1f;
            if (!changed) return;
            // Config gets whole numbers. Width is stored within 520 to 1300 and height within 400
            // to 1000, while the live rect keeps its value.
            ModConfig.WindowX.Value = Mathf.Round(_windowRect.x); ModConfig.WindowY.Value = Mathf.Round(_windowRect.y);
            ModConfig.WindowWidth.Value = Mathf.Clamp(Mathf.Round(_windowRect.width), 520f, 1300f);
            ModConfig.WindowHeight.Value = Mathf.Clamp(Mathf.Round(_windowRect.height), 400f, 1000f);
            // The unrounded live values are recorded, so the next comparison measures movement
            // from where the window actually is.
            _lastSavedWindowX = _windowRect.x; _lastSavedWindowY = _windowRect.y;
            _lastSavedWindowW = _windowRect.width; _lastSavedWindowH = _windowRect.height;
        }

        /// <summary>
        /// A missing entry means windowed mode.
        /// </summary>
        private bool IsFullScreenMode => ModConfig.MenuFullScreenMode != null && ModConfig.MenuFullScreenMode.Value;

        // ===========================================================
        // OnGUI メイン
        // ===========================================================
        private void OnGUI()
        {
            // OnGUI runs once per IMGUI event (layout, repaint, input), so everything below
            // repeats several times per frame. Returning before EnsureStyles means no textures are
            // created until the menu is first opened.
            if (!IsOpen) return;
            EnsureStyles();

            float scale = GetUiScale();
            Matrix4x4 previousMatrix = GUI.matrix;
            // Uniform scaling from the origin, so every rect below is in unscaled units and the
            // screen size is divided by the same factor.
            GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(scale, scale, 1f));

            float screenW = Screen.width / scale;
            float screenH = Screen.height / scale;
            bool fullScreen = IsFullScreenMode;
            // In windowed mode the rect is clamped on every event, so a resolution change is
            // followed at once.
            if (!fullScreen) ClampWindowToScreen(scale);

            // These handlers run before GUI.Window. An event they consume with Use() is then
            // ignored by the window's controls and its drag area, so a grip drag does not also
            // move the window.
            if (_rebindTarget != RebindTarget.None) HandleHotkeyRebindEvent();
            if (!fullScreen) HandleWindowResizeEvent(scale);

            Font previousFont = GUI.skin.font;
            // The skin font is swapped only while this window draws, and is put back at the end so
            // other IMGUI code keeps its font.
            if (Localization.IsJapanese && JapaneseFontHelper.LoadedFont != null) GUI.skin.font = JapaneseFontHelper.LoadedFont;

            int previousDepth = GUI.depth;
            // A lower depth puts this GUI in front of OnGUI scripts that use a higher depth.
            GUI.depth = -1000;

            // In full-screen mode a translucent black texture is drawn over the whole screen
            // behind the window.
            if (fullScreen && _texBackdrop != null) GUI.DrawTexture(new Rect(0, 0, screenW, screenH), _texBackdrop);

            if (fullScreen)
            {
                // The full-screen window is 88% of the screen, kept 12 units from the edges. At
                // 1920x1080 and scale 1 it is 1689.6x950.4, centred. The lower bound shrinks on
                // screens narrower than 660 units.
                float w = Mathf.Clamp(screenW * 0.88f, Mathf.Min(640f, screenW - 20f), screenW - 24f);
                float h = Mathf.Clamp(screenH * 0.88f, Mathf.Min(460f, screenH - 20f), screenH - 24f);
                Rect fullRect = new Rect((screenW - w) * 0.5f, (screenH - h) * 0.5f, w, h);
                // The same window id is used in both modes. The full-screen rect is recomputed
                // each event and never stored, so the windowed _windowRect is kept for when the
                // mode is switched back.
                GUI.Window(Plugin.UiWindowId, fullRect, DrawWindowContents, GUIContent.none, _windowStyle);
            }
            else
            {
                // GUI.Window returns the rect as moved by GUI.DragWindow inside
                // DrawWindowContents, and that becomes the new position.
                _windowRect = GUI.Window(Plugin.UiWindowId, _windowRect, DrawWindowContents, GUIContent.none, _windowStyle);
            }

            if (!fullScreen && Event.current != null && Event.current.type == EventType.MouseUp)
            {
                // Saving on any mouse-up persists the position after a title-bar drag ends.
                // Resizing is also cleared here in case the resize handler did not see the
                // release.
                _isResizing = false; SaveWindowRectIfChanged();
            }

            // Input events left unused after the window drew are consumed, so OnGUI code that runs
            // later does not react to clicks or keys over the menu. Full-screen mode blocks
            // whatever the setting says.
            if (ModConfig.BlockGameInputWhenOpen.Value || fullScreen)
            {
                if (Event.current != null)
                {
                    EventType type = Event.current.type;
                    if (type == EventType.MouseDown || type == EventType.MouseUp || type == EventType.MouseDrag || type == EventType.ScrollWheel || type == EventType.KeyDown || type == EventType.KeyUp)
                        Event.current.Use();
                }
            }

            // Depth, font and matrix are restored in reverse order of setting, so IMGUI code drawn
            // after this sees the global state unchanged.
            GUI.depth = previousDepth;
            GUI.skin.font = previousFont;
            GUI.matrix = previousMatrix;
        }

        private void HandleWindowResizeEvent(float scale)
        {
            Event ev = Event.current; if (ev == null) return;
            // The grip is a 22x22 square at the window's bottom-right corner in screen-space GUI
            // units. It is tested before GUI.Window, so this handler claims the press first.
            Rect grip = new Rect(_windowRect.xMax - 22f, _windowRect.yMax - 22f, 22f, 22f);
            if (ev.type == EventType.MouseDown && ev.button == 0 && grip.Contains(ev.mousePosition))
            {
                _isResizing = true; _resizeStartMouse = ev.mousePosition; _resizeStartSize = new Vector2(_windowRect.width, _windowRect.height); ev.Use(); return;
            }
            if (_isResizing && ev.type == EventType.MouseDrag)
            {
                Vector2 delta = ev.mousePosition - _resizeStartMouse;
                float screenW = Screen.width / scale; float screenH = Screen.height / scale;
                // Size is the start size plus the total drag, from 540x420 up to 1300x1000 and
                // never past 10 units from the right or bottom edge. With x = 100 on a 1280-wide
                // screen, the width limit is 1170, so a 740 start dragged +500 ends at 1170.
                _windowRect.width = Mathf.Clamp(_resizeStartSize.x + delta.x, 540f, Mathf.Min(1300f, screenW - _windowRect.x - 10f));
                _windowRect.height = Mathf.Clamp(_resizeStartSize.y + delta.y, 420f, Mathf.Min(1000f, screenH - _windowRect.y - 10f));
                ev.Use(); return;
            }
            // The release ends the resize and saves at once. The event is consumed, so the
            // mouse-up check in OnGUI does not run for it.
            if (_isResizing && ev.type == EventType.MouseUp) { _isResizing = false; SaveWindowRectIfChanged(); ev.Use(); }
        }

        // ===========================================================
        // キー再バインド
        // ===========================================================
        private void HandleHotkeyRebindEvent()
        {
            // Only real key presses count. Character events with KeyCode.None are skipped, and the
            // capture keeps waiting.
            Event ev = Event.current; if (ev == null || ev.type != EventType.KeyDown || ev.keyCode == KeyCode.None) return;
            KeyCode key = ev.keyCode;
            // Escape cancels the capture and leaves the old binding in place.
            if (key == KeyCode.Escape) { _rebindTarget = RebindTarget.None; ev.Use(); return; }
            // Modifier keys alone are ignored and the capture keeps waiting. The stored shortcut
            // is built from the main key only, with no modifiers.
            if (key == KeyCode.LeftControl || key == KeyCode.RightControl || key == KeyCode.LeftShift || key == KeyCode.RightShift ||
                key == KeyCode.LeftAlt || key == KeyCode.RightAlt || key == KeyCode.LeftCommand || key == KeyCode.RightCommand) return;
            // Backspace or Delete clears the binding for every target except MenuToggle. For the
            // menu key they are bound like any other key, so that binding can never become empty.
            KeyboardShortcut shortcut = ((key == KeyCode.Backspace || key == KeyCode.Delete) && _rebindTarget != RebindTarget.MenuToggle) ? KeyboardShortcut.Empty : new KeyboardShortcut(key);
            // Only the MenuToggle target writes a config value here. For any other target the
            // capture just ends.
            if (_rebindTarget == RebindTarget.MenuToggle) { ModConfig.MenuToggleKey.Value = shortcut; SetStatus("Menu key -> [" + shortcut + "]", 3.5f); }
            // The capture ends and the key event is consumed, so it does not also reach the
            // window's controls.
            _rebindTarget = RebindTarget.None; ev.Use();
        }

        private SidebarTabDef GetActiveSidebarTab()
        {
            // A missing config entry falls back to "Home".
            string current = ModConfig.SelectedSidebarTab != null ? ModConfig.SelectedSidebarTab.Value : "Home";
            for (int i = 0; i < AvailableTabs.Length; i++)
            {
                if (string.Equals(AvailableTabs[i].Id, current, StringComparison.Ordinal)) return AvailableTabs[i];
            }
            // An unknown or wrongly cased stored id, such as "home", is written back as the first
            // tab's id, so the config repairs itself on the next draw.
            if (ModConfig.SelectedSidebarTab != null) ModConfig.SelectedSidebarTab.Value = AvailableTabs[0].Id;
            return AvailableTabs[0];
        }

        // ===========================================================
        // ウィンドウ全体
        // ===========================================================
        private void DrawWindowContents(int id)
        {
            // Read once, so the header and the sidebar width agree for the whole draw even if the
            // mode button is clicked during it.
            bool fullScreen = IsFullScreenMode;
            // Resolved before any control runs. A sidebar click during this event changes config,
            // but the new tab's content only appears on the next event.
            SidebarTabDef activeTab = GetActiveSidebarTab();

            DrawHeader(fullScreen);
            DrawSafeAndLanguageBar();

            // The Begin and End calls here must pair the same way on every event, because IMGUI
            // matches the layout pass against the repaint pass.
            GUILayout.BeginHorizontal(GUILayout.ExpandHeight(true));
            DrawLeftSidebar(activeTab, fullScreen);
            GUILayout.Space(8f);

            GUILayout.BeginVertical(GUILayout.ExpandWidth(true), GUILayout.ExpandHeight(true));
            DrawSidebarCategoryBanner(activeTab);
            DrawRightSubTabBar(activeTab.Id);

            // Shown only until its expiry time. Once it has passed, the old message stays in the
            // field but is not drawn.
            if (!string.IsNullOrEmpty(_statusMessage) && Time.unscaledTime < _statusExpireTime)
            {
                GUILayout.Space(3f);
                GUILayout.Label(_statusMessage, _statusBoxStyle);
            }

            GUILayout.Space(4f);
            // The vertical scrollbar is shown even when the content fits. The position is reset to
            // zero when a tab or sub-tab changes.
            _scrollPosition = GUILayout.BeginScrollView(_scrollPosition, false, true, GUILayout.ExpandHeight(true));
            GUILayout.BeginVertical();

            // Hardcore 版では Home（ホーム）と Hardcore（バーチャルメモリカード）の 2 タブのみ
            switch (activeTab.Id)
            {
                case "Home": DrawHomeTab(); break;
                case "Hardcore": DrawHardcoreTab(); break;
                default: DrawHomeTab(); break;
            }

            GUILayout.EndVertical();
            GUILayout.EndScrollView();

            GUILayout.EndVertical();
            GUILayout.EndHorizontal();

            // GUI.tooltip holds the tooltip of the hovered control after those controls have
            // drawn. DrawTooltipDetailBar falls back to default text when it is empty.
            if (Event.current.type == EventType.Repaint) _hoverTooltip = GUI.tooltip;
            DrawTooltipDetailBar();
            DrawFooter();

            if (!fullScreen)
            {
                // Drawn in window-local coordinates, so it sits inside the 22-unit grip area that
                // HandleWindowResizeEvent tests in screen coordinates.
                GUI.Label(new Rect(_windowRect.width - 20f, _windowRect.height - 20f, 18f, 18f), "◢", _resizeGripStyle);
                // The drag area is the top 44 units minus the right 220, which keeps the mode,
                // hotkey and close controls clickable. It is not added during a resize.
                if (!_isResizing) GUI.DragWindow(new Rect(0, 0, _windowRect.width - 220f, 44f));
            }
        }

        private void DrawHeader(bool fullScreen)
        {
            GUILayout.BeginHorizontal(GUILayout.Height(36f));
            GUILayout.BeginVertical();
            GUILayout.Label($"{Plugin.PluginName} v{Plugin.PluginVersion}", _titleStyle);
            GUILayout.Label(Localization.F("win.edition_badge", Plugin.PackageEdition) + "  —  " + Localization.T("win.subtitle"), _subtitleStyle);
            GUILayout.EndVertical();
            GUILayout.FlexibleSpace();
            // Flips full-screen mode. Switching back to windowed clamps the stored rect at once,
            // since it may not fit a screen that changed meanwhile.
            if (GUILayout.Button(Localization.C(fullScreen ? "win.mode_compact" : "win.mode_full", "win.mode_tip"), _primaryButtonStyle, GUILayout.Width(134f), GUILayout.Height(28f)))
            {
                ModConfig.MenuFullScreenMode.Value = !fullScreen;
                if (!ModConfig.MenuFullScreenMode.Value) ClampWindowToScreen(GetUiScale());
            }
            GUILayout.Space(6f);
            // While the menu key is being captured, the badge shows the waiting text instead of
            // the current binding.
            GUILayout.Label(_rebindTarget == RebindTarget.MenuToggle ? Localization.T("win.hotkey_wait") : Localization.F("win.hotkey_badge", ModConfig.MenuToggleKey.Value), _badgeStyle, GUILayout.Height(26f));
            GUILayout.Space(6f);
            // Closes through SetMenuOpen, so the rect is saved and the cursor and EventSystem are
            // restored.
            if (GUILayout.Button("×", _closeButtonStyle, GUILayout.Width(30f), GUILayout.Height(28f))) SetMenuOpen(false);
            GUILayout.EndHorizontal();
            DrawSeparator();
        }

        // ===========================================================
        // 左サイドバー
        // ===========================================================
        private void DrawLeftSidebar(SidebarTabDef activeTab, bool fullScreen)
        {
            // The sidebar is wider in full-screen mode. The content column takes the rest of the
            // width.
            float width = fullScreen ? 206f : 160f;
            GUILayout.BeginVertical(_sidebarStyle, GUILayout.Width(width), GUILayout.ExpandHeight(true));

            GUILayout.Label(Localization.T("nav.title"), _sidebarTitleStyle);
            DrawSubSeparator();

            for (int i = 0; i < AvailableTabs.Length; i++)
            {
                SidebarTabDef tab = AvailableTabs[i];
                bool active = string.Equals(activeTab.Id, tab.Id, StringComparison.Ordinal);
                GUIStyle style = active ? _sidebarBtnActiveStyle : _sidebarBtnNormalStyle;
                // The tab's description is passed as the tooltip, so hovering the button shows it
                // in the detail bar.
                GUIContent btnContent = new GUIContent(active ? "▶  " + Localization.T(tab.LabelKey) : "    " + Localization.T(tab.LabelKey), Localization.T(tab.DescKey));

                if (GUILayout.Button(btnContent, style, GUILayout.Height(36f), GUILayout.ExpandWidth(true)))
                {
                    // Clicking the active tab does nothing. Switching tabs also scrolls the
                    // content back to the top.
                    if (!active) { ModConfig.SelectedSidebarTab.Value = tab.Id; _scrollPosition = Vector2.zero; }
                }

                // ★ アクティブな左メニュー項目に、テーマ色の縦アクセントバーを引く
                if (active && Event.current.type == EventType.Repaint && _texTabAccentBar != null)
                {
                    // GetLastRect returns the button just laid out. This runs only on Repaint,
                    // where that rect holds real coordinates. The bar is 4 units wide and inset 3
                    // units at the top and bottom.
                    Rect r = GUILayoutUtility.GetLastRect();
                    GUI.DrawTexture(new Rect(r.x, r.y + 3f, 4f, r.height - 6f), _texTabAccentBar);
                }

                GUILayout.Space(4f);
            }

            GUILayout.FlexibleSpace();
            DrawSubSeparator();
            GUILayout.Label("[Hardcore]", _sidebarTitleStyle);
            int hActive = VirtualMemoryCardHelper.ActiveCardCount;
            // The count line appears only when at least one hardcore card is active.
            if (hActive > 0) GUILayout.Label($"Hardcore: {hActive} ON", _mutedLabelStyle);
            GUILayout.EndVertical();
        }

        private void DrawSidebarCategoryBanner(SidebarTabDef tab)
        {
            GUIStyle style = (tab.BannerKind == 0 || tab.BannerKind == 1) ? _qolBannerStyle : (tab.BannerKind == 2 ? _mildBannerStyle : _heavyBannerStyle);
            // The banner shows the tab's label and description joined by a dash, styled by its
            // BannerKind.
            GUILayout.Label(Localization.T(tab.LabelKey) + "  —  " + Localization.T(tab.DescKey), style);
        }

        private void DrawRightSubTabBar(string tabId)
        {
        }

        private void DrawSubTabRow(string[] keys, ConfigEntry<int> entry)
        {
            // The stored index is clamped to the keys and written back when it was out of range.
            // With three keys, a stored 5 becomes 2.
            int current = Mathf.Clamp(entry.Value, 0, keys.Length - 1);
            if (current != entry.Value) entry.Value = current;

            GUILayout.Space(3f);
            GUILayout.BeginHorizontal(_subTabBarStyle, GUILayout.Height(28f));
            for (int i = 0; i < keys.Length; i++)
            {
                bool active = current == i;
                GUIStyle style = active ? _subTabActiveStyle : _subTabNormalStyle;
                if (GUILayout.Button(Localization.T(keys[i]), style, GUILayout.Height(23f), GUILayout.ExpandWidth(true)))
                {
                    // Clicking the active sub-tab does nothing. A change stores the new index and
                    // resets the scroll.
                    if (!active) { entry.Value = i; _scrollPosition = Vector2.zero; }
                }
                if (i < keys.Length - 1) GUILayout.Space(4f);
            }
            GUILayout.EndHorizontal();
        }

        // ========== 各タブの中身 ==========
        private void DrawHomeTab()
        {
            // The Home tab is three cards in order: package overview, compatibility, then the menu
            // settings.
            DrawCategoryCard(Localization.T("home.overview.card"), () =>
            {
                GUILayout.Label(Localization.F("home.overview.pkg", Plugin.PluginName, Plugin.PluginVersion, Plugin.PluginGuid), _labelStyle);
                GUILayout.Label(Localization.T("home.overview.safe"), _mutedLabelStyle);
                string modeLabel = Localization.T(IsFullScreenMode ? "win.mode_full" : "win.mode_compact");
                GUILayout.Label(Localization.F("home.overview.mode", modeLabel), _mutedLabelStyle);
            });

            DrawCompatibilityCard();
            DrawMenuSettingsCard();
        }

        private void DrawCompatibilityCard()
        {
            DrawCategoryCard(Localization.T("compat.card"), () =>
            {
                // The toggle's result is assigned back every event. The note at the end of the
                // card says changes need a restart.
                ModConfig.AutoDetectConflictingMods.Value = GUILayout.Toggle(ModConfig.AutoDetectConflictingMods.Value, Localization.C("compat.autodetect", "compat.autodetect_tip"), _toggleStyle);
                var skipped = ModCompatibilityDetector.GetAllSkippedModules();
                GUILayout.Space(2f);
                // The summary combines patched module count, other plugin count and skipped count.
                // Each skipped entry is then listed with its key and value, or one line shows that
                // none were skipped.
                GUILayout.Label(Localization.F("compat.summary", PatchManager.PatchedModuleCount, ModCompatibilityDetector.OtherPluginCount, skipped.Count), _labelStyle);
                if (skipped.Count == 0) GUILayout.Label(Localization.T("compat.none_skipped"), _mutedLabelStyle);
                else
                {
                    foreach (var kv in skipped) GUILayout.Label(Localization.F("compat.skipped_item", kv.Key, kv.Value), _mutedLabelStyle);
                }
                GUILayout.Label(Localization.T("compat.restart_note"), _mutedLabelStyle);
            });
        }

        private void DrawSafeAndLanguageBar()
        {
            GUILayout.BeginHorizontal(GUILayout.Height(26f));
            // The blocked-upload count is appended only once at least one attempt has been
            // recorded.
            string safeText = LeaderboardBlockPatches.BlockedUploadAttempts > 0
                ? $"Leaderboard: Disabled (Safe Mode)  [Blocked: {LeaderboardBlockPatches.BlockedUploadAttempts}]"
                : "Leaderboard: Disabled (Safe Mode)";
            GUILayout.Label(new GUIContent(safeText, Localization.T("safe.leaderboard_badge")), _safeBarStyle, GUILayout.Height(24f), GUILayout.ExpandWidth(true));
            GUILayout.Space(6f);
            GUILayout.Label(Localization.T("lang.label"), _mutedLabelStyle, GUILayout.Width(42f), GUILayout.Height(24f));
            // A missing entry and a null value both read as "Auto".
            string mode = ModConfig.LanguageMode != null ? (ModConfig.LanguageMode.Value ?? "Auto") : "Auto";
            DrawCompactLangButton("Auto", Localization.T("lang.auto"), mode);
            GUILayout.Space(2f);
            DrawCompactLangButton("English", Localization.T("lang.en"), mode);
            GUILayout.Space(2f);
            DrawCompactLangButton("Japanese", Localization.T("lang.ja"), mode);
            GUILayout.EndHorizontal();
            GUILayout.Space(4f);
        }

        private void DrawCompactLangButton(string modeValue, string label, string currentMode)
        {
            // The match is case-insensitive, so a stored "english" still highlights the English
            // button.
            bool selected = string.Equals(currentMode, modeValue, StringComparison.OrdinalIgnoreCase);
            GUIStyle style = selected ? _selectedOptionStyle : _buttonStyle;
            // Clicking the button that is already selected does nothing.
            if (GUILayout.Button(new GUIContent(label, Localization.T("t1.ui.lang_tip")), style, GUILayout.Width(58f), GUILayout.Height(24f)) && !selected)
            {
                // Clears the localization cache and marks the styles for rebuilding, since a new
                // language can need a different font. Unlike SetLanguageMode, no status message is
                // set.
                ModConfig.LanguageMode.Value = modeValue; Localization.InvalidateCache(); _stylesInitialized = false;
            }
        }

        private void DrawTooltipDetailBar()
        {
            GUILayout.Space(3f);
            // With nothing hovered, the bar shows the localized default hint, so its height does
            // not jump.
            string tip = !string.IsNullOrEmpty(_hoverTooltip) ? _hoverTooltip : Localization.T("tooltip.default");
            GUILayout.Label(tip, _tooltipBoxStyle, GUILayout.MinHeight(34f));
        }

        // ===========================================================
        // カテゴリ：ハードコア
        // ===========================================================
        // Hardcore 版のリソース管理 / ハードコア設定タブ
        private void DrawHardcoreTab()
        {
            DrawCategoryCard(Localization.T("vc.header.card"), () =>
            {
                GUILayout.Label(Localization.T("vc.safe_note"), _mutedLabelStyle);
                GUILayout.Space(3f);
                // A warning banner appears when the VirtualMemoryCards patch module is not
                // applied.
                if (!PatchManager.IsModulePatched("VirtualMemoryCards"))
                {
                    GUILayout.Label(Localization.T("vc.patch_off_warn"), _mildBannerStyle);
                    GUILayout.Space(3f);
                }
                GUILayout.BeginHorizontal();
                string activeDesc = VirtualMemoryCardHelper.GetActiveCardsFullSummary();
                GUILayout.Label(Localization.F("vc.active_now", activeDesc), _labelStyle, GUILayout.ExpandWidth(true));
                // GUI.enabled greys out and disables the button when no card is active. It is set
                // back to true right after, or every later control would be disabled too.
                GUI.enabled = VirtualMemoryCardHelper.AnyCardActive;
                if (GUILayout.Button(Localization.C("vc.off_all", "vc.off_all_tip"), _buttonStyle, GUILayout.Width(195f), GUILayout.Height(25f)))
                {
                    // Disables every card, then reports it in both the status line and an in-game
                    // toast.
                    VirtualMemoryCardHelper.DisableAllCards(true);
                    SetStatus(Localization.T("vc.status_all_off"));
                    Tab1RuntimeController.ShowToast(Localization.T("vc.status_all_off"), 2.6f);
                }
                GUI.enabled = true;
                GUILayout.EndHorizontal();
                GUILayout.Space(3f);
                ModConfig.ShowVirtualCardBadge.Value = GUILayout.Toggle(ModConfig.ShowVirtualCardBadge.Value, Localization.C("vc.badge_toggle", "vc.badge_toggle_tip"), _toggleStyle);
            });

            DrawCategoryCard(Localization.T("vc.atmo.card"), () =>
            {
                ModConfig.VirtualCardAtmosphereEnabled.Value = GUILayout.Toggle(ModConfig.VirtualCardAtmosphereEnabled.Value, Localization.C("vc.atmo.enable", "vc.atmo.enable_tip"), _toggleStyle);
                // The detailed atmosphere controls are drawn only while atmosphere is switched on.
                if (ModConfig.VirtualCardAtmosphereEnabled.Value)
                {
                    GUILayout.Space(3f);
                    // The intensity slider runs from 0 to 1 and stores values in steps of 0.05. A
                    // raw 0.437 becomes Round(8.74) / 20 = 0.45, shown as 45%. Reset restores
                    // 0.25.
                    DrawSliderRow(Localization.T("vc.atmo.intensity"), "vc.atmo.intensity_tip", ModConfig.VirtualCardAtmosphereIntensity.Value, 0f, 1f, 0.25f, v => $"{ Mathf.RoundToInt(v * 100) }%", v => ModConfig.VirtualCardAtmosphereIntensity.Value = Mathf.Round(v * 20f) / 20f);
                    GUILayout.Space(3f);
                    ModConfig.VirtualCardBgmPitchEnabled.Value = GUILayout.Toggle(ModConfig.VirtualCardBgmPitchEnabled.Value, Localization.C("vc.atmo.bgm", "vc.atmo.bgm_tip"), _toggleStyle);
                    GUILayout.Space(3f);
                    GUILayout.BeginHorizontal();
                    float pitch = VirtualMemoryCardHelper.GetAtmosphereBgmPitchMultiplier();
                    // The invariant culture formats the pitch with a '.' decimal point whatever
                    // the system locale is.
                    GUILayout.Label(Localization.F("vc.atmo.pitch_now", pitch.ToString("0.00", CultureInfo.InvariantCulture)), _mutedLabelStyle, GUILayout.ExpandWidth(true));
                    GUI.enabled = VirtualMemoryCardHelper.AnyCardActive;
                    // The preview is available only while at least one card is active.
                    if (GUILayout.Button(Localization.C("vc.atmo.preview", "vc.atmo.preview_tip"), _buttonStyle, GUILayout.Width(195f), GUILayout.Height(24f))) VirtualMemoryCardHelper.TriggerActiveCardsTelopPreview();
                    GUI.enabled = true;
                    GUILayout.EndHorizontal();
                }
            });

            DrawCategoryCard(Localization.T("vc.list.card"), () =>
            {
                for (int i = 0; i < VirtualMemoryCardHelper.AllCards.Length; i++)
                {
                    VirtualMemoryCardHelper.VirtualCardMeta c = VirtualMemoryCardHelper.AllCards[i];
                    bool active = VirtualMemoryCardHelper.IsCardActive(c.Id);
                    // A separator goes between cards only, not above the first one.
                    if (i > 0) DrawSubSeparator();
                    GUILayout.BeginHorizontal();
                    Rect swatch = GUILayoutUtility.GetRect(12f, 22f, GUILayout.Width(12f), GUILayout.Height(22f));
                    // The 1x1 white texture is tinted with the card's theme colour through
                    // GUI.color to draw a 10x16 swatch. The previous colour is put back at once so
                    // later controls are not tinted.
                    if (_texWhite != null) { Color oldC = GUI.color; GUI.color = c.ThemeColor; GUI.DrawTexture(new Rect(swatch.x, swatch.y + 3f, 10f, 16f), _texWhite); GUI.color = oldC; }
                    string label = " " + Localization.T(c.NameKey) + "  [" + Localization.T(c.ThemeNameKey) + "]";
                    bool onOff = GUILayout.Toggle(active, new GUIContent(label, Localization.T(c.DetailTipKey)), _toggleStyle, GUILayout.ExpandWidth(true));
                    // The toggle returns the clicked state. A difference from the current state
                    // means the user clicked, so the card is switched and a status message and
                    // toast report it.
                    if (onOff != active) { VirtualMemoryCardHelper.SetCardActive(c.Id, onOff); string msg = Localization.F(onOff ? "vc.status_on" : "vc.status_off", Localization.T(c.ShortNameKey)); SetStatus(msg); Tab1RuntimeController.ShowToast(msg, 2.6f); }
                    GUILayout.Space(6f);
                    // The Solo button is highlighted when this card is the only active one.
                    GUIStyle soloStyle = active && VirtualMemoryCardHelper.ActiveCardCount == 1 ? _selectedOptionStyle : _buttonStyle;
                    // Hands the card's id to ActivateSingleCard and reports it as switched on.
                    if (GUILayout.Button(Localization.C("vc.solo_btn", "vc.solo_tip"), soloStyle, GUILayout.Width(96f), GUILayout.Height(23f))) { VirtualMemoryCardHelper.ActivateSingleCard(c.Id); string msg = Localization.F("vc.status_on", Localization.T(c.ShortNameKey)); SetStatus(msg); Tab1RuntimeController.ShowToast(msg, 2.6f); }
                    GUILayout.EndHorizontal();
                    GUILayout.Label(new GUIContent("    " + Localization.T(c.RuleKey), Localization.T(c.DetailTipKey)), _mutedLabelStyle);
                    // The Hyperinflation card gets an extra line showing whether its free reroll
                    // is ready or used, but only while that card is active.
                    if (c.Id == VirtualMemoryCardHelper.VirtualCardId.Hyperinflation && VirtualMemoryCardHelper.IsHyperinflationActive)
                        GUILayout.Label(Localization.T(VirtualMemoryCardHelper.HyperinflationFreeRerollAvailable ? "vc.hyper.reroll_ready" : "vc.hyper.reroll_used"), _mutedLabelStyle);
                }
            });
        }

        // ===========================================================
        // メニュー設定
        // ===========================================================
        private void DrawMenuSettingsCard()
        {
            DrawCategoryCard(Localization.T("t1.ui.card"), () =>
            {
                string mode = ModConfig.LanguageMode != null ? (ModConfig.LanguageMode.Value ?? "Auto") : "Auto";
                GUILayout.BeginHorizontal();
                GUILayout.Label(Localization.CText(Localization.F("t1.ui.lang_row", Localization.CurrentLanguage), "t1.ui.lang_tip"), _labelStyle, GUILayout.ExpandWidth(true));
                // Unlike the compact bar, clicking an already selected option still runs
                // SetLanguageMode, which clears the caches and shows the status again.
                DrawOptionButton(new GUIContent(Localization.T("lang.auto"), Localization.T("t1.ui.lang_tip")), string.Equals(mode, "Auto", StringComparison.OrdinalIgnoreCase), () => SetLanguageMode("Auto"));
                GUILayout.Space(4f);
                DrawOptionButton(new GUIContent("English", Localization.T("t1.ui.lang_tip")), string.Equals(mode, "English", StringComparison.OrdinalIgnoreCase), () => SetLanguageMode("English"));
                GUILayout.Space(4f);
                DrawOptionButton(new GUIContent("日本語", Localization.T("t1.ui.lang_tip")), string.Equals(mode, "Japanese", StringComparison.OrdinalIgnoreCase), () => SetLanguageMode("Japanese"));
                GUILayout.EndHorizontal();
                DrawSubSeparator();

                GUILayout.BeginHorizontal();
                GUILayout.Label(Localization.F("t1.ui.menukey", ModConfig.MenuToggleKey.Value), _labelStyle, GUILayout.ExpandWidth(true));
                // The button starts the capture of the menu key, and a second click cancels it.
                // The key itself is taken by HandleHotkeyRebindEvent in OnGUI.
                if (GUILayout.Button(_rebindTarget == RebindTarget.MenuToggle ? Localization.T("btn.wait_key_esc") : Localization.T("btn.change_key"), _buttonStyle, GUILayout.Width(175f), GUILayout.Height(25f)))
                {
                    _rebindTarget = _rebindTarget == RebindTarget.MenuToggle ? RebindTarget.None : RebindTarget.MenuToggle;
                }
                GUILayout.EndHorizontal();
                GUILayout.Space(3f);

                bool block = ModConfig.BlockGameInputWhenOpen.Value;
                bool newBlock = GUILayout.Toggle(block, Localization.C("t1.ui.block", "t1.ui.block_tip"), _toggleStyle);
                // Switching blocking off re-enables the disabled EventSystem at once. Switching it
                // on takes effect in the next Update or LateUpdate, through EnforceUnlockedCursor.
                if (newBlock != block)
                {
                    ModConfig.BlockGameInputWhenOpen.Value = newBlock;
                    if (!newBlock) RestoreEventSystem();
                }
                DrawSubSeparator();

                // UI scale is stored in steps of 0.05. A raw 1.234 becomes Round(24.68) / 20 =
                // 1.25. OnGUI picks up the new scale through GetUiScale on the next event.
                DrawSliderRow(Localization.T("t1.ui.scale"), null, ModConfig.UiScale.Value, 0.8f, 1.5f, 1f, v => v.ToString("0.00", CultureInfo.InvariantCulture) + "x", v => ModConfig.UiScale.Value = Mathf.Round(v * 20f) / 20f);
                GUILayout.Space(2f);
                // Font size is stored as a whole number from 11 to 22 and resets to 14. A change
                // makes EnsureStyles rebuild, because _styledFontSize no longer matches.
                DrawSliderRow(Localization.F("t1.ui.fontsize", JapaneseFontHelper.LoadedFontSummary), null, ModConfig.FontSize.Value, 11f, 22f, 14f, v => $"{ Mathf.RoundToInt(v) }px", v => ModConfig.FontSize.Value = Mathf.Clamp(Mathf.RoundToInt(v), 11, 22));
                GUILayout.Space(3f);

                GUILayout.BeginHorizontal();
                // Shows the live rect rounded to whole units, which can differ from the clamped
                // values saved to config.
                GUILayout.Label(Localization.F("t1.ui.wininfo", Mathf.RoundToInt(_windowRect.x), Mathf.RoundToInt(_windowRect.y), Mathf.RoundToInt(_windowRect.width), Mathf.RoundToInt(_windowRect.height)), _mutedLabelStyle, GUILayout.ExpandWidth(true));
                if (GUILayout.Button(Localization.T("t1.ui.winreset"), _buttonStyle, GUILayout.Width(145f), GUILayout.Height(24f)))
                {
                    // Restores the default 740x660 size centred as in InitializeWindowRect, and
                    // saves it at once rather than on the next mouse-up.
                    float scale = GetUiScale();
                    float screenW = Screen.width / scale;
                    float screenH = Screen.height / scale;
                    _windowRect.width = 740f;
                    _windowRect.height = 660f;
                    _windowRect.x = Mathf.Max(20f, (screenW - _windowRect.width) * 0.5f);
                    _windowRect.y = Mathf.Max(20f, (screenH - _windowRect.height) * 0.5f);
                    SaveWindowRectIfChanged();
                    SetStatus("Window position & size reset");
                }
                GUILayout.EndHorizontal();
            });
        }

        // ---------- 言語切替 ----------
        private void SetLanguageMode(string mode) { 
            // Stores the mode, clears the localization cache and marks the styles for rebuilding,
            // as the compact language buttons do.
            ModConfig.LanguageMode.Value = mode; Localization.InvalidateCache(); _stylesInitialized = false;
            // The message shows both the requested mode and the language Localization resolves it
            // to, which matters for "Auto".
            SetStatus($"Language: {mode} ({Localization.CurrentLanguage})");
        }

        // ===========================================================
        // フッター
        // ===========================================================
        private void DrawFooter()
        {
            DrawSeparator();
            GUILayout.BeginHorizontal(GUILayout.Height(20f));

            // The footer reads IsBlockingGameInput, so a missing config entry is shown as
            // blocking.
            string blockText = Localization.T(IsBlockingGameInput ? "footer.block_on" : "footer.block_off");
            string cardCountText = "";

            if (VirtualMemoryCardHelper.AnyCardActive)
            {
                // The active card count is appended only while any card is active.
                cardCountText += $"  |  Hardcore: {VirtualMemoryCardHelper.ActiveCardCount} ON";
            }

            GUILayout.Label(blockText + cardCountText, _mutedLabelStyle);
            GUILayout.FlexibleSpace();
            GUILayout.Label($"{Plugin.PluginGuid}.cfg   ", _mutedLabelStyle);
            GUILayout.EndHorizontal();
        }

        // ===========================================================
        // 共通部品
        // ===========================================================
        private void DrawCategoryCard(string header, Action drawContent)
        {
            // Wraps the content in a box with a header and a thin rule. A null content delegate
            // gives a card with only its header.
            GUILayout.BeginVertical(_cardStyle);
            GUILayout.Label("■ " + header, _categoryHeaderStyle);
            DrawSubSeparator();
            if (drawContent != null) drawContent();
            GUILayout.EndVertical();
        }

        /// <summary>
        /// Draws a label, slider, formatted value and Reset button in one row. The onChanged
        /// callback gets the raw slider value and does any rounding. valueFormatter is called
        /// without a null check, so it must be supplied.
        /// </summary>
        private void DrawSliderRow(string label, string tooltipKey, float currentValue, float min, float max, float defaultValue, Func<float, string> valueFormatter, Action<float> onChanged)
        {
            GUILayout.BeginHorizontal();
            GUILayout.Label(string.IsNullOrEmpty(tooltipKey) ? new GUIContent(label) : Localization.CText(label, tooltipKey), _labelStyle, GUILayout.Width(175f));
            float result = GUILayout.HorizontalSlider(currentValue, min, max, GUILayout.ExpandWidth(true), GUILayout.Height(22f));
            // Changes below 0.001 are ignored, so slider noise does not rewrite config on every
            // event.
            if (Mathf.Abs(result - currentValue) > 0.001f) { if (onChanged != null) onChanged(result); }
            GUILayout.Space(8f);
            // The label formats the value passed in, so after a drag the new value shows from the
            // next event on.
            GUILayout.Label(valueFormatter(currentValue), _valueLabelStyle, GUILayout.Width(60f));
            GUILayout.Space(4f);
            // Reset sends defaultValue through the same onChanged callback, so it is rounded and
            // stored the same way as a drag.
            if (GUILayout.Button(Localization.T("btn.reset"), _buttonStyle, GUILayout.Width(68f), GUILayout.Height(23f))) { if (onChanged != null) onChanged(defaultValue); }
            GUILayout.EndHorizontal();
        }

        /// <summary>
        /// Option buttons stretch to share the row's width. The selected one uses the highlighted
        /// style but stays clickable.
        /// </summary>
        private void DrawOptionButton(GUIContent content, bool selected, Action onClick)
        {
            GUIStyle style = selected ? _selectedOptionStyle : _buttonStyle;
            if (GUILayout.Button(content, style, GUILayout.Height(25f), GUILayout.ExpandWidth(true)))
            {
                if (onClick != null) onClick();
            }
        }

        /// <summary>
        /// A 1-unit full-width line with 3 units of space above and below. Before textures exist,
        /// only the space is reserved.
        /// </summary>
        private void DrawSeparator() { GUILayout.Space(3f); Rect r = GUILayoutUtility.GetRect(1f, 1f, GUILayout.ExpandWidth(true)); if (_texSeparator != null) GUI.DrawTexture(r, _texSeparator); GUILayout.Space(3f); }

        /// <summary>
        /// A fainter, thinner-spaced divider, used inside cards and the sidebar.
        /// </summary>
        private void DrawSubSeparator()
        {
            GUILayout.Space(2f);
            Rect r = GUILayoutUtility.GetRect(1f, 1f, GUILayout.ExpandWidth(true));
            if (_texSubSeparator != null) GUI.DrawTexture(r, _texSubSeparator);
            GUILayout.Space(4f);
        }

        // ===========================================================
        // スタイル・テクスチャ（Catppuccin 風モノトーン）
        // ===========================================================
        private void EnsureStyles()
        {
            // A missing font size entry gives 14. GUI.skin is only usable inside OnGUI, which is
            // why this is called from there and not from Awake.
            int fs = ModConfig.FontSize != null ? ModConfig.FontSize.Value : 14;
            bool jp = Localization.IsJapanese;
            // Nothing is rebuilt while the flag is set, the font size and language match the
            // cached values and the textures still exist.
            if (_stylesInitialized && _styledFontSize == fs && _styledIsJapanese == jp && _texWindowBg != null) return;

            // The font comes from JapaneseFontHelper for the chosen size and language, with
            // Plugin.Log passed in.
            var uiFont = JapaneseFontHelper.EnsureFont(fs, jp, Plugin.Log);
            // Textures are created before any style that points at them.
            EnsureTextures();

            // Each style starts as a copy of the matching built-in skin style, so settings not set
            // here keep the skin's values.
            _windowStyle = new GUIStyle(GUI.skin.window)
            {
                font = uiFont,
                fontSize = fs,
                padding = new RectOffset(14, 14, 10, 10),
                border = new RectOffset(4, 4, 4, 4)
            };
            SetAllStateBackgrounds(_windowStyle, _texWindowBg, new Color(0.95f, 0.97f, 1f)); // Text

            _titleStyle = new GUIStyle(GUI.skin.label)
            {
                font = uiFont,
                fontSize = fs + 3,
                fontStyle = FontStyle.Bold,
                alignment = TextAnchor.MiddleLeft,
                margin = new RectOffset(0, 0, 0, 0),
                padding = new RectOffset(0, 0, 0, 0)
            };
            _titleStyle.normal.textColor = new Color(0.96f, 0.98f, 1f);

            // Smaller styles shrink with the font but have a floor. At font size 11, the subtitle
            // is Max(10, 9) = 10.
            _subtitleStyle = new GUIStyle(GUI.skin.label) { font = uiFont, fontSize = Mathf.Max(10, fs - 2), alignment = TextAnchor.MiddleLeft, margin = new RectOffset(0, 0, 0, 0), padding = new RectOffset(0, 0, 0, 0) };
            _subtitleStyle.normal.textColor = new Color(0.66f, 0.74f, 0.86f); // SubText1 相当

            _safeBarStyle = new GUIStyle(GUI.skin.box) { font = uiFont, fontSize = Mathf.Max(11, fs - 1), fontStyle = FontStyle.Bold, alignment = TextAnchor.MiddleLeft, padding = new RectOffset(8, 8, 2, 2), margin = new RectOffset(0, 0, 0, 0) };
            SetAllStateBackgrounds(_safeBarStyle, _texSafeBarBg, new Color(0.55f, 0.98f, 0.72f));

            // ★ カテゴリ色付帯 3色（Sky/Yellow/Red 相当をモノトーン系の色差で表現）
            _qolBannerStyle = CreateBannerStyle(uiFont, fs, _texQolBannerBg, new Color(0.62f, 0.92f, 1.00f)); // Sky
            // The three banner styles differ only in background and text colour. The sidebar picks
            // one per tab through BannerKind.
            _mildBannerStyle = CreateBannerStyle(uiFont, fs, _texMildBannerBg, new Color(1.00f, 0.88f, 0.56f)); // Yellow
            _heavyBannerStyle = CreateBannerStyle(uiFont, fs, _texHeavyBannerBg, new Color(1.00f, 0.66f, 0.68f)); // Red

            _tooltipBoxStyle = new GUIStyle(GUI.skin.box) { font = uiFont, fontSize = Mathf.Max(11, fs - 2), wordWrap = true, alignment = TextAnchor.MiddleLeft, padding = new RectOffset(8, 8, 4, 4), margin = new RectOffset(0, 0, 2, 2) };
            SetAllStateBackgrounds(_tooltipBoxStyle, _texTooltipBg, new Color(0.84f, 0.9f, 0.98f)); // SubText0

            _categoryHeaderStyle = new GUIStyle(GUI.skin.label) { font = uiFont, fontSize = fs, fontStyle = FontStyle.Bold, wordWrap = true, margin = new RectOffset(0, 0, 0, 0), padding = new RectOffset(0, 0, 0, 0) };
            _categoryHeaderStyle.normal.textColor = new Color(0.54f, 0.82f, 1.00f); // Blue

            _cardStyle = new GUIStyle(GUI.skin.box) { font = uiFont, fontSize = fs, padding = new RectOffset(11, 11, 8, 9), margin = new RectOffset(0, 0, 2, 5) };
            SetAllStateBackgrounds(_cardStyle, _texCardBg, Color.white);

            _subTabBarStyle = new GUIStyle(GUI.skin.box) { padding = new RectOffset(5, 5, 3, 3), margin = new RectOffset(0, 0, 0, 2) };
            SetAllStateBackgrounds(_subTabBarStyle, _texSubTabBarBg, Color.white);

            _subTabNormalStyle = new GUIStyle(GUI.skin.button) { font = uiFont, fontSize = Mathf.Max(11, fs - 1), fontStyle = FontStyle.Normal, alignment = TextAnchor.MiddleCenter, padding = new RectOffset(6, 6, 2, 2) };
            _subTabNormalStyle.normal.background = _texSubTabNormal;
            _subTabNormalStyle.normal.textColor = new Color(0.76f, 0.82f, 0.90f);
            _subTabNormalStyle.hover.background = _texTabHover;
            _subTabNormalStyle.hover.textColor = Color.white;
            _subTabNormalStyle.active.background = _texSubTabActive;
            _subTabNormalStyle.active.textColor = Color.white;

            // The copy constructor duplicates every state of the normal style.
            // SetAllStateBackgrounds then overrides all backgrounds so the active sub-tab looks
            // selected even when hovered.
            _subTabActiveStyle = new GUIStyle(_subTabNormalStyle) { fontStyle = FontStyle.Bold };
            SetAllStateBackgrounds(_subTabActiveStyle, _texSubTabActive, new Color(0.95f, 0.99f, 1f));

            _labelStyle = new GUIStyle(GUI.skin.label) { font = uiFont, fontSize = fs, wordWrap = true, alignment = TextAnchor.MiddleLeft };
            _labelStyle.normal.textColor = new Color(0.93f, 0.95f, 0.98f); // Text

            _valueLabelStyle = new GUIStyle(_labelStyle) { fontStyle = FontStyle.Bold, alignment = TextAnchor.MiddleRight };
            _valueLabelStyle.normal.textColor = new Color(0.55f, 0.90f, 1.00f); // Blue

            _mutedLabelStyle = new GUIStyle(GUI.skin.label) { font = uiFont, fontSize = Mathf.Max(10, fs - 1), wordWrap = true, alignment = TextAnchor.MiddleLeft };
            _mutedLabelStyle.normal.textColor = new Color(0.70f, 0.76f, 0.85f); // SubText0

            _badgeStyle = new GUIStyle(GUI.skin.box) { font = uiFont, fontSize = Mathf.Max(10, fs - 1), alignment = TextAnchor.MiddleCenter, padding = new RectOffset(10, 10, 3, 3) };
            SetAllStateBackgrounds(_badgeStyle, _texHeaderBg, new Color(0.84f, 0.92f, 1f)); // SubText1

            _tabNormalStyle = new GUIStyle(GUI.skin.button) { font = uiFont, fontSize = fs, fontStyle = FontStyle.Normal, alignment = TextAnchor.MiddleCenter };
            _tabNormalStyle.normal.background = _texTabNormal;
            _tabNormalStyle.normal.textColor = new Color(0.78f, 0.83f, 0.91f);
            _tabNormalStyle.hover.background = _texTabHover;
            _tabNormalStyle.hover.textColor = Color.white;
            _tabNormalStyle.active.background = _texTabActive;
            _tabNormalStyle.active.textColor = Color.white;

            _tabActiveStyle = new GUIStyle(_tabNormalStyle) { fontStyle = FontStyle.Bold };
            SetAllStateBackgrounds(_tabActiveStyle, _texTabActive, Color.white);

            _sidebarStyle = new GUIStyle(GUI.skin.box) { padding = new RectOffset(8, 8, 8, 8), margin = new RectOffset(0, 0, 0, 0) };
            SetAllStateBackgrounds(_sidebarStyle, _texSidebarBg, Color.white);

            _sidebarTitleStyle = new GUIStyle(GUI.skin.label) { font = uiFont, fontSize = Mathf.Max(10, fs - 2), fontStyle = FontStyle.Bold, alignment = TextAnchor.MiddleLeft, padding = new RectOffset(4, 4, 2, 2) };
            _sidebarTitleStyle.normal.textColor = new Color(0.56f, 0.72f, 0.92f); // Subtext1

            _sidebarBtnNormalStyle = new GUIStyle(GUI.skin.button) { font = uiFont, fontSize = fs, fontStyle = FontStyle.Normal, alignment = TextAnchor.MiddleLeft, padding = new RectOffset(10, 8, 4, 4), margin = new RectOffset(0, 0, 0, 0) };
            _sidebarBtnNormalStyle.normal.background = _texTabNormal;
            _sidebarBtnNormalStyle.normal.textColor = new Color(0.80f, 0.85f, 0.93f); // SubText0
            _sidebarBtnNormalStyle.hover.background = _texTabHover;
            _sidebarBtnNormalStyle.hover.textColor = Color.white;
            _sidebarBtnNormalStyle.active.background = _texTabActive;
            _sidebarBtnNormalStyle.active.textColor = Color.white;

            _sidebarBtnActiveStyle = new GUIStyle(_sidebarBtnNormalStyle) { fontStyle = FontStyle.Bold };
            SetAllStateBackgrounds(_sidebarBtnActiveStyle, _texTabActive, Color.white);

            _buttonStyle = new GUIStyle(GUI.skin.button) { font = uiFont, fontSize = Mathf.Max(11, fs - 1), alignment = TextAnchor.MiddleCenter, padding = new RectOffset(7, 7, 2, 2) };
            _buttonStyle.normal.background = _texButtonNormal;
            _buttonStyle.normal.textColor = new Color(0.94f, 0.96f, 0.99f);
            _buttonStyle.hover.background = _texButtonHover;
            _buttonStyle.hover.textColor = Color.white;
            _buttonStyle.active.background = _texButtonActive;
            _buttonStyle.active.textColor = Color.white;

            // Built from _buttonStyle after that style's fields are set, so it inherits padding
            // and alignment but uses the full font size and its own backgrounds.
            _primaryButtonStyle = new GUIStyle(_buttonStyle) { fontSize = fs, fontStyle = FontStyle.Bold };
            _primaryButtonStyle.normal.background = _texPrimaryBtnNormal;
            _primaryButtonStyle.normal.textColor = Color.white;
            _primaryButtonStyle.hover.background = _texPrimaryBtnHover;
            _primaryButtonStyle.hover.textColor = Color.white;
            _primaryButtonStyle.active.background = _texTabActive;
            _primaryButtonStyle.active.textColor = Color.white;

            // Copies the primary style, so only its backgrounds differ.
            _presetTestButtonStyle = new GUIStyle(_primaryButtonStyle);
            _presetTestButtonStyle.normal.background = _texPresetTestNormal;
            _presetTestButtonStyle.hover.background = _texPresetTestHover;
            _presetTestButtonStyle.active.background = _texPresetTestHover;

            _dangerButtonStyle = new GUIStyle(_buttonStyle) { fontStyle = FontStyle.Bold };
            _dangerButtonStyle.normal.background = _texDangerNormal;
            _dangerButtonStyle.normal.textColor = Color.white;
            _dangerButtonStyle.hover.background = _texDangerHover;
            _dangerButtonStyle.hover.textColor = Color.white;
            _dangerButtonStyle.active.background = _texDangerHover;
            _dangerButtonStyle.active.textColor = Color.white;

            _selectedOptionStyle = new GUIStyle(_buttonStyle) { fontStyle = FontStyle.Bold };
            SetAllStateBackgrounds(_selectedOptionStyle, _texTabActive, Color.white);

            _closeButtonStyle = new GUIStyle(_buttonStyle) { fontSize = fs + 2, fontStyle = FontStyle.Bold };
            _closeButtonStyle.normal.background = _texCloseNormal;
            _closeButtonStyle.hover.background = _texCloseHover;
            _closeButtonStyle.active.background = _texCloseHover;

            // Only text colours change here; the skin's checkbox images stay. onNormal colours the
            // label of a toggle that is on.
            _toggleStyle = new GUIStyle(GUI.skin.toggle) { font = uiFont, fontSize = fs, wordWrap = true, alignment = TextAnchor.MiddleLeft };
            _toggleStyle.normal.textColor = new Color(0.92f, 0.95f, 0.98f);
            _toggleStyle.onNormal.textColor = new Color(0.55f, 0.90f, 1.00f);
            _toggleStyle.hover.textColor = Color.white;
            _toggleStyle.onHover.textColor = Color.white;

            _statusBoxStyle = new GUIStyle(GUI.skin.box) { font = uiFont, fontSize = Mathf.Max(11, fs - 1), fontStyle = FontStyle.Bold, alignment = TextAnchor.MiddleLeft, padding = new RectOffset(10, 10, 4, 4), wordWrap = true };
            SetAllStateBackgrounds(_statusBoxStyle, _texStatusBg, new Color(0.68f, 0.96f, 0.78f));

            // The resize glyph keeps a fixed size of 12 whatever the font size setting is.
            _resizeGripStyle = new GUIStyle(GUI.skin.label) { font = uiFont, fontSize = 12, alignment = TextAnchor.LowerRight, padding = new RectOffset(0, 2, 0, 1) };
            _resizeGripStyle.normal.textColor = new Color(0.62f, 0.76f, 0.96f, 0.85f);

            _textFieldStyle = new GUIStyle(GUI.skin.textField) { font = uiFont, fontSize = Mathf.Max(11, fs - 1), alignment = TextAnchor.MiddleLeft, padding = new RectOffset(6, 6, 3, 3) };
            SetAllStateBackgrounds(_textFieldStyle, _texInputBg, new Color(0.95f, 0.97f, 1f));

            // The cache key is recorded last, so if building fails part way, the flag stays false
            // and the next event tries again.
            _styledFontSize = fs;
            _styledIsJapanese = jp;
            _stylesInitialized = true;
        }

        // バナー用の共通スタイル生成（カテゴリ3色を作るだけの軽量ヘルパー）
        private static GUIStyle CreateBannerStyle(Font uiFont, int fontSize, Texture2D bg, Color textColor)
        {
            // Banner text is two points smaller than the body font, never below 10, and wraps when
            // the banner is narrow.
            GUIStyle style = new GUIStyle(GUI.skin.box)
            {
                font = uiFont,
                fontSize = Mathf.Max(10, fontSize - 2),
                fontStyle = FontStyle.Bold,
                alignment = TextAnchor.MiddleLeft,
                padding = new RectOffset(8, 8, 3, 3),
                margin = new RectOffset(0, 0, 0, 1),
                wordWrap = true
            };
            SetAllStateBackgrounds(style, bg, textColor);
            return style;
        }

        private void EnsureTextures()
        {
            // Only _texWindowBg is checked, so the set is built once and rebuilt only after
            // DisposeTextures has nulled it.
            if (_texWindowBg != null) return;
            // Catppuccin Mocha 風の配色
            _texWindowBg = CreateSolidTexture(new Color(0.070f, 0.090f, 0.130f, 0.95f)); // Base
            // The backdrop is semi-transparent black, used only in full-screen mode to dim the
            // game behind the window.
            _texBackdrop = CreateSolidTexture(new Color(0f, 0f, 0f, 0.72f));
            _texSidebarBg = CreateSolidTexture(new Color(0.050f, 0.070f, 0.100f, 0.96f)); // Mantle
            // Pure white, so GUI.color alone decides the colour it is drawn in, as with the card
            // swatches.
            _texWhite = CreateSolidTexture(Color.white);

            _texCardBg = CreateSolidTexture(new Color(0.120f, 0.150f, 0.210f, 0.880f)); // Surface0
            _texHeaderBg = CreateSolidTexture(new Color(0.160f, 0.210f, 0.290f, 0.90f)); // Surface1

            // 状態バナーは 緑 / スカイ / 黄 / 赤 ベース（色温度差のみで表現）
            _texSafeBarBg = CreateSolidTexture(new Color(0.080f, 0.260f, 0.170f, 0.94f));
            _texQolBannerBg = CreateSolidTexture(new Color(0.090f, 0.210f, 0.300f, 0.86f));
            _texMildBannerBg = CreateSolidTexture(new Color(0.280f, 0.220f, 0.090f, 0.86f));
            _texHeavyBannerBg = CreateSolidTexture(new Color(0.300f, 0.110f, 0.140f, 0.86f));

            _texTooltipBg = CreateSolidTexture(new Color(0.090f, 0.120f, 0.180f, 0.94f));

            _texTabNormal = CreateSolidTexture(new Color(0.150f, 0.180f, 0.250f, 0.88f));
            _texTabHover = CreateSolidTexture(new Color(0.220f, 0.280f, 0.390f, 0.94f));
            _texTabActive = CreateSolidTexture(new Color(0.160f, 0.440f, 0.840f, 0.96f));
            _texTabAccentBar = CreateSolidTexture(new Color(0.450f, 0.840f, 1.000f, 1.00f)); // 左端アクセント（青）

            _texSubTabBarBg = CreateSolidTexture(new Color(0.090f, 0.110f, 0.160f, 0.90f));
            _texSubTabNormal = CreateSolidTexture(new Color(0.150f, 0.190f, 0.270f, 0.80f));
            _texSubTabActive = CreateSolidTexture(new Color(0.200f, 0.500f, 0.780f, 0.96f));

            _texButtonNormal = CreateSolidTexture(new Color(0.210f, 0.250f, 0.340f, 0.920f));
            _texButtonHover = CreateSolidTexture(new Color(0.280f, 0.350f, 0.480f, 0.96f));
            _texButtonActive = CreateSolidTexture(new Color(0.160f, 0.380f, 0.700f, 0.98f));

            _texPrimaryBtnNormal = CreateSolidTexture(new Color(0.160f, 0.450f, 0.760f, 0.94f));
            _texPrimaryBtnHover = CreateSolidTexture(new Color(0.220f, 0.540f, 0.880f, 0.98f));

            _texPresetTestNormal = CreateSolidTexture(new Color(0.420f, 0.260f, 0.640f, 0.94f));
            _texPresetTestHover = CreateSolidTexture(new Color(0.520f, 0.340f, 0.780f, 0.98f));

            _texDangerNormal = CreateSolidTexture(new Color(0.620f, 0.200f, 0.240f, 0.94f));
            _texDangerHover = CreateSolidTexture(new Color(0.780f, 0.260f, 0.300f, 0.98f));

            _texCloseNormal = CreateSolidTexture(new Color(0.550f, 0.180f, 0.220f, 0.92f));
            _texCloseHover = CreateSolidTexture(new Color(0.760f, 0.240f, 0.280f, 0.98f));

            _texSeparator = CreateSolidTexture(new Color(0.360f, 0.440f, 0.580f, 0.70f));
            _texSubSeparator = CreateSolidTexture(new Color(0.320f, 0.400f, 0.540f, 0.48f));

            _texStatusBg = CreateSolidTexture(new Color(0.10f, 0.28f, 0.20f, 0.90f));
            _texInputBg = CreateSolidTexture(new Color(0.060f, 0.080f, 0.120f, 0.96f));
        }

        private static Texture2D CreateSolidTexture(Color color)
        {
            // HideAndDontSave keeps the texture out of the scene and stops Unity from unloading it
            // as unused, so it must be destroyed explicitly; DisposeTextures does that.
            Texture2D tex = new Texture2D(1, 1, TextureFormat.RGBA32, false) { hideFlags = HideFlags.HideAndDontSave };
            tex.SetPixel(0, 0, color);
            // Apply uploads the pixel set by SetPixel. Without it, the texture would not show that
            // colour.
            tex.Apply();
            return tex;
        }

        private static void SetAllStateBackgrounds(GUIStyle style, Texture2D tex, Color textColor)
        {
            // All eight states share one background, so the element looks the same when hovered,
            // pressed, focused or on.
            style.normal.background = tex; style.hover.background = tex; style.active.background = tex;
            style.focused.background = tex; style.onNormal.background = tex; style.onHover.background = tex;
            style.onActive.background = tex; style.onFocused.background = tex;
            // Text colour is set only for the four non-"on" states; the on-states keep the text
            // colours of the copied skin style.
            style.normal.textColor = textColor; style.hover.textColor = textColor;
            style.active.textColor = textColor; style.focused.textColor = textColor;
        }

        private void DisposeTextures()
        {
            // Every texture from EnsureTextures is destroyed and its field set to null, so a later
            // EnsureTextures call would build a fresh set.
            DestroyTex(ref _texWindowBg); DestroyTex(ref _texBackdrop); DestroyTex(ref _texSidebarBg); DestroyTex(ref _texWhite);
            DestroyTex(ref _texCardBg); DestroyTex(ref _texHeaderBg); DestroyTex(ref _texSafeBarBg);
            DestroyTex(ref _texQolBannerBg); DestroyTex(ref _texMildBannerBg); DestroyTex(ref _texHeavyBannerBg); DestroyTex(ref _texTooltipBg);
            DestroyTex(ref _texTabNormal); DestroyTex(ref _texTabHover); DestroyTex(ref _texTabActive); DestroyTex(ref _texTabAccentBar);
            DestroyTex(ref _texSubTabBarBg); DestroyTex(ref _texSubTabNormal); DestroyTex(ref _texSubTabActive);
            DestroyTex(ref _texButtonNormal); DestroyTex(ref _texButtonHover); DestroyTex(ref _texButtonActive);
            DestroyTex(ref _texPrimaryBtnNormal); DestroyTex(ref _texPrimaryBtnHover); DestroyTex(ref _texPresetTestNormal); DestroyTex(ref _texPresetTestHover);
            DestroyTex(ref _texDangerNormal); DestroyTex(ref _texDangerHover);
            DestroyTex(ref _texCloseNormal); DestroyTex(ref _texCloseHover);
            DestroyTex(ref _texSeparator); DestroyTex(ref _texSubSeparator);
            DestroyTex(ref _texStatusBg); DestroyTex(ref _texInputBg);
        }

        private static void DestroyTex(ref Texture2D tex)
        {
            // Object.Destroy takes effect at the end of the frame, but the field is nulled at
            // once, so nothing here draws with the texture again.
            if (tex != null) { UnityEngine.Object.Destroy(tex); tex = null; }
        }
    }
}
