/*
 * Makes the game's own input queries report nothing while the mod menu blocks game input, using
 * Harmony prefixes that replace the result of each Panik.Controls getter and skip the original.
 * Two shared checks decide when. Mouse buttons are muted when the menu blocks input or the pointer
 * is over the quick bar. Keyboard, joystick, action and all axis queries are muted only by the
 * menu flag. ConsolePrompt.Update and SeedMenuScript.Update are skipped outright under the menu
 * flag, and in every prefix a failing check is logged and lets the original run instead of muting
 * input.
 */
using System;
using HarmonyLib;

namespace CloverPitAllInOne.Patches
{
    /// <summary>
    /// The outer class carries no HarmonyPatch attribute itself; PatchManager applies its three
    /// nested classes together as the InputBlock module.
    /// </summary>
    internal static class InputBlockPatches
    {
        /// <summary>
        /// True while the menu blocks input, or while the pointer is on the quick bar even with the
        /// menu closed. For example, with the menu closed and the pointer over the quick bar, this
        /// gives true, so a click there does not also reach the game. It is used only by the three
        /// mouse-button prefixes.
        /// </summary>
        private static bool ShouldBlockMouseButtons()
        {
            return UI.ModMenuUI.IsBlockingGameInput || Features.Tab1RuntimeController.IsMouseOverQuickBar;
        }

        /// <summary>
        /// Menu flag alone. Every prefix other than the mouse-button ones uses it, including the
        /// mouse-axis ones, so pointer motion still reaches the game while it hovers the quick bar.
        /// </summary>
        private static bool ShouldBlockAllGameInput()
        {
            return UI.ModMenuUI.IsBlockingGameInput;
        }

        /// <summary>
        /// Each prefix targets one Panik.Controls getter, and its Type array selects the overload
        /// by parameter types. The getters' arguments are never read; only the result is replaced.
        /// Setting __result and returning false makes Harmony skip the original and hand that value
        /// to the caller.
        /// </summary>
        [HarmonyPatch(typeof(Panik.Controls))]
        internal static class PanikControlsBlockPatch
        {
            /// <summary>
            /// Pressed reads false while blocked, so a click made over the menu or the quick bar
            /// does not register as a game press.
            /// </summary>
            [HarmonyPrefix]
            [HarmonyPatch("MouseButton_PressedGet", new Type[] { typeof(Panik.Controls.PlayerExt), typeof(Panik.Controls.MouseElement) })]
            private static bool MouseButton_PressedGet_Prefix(ref bool __result)
            {
                try
                {
                    if (ShouldBlockMouseButtons())
                    {
                        __result = false;
                        return false;
                    }
                }
                catch (Exception ex)
                {
                    Plugin.Log?.LogError($"[InputBlock] {ex}");
                }
                return true;
            }

            /// <summary>
            /// Released follows the same mouse-button rule as Pressed. If the button went down
            /// before blocking began and comes up while blocked, the game does not see that
            /// release.
            /// </summary>
            [HarmonyPrefix]
            [HarmonyPatch("MouseButton_ReleasedGet", new Type[] { typeof(Panik.Controls.PlayerExt), typeof(Panik.Controls.MouseElement) })]
            private static bool MouseButton_ReleasedGet_Prefix(ref bool __result)
            {
                try
                {
                    if (ShouldBlockMouseButtons())
                    {
                        __result = false;
                        return false;
                    }
                }
                catch (Exception ex)
                {
                    Plugin.Log?.LogError($"[InputBlock] {ex}");
                }
                return true;
            }

            /// <summary>
            /// Hold reports false for as long as the check holds, so a drag that moves onto the
            /// quick bar reads as not held from that point on.
            /// </summary>
            [HarmonyPrefix]
            [HarmonyPatch("MouseButton_HoldGet", new Type[] { typeof(Panik.Controls.PlayerExt), typeof(Panik.Controls.MouseElement) })]
            private static bool MouseButton_HoldGet_Prefix(ref bool __result)
            {
                try
                {
                    if (ShouldBlockMouseButtons())
                    {
                        __result = false;
                        return false;
                    }
                }
                catch (Exception ex)
                {
                    Plugin.Log?.LogError($"[InputBlock] {ex}");
                }
                return true;
            }

            /// <summary>
            /// Mouse axes return 0 rather than false. Unlike the mouse buttons, they follow only
            /// the menu flag, so hovering the quick bar alone leaves axis values untouched.
            /// </summary>
            [HarmonyPrefix]
            [HarmonyPatch("MouseAxis_ValueGet", new Type[] { typeof(Panik.Controls.PlayerExt), typeof(Panik.Controls.MouseElement) })]
            private static bool MouseAxis_ValueGet_Prefix(ref float __result)
            {
                try
                {
                    if (ShouldBlockAllGameInput())
                    {
                        __result = 0f;
                        return false;
                    }
                }
                catch (Exception ex)
                {
                    Plugin.Log?.LogError($"[InputBlock] {ex}");
                }
                return true;
            }

            /// <summary>
            /// The previous-frame value is zeroed along with the current one, so any difference
            /// between the two is 0 while blocked.
            /// </summary>
            [HarmonyPrefix]
            [HarmonyPatch("MouseAxis_ValuePreviousGet", new Type[] { typeof(Panik.Controls.PlayerExt), typeof(Panik.Controls.MouseElement) })]
            private static bool MouseAxis_ValuePreviousGet_Prefix(ref float __result)
            {
                try
                {
                    if (ShouldBlockAllGameInput())
                    {
                        __result = 0f;
                        return false;
                    }
                }
                catch (Exception ex)
                {
                    Plugin.Log?.LogError($"[InputBlock] {ex}");
                }
                return true;
            }

            /// <summary>
            /// Keyboard getters take a KeyboardElement but use only the menu flag, so keys still
            /// reach the game while the pointer is over the quick bar with the menu closed.
            /// </summary>
            [HarmonyPrefix]
            [HarmonyPatch("KeyboardButton_PressedGet", new Type[] { typeof(Panik.Controls.PlayerExt), typeof(Panik.Controls.KeyboardElement) })]
            private static bool KeyboardButton_PressedGet_Prefix(ref bool __result)
            {
                try
                {
                    if (ShouldBlockAllGameInput())
                    {
                        __result = false;
                        return false;
                    }
                }
                catch (Exception ex)
                {
                    Plugin.Log?.LogError($"[InputBlock] {ex}");
                }
                return true;
            }

            /// <summary>
            /// On an exception, the error is logged with the [InputBlock] tag and true is returned,
            /// so the original getter runs and the key reads normally.
            /// </summary>
            [HarmonyPrefix]
            [HarmonyPatch("KeyboardButton_ReleasedGet", new Type[] { typeof(Panik.Controls.PlayerExt), typeof(Panik.Controls.KeyboardElement) })]
            private static bool KeyboardButton_ReleasedGet_Prefix(ref bool __result)
            {
                try
                {
                    if (ShouldBlockAllGameInput())
                    {
                        __result = false;
                        return false;
                    }
                }
                catch (Exception ex)
                {
                    Plugin.Log?.LogError($"[InputBlock] {ex}");
                }
                return true;
            }

            /// <summary>
            /// Hold is false for every key while the menu is open; once the flag clears, the next
            /// call falls through to the original and reports the real state.
            /// </summary>
            [HarmonyPrefix]
            [HarmonyPatch("KeyboardButton_HoldGet", new Type[] { typeof(Panik.Controls.PlayerExt), typeof(Panik.Controls.KeyboardElement) })]
            private static bool KeyboardButton_HoldGet_Prefix(ref bool __result)
            {
                try
                {
                    if (ShouldBlockAllGameInput())
                    {
                        __result = false;
                        return false;
                    }
                }
                catch (Exception ex)
                {
                    Plugin.Log?.LogError($"[InputBlock] {ex}");
                }
                return true;
            }

            /// <summary>
            /// Joystick buttons follow the same menu-only rule as the keyboard; the JoystickElement
            /// argument only selects this overload.
            /// </summary>
            [HarmonyPrefix]
            [HarmonyPatch("JoystickButton_PressedGet", new Type[] { typeof(Panik.Controls.PlayerExt), typeof(Panik.Controls.JoystickElement) })]
            private static bool JoystickButton_PressedGet_Prefix(ref bool __result)
            {
                try
                {
                    if (ShouldBlockAllGameInput())
                    {
                        __result = false;
                        return false;
                    }
                }
                catch (Exception ex)
                {
                    Plugin.Log?.LogError($"[InputBlock] {ex}");
                }
                return true;
            }

            /// <summary>
            /// Released stays false while blocked, matching Pressed and Hold so that all three
            /// joystick button states agree.
            /// </summary>
            [HarmonyPrefix]
            [HarmonyPatch("JoystickButton_ReleasedGet", new Type[] { typeof(Panik.Controls.PlayerExt), typeof(Panik.Controls.JoystickElement) })]
            private static bool JoystickButton_ReleasedGet_Prefix(ref bool __result)
            {
                try
                {
                    if (ShouldBlockAllGameInput())
                    {
                        __result = false;
                        return false;
                    }
                }
                catch (Exception ex)
                {
                    Plugin.Log?.LogError($"[InputBlock] {ex}");
                }
                return true;
            }

            /// <summary>
            /// The flag is rechecked on every call with nothing stored, so muting starts and ends
            /// on the first query after IsBlockingGameInput changes.
            /// </summary>
            [HarmonyPrefix]
            [HarmonyPatch("JoystickButton_HoldGet", new Type[] { typeof(Panik.Controls.PlayerExt), typeof(Panik.Controls.JoystickElement) })]
            private static bool JoystickButton_HoldGet_Prefix(ref bool __result)
            {
                try
                {
                    if (ShouldBlockAllGameInput())
                    {
                        __result = false;
                        return false;
                    }
                }
                catch (Exception ex)
                {
                    Plugin.Log?.LogError($"[InputBlock] {ex}");
                }
                return true;
            }

            /// <summary>
            /// The joystick axis reads 0 while blocked, the same neutral value the mouse and action
            /// axis prefixes use.
            /// </summary>
            [HarmonyPrefix]
            [HarmonyPatch("JoystickAxis_ValueGet", new Type[] { typeof(Panik.Controls.PlayerExt), typeof(Panik.Controls.JoystickElement) })]
            private static bool JoystickAxis_ValueGet_Prefix(ref float __result)
            {
                try
                {
                    if (ShouldBlockAllGameInput())
                    {
                        __result = 0f;
                        return false;
                    }
                }
                catch (Exception ex)
                {
                    Plugin.Log?.LogError($"[InputBlock] {ex}");
                }
                return true;
            }

            /// <summary>
            /// The previous joystick value is zeroed too, keeping it equal to the current reading
            /// during blocking.
            /// </summary>
            [HarmonyPrefix]
            [HarmonyPatch("JoystickAxis_ValuePreviousGet", new Type[] { typeof(Panik.Controls.PlayerExt), typeof(Panik.Controls.JoystickElement) })]
            private static bool JoystickAxis_ValuePreviousGet_Prefix(ref float __result)
            {
                try
                {
                    if (ShouldBlockAllGameInput())
                    {
                        __result = 0f;
                        return false;
                    }
                }
                catch (Exception ex)
                {
                    Plugin.Log?.LogError($"[InputBlock] {ex}");
                }
                return true;
            }

            /// <summary>
            /// Action getters take an InputAction and a bool; neither is read here, so every action
            /// is muted together regardless of which one is asked for.
            /// </summary>
            [HarmonyPrefix]
            [HarmonyPatch("ActionButton_PressedGet", new Type[] { typeof(Panik.Controls.PlayerExt), typeof(Panik.Controls.InputAction), typeof(bool) })]
            private static bool ActionButton_PressedGet_Prefix(ref bool __result)
            {
                try
                {
                    if (ShouldBlockAllGameInput())
                    {
                        __result = false;
                        return false;
                    }
                }
                catch (Exception ex)
                {
                    Plugin.Log?.LogError($"[InputBlock] {ex}");
                }
                return true;
            }

            /// <summary>
            /// No action release reaches the game while the menu flag is set, whichever action or
            /// bool argument is passed.
            /// </summary>
            [HarmonyPrefix]
            [HarmonyPatch("ActionButton_ReleasedGet", new Type[] { typeof(Panik.Controls.PlayerExt), typeof(Panik.Controls.InputAction), typeof(bool) })]
            private static bool ActionButton_ReleasedGet_Prefix(ref bool __result)
            {
                try
                {
                    if (ShouldBlockAllGameInput())
                    {
                        __result = false;
                        return false;
                    }
                }
                catch (Exception ex)
                {
                    Plugin.Log?.LogError($"[InputBlock] {ex}");
                }
                return true;
            }

            /// <summary>
            /// Hold is false for any action while blocked; the original runs again as soon as the
            /// flag is false.
            /// </summary>
            [HarmonyPrefix]
            [HarmonyPatch("ActionButton_HoldGet", new Type[] { typeof(Panik.Controls.PlayerExt), typeof(Panik.Controls.InputAction), typeof(bool) })]
            private static bool ActionButton_HoldGet_Prefix(ref bool __result)
            {
                try
                {
                    if (ShouldBlockAllGameInput())
                    {
                        __result = false;
                        return false;
                    }
                }
                catch (Exception ex)
                {
                    Plugin.Log?.LogError($"[InputBlock] {ex}");
                }
                return true;
            }

            /// <summary>
            /// The previous hold state is forced false along with the current one, so current and
            /// previous both read not held.
            /// </summary>
            [HarmonyPrefix]
            [HarmonyPatch("ActionButton_HoldPreviousGet", new Type[] { typeof(Panik.Controls.PlayerExt), typeof(Panik.Controls.InputAction), typeof(bool) })]
            private static bool ActionButton_HoldPreviousGet_Prefix(ref bool __result)
            {
                try
                {
                    if (ShouldBlockAllGameInput())
                    {
                        __result = false;
                        return false;
                    }
                }
                catch (Exception ex)
                {
                    Plugin.Log?.LogError($"[InputBlock] {ex}");
                }
                return true;
            }

            /// <summary>
            /// Action axes return 0f, the float counterpart of the false used by the button
            /// prefixes.
            /// </summary>
            [HarmonyPrefix]
            [HarmonyPatch("ActionAxis_GetValue", new Type[] { typeof(Panik.Controls.PlayerExt), typeof(Panik.Controls.InputAction), typeof(bool) })]
            private static bool ActionAxis_GetValue_Prefix(ref float __result)
            {
                try
                {
                    if (ShouldBlockAllGameInput())
                    {
                        __result = 0f;
                        return false;
                    }
                }
                catch (Exception ex)
                {
                    Plugin.Log?.LogError($"[InputBlock] {ex}");
                }
                return true;
            }

            /// <summary>
            /// The previous action axis value is also 0, keeping it equal to the current value
            /// while blocked.
            /// </summary>
            [HarmonyPrefix]
            [HarmonyPatch("ActionAxis_GetValuePrevious", new Type[] { typeof(Panik.Controls.PlayerExt), typeof(Panik.Controls.InputAction), typeof(bool) })]
            private static bool ActionAxis_GetValuePrevious_Prefix(ref float __result)
            {
                try
                {
                    if (ShouldBlockAllGameInput())
                    {
                        __result = 0f;
                        return false;
                    }
                }
                catch (Exception ex)
                {
                    Plugin.Log?.LogError($"[InputBlock] {ex}");
                }
                return true;
            }
        }

        /// <summary>
        /// Returning the negated menu flag skips ConsolePrompt.Update for every frame the menu
        /// blocks input, so none of its per-frame work runs then. An error returns true so that
        /// Update still runs.
        /// </summary>
        [HarmonyPatch(typeof(ConsolePrompt), "Update")]
        internal static class ConsolePromptInputBlockPatch
        {
            private static bool Prefix()
            {
                try { return !ShouldBlockAllGameInput(); }
                catch (Exception ex) { Plugin.Log?.LogError($"[InputBlock] ConsolePrompt: {ex}"); return true; }
            }
        }

        /// <summary>
        /// SeedMenuScript.Update gets the same treatment: it runs only when the menu is not
        /// blocking input, and it also runs when the check throws.
        /// </summary>
        [HarmonyPatch(typeof(SeedMenuScript), "Update")]
        internal static class SeedMenuInputBlockPatch
        {
            private static bool Prefix()
            {
                try { return !ShouldBlockAllGameInput(); }
                catch (Exception ex) { Plugin.Log?.LogError($"[InputBlock] SeedMenu: {ex}"); return true; }
            }
        }
    }
}
