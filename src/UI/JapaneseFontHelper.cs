/*
 * Builds and caches one dynamic OS font for Japanese text, or returns null so callers fall back to
 * Unity's default font. EnsureFont is the entry point, and its one-argument overload takes the
 * language choice from Localization.IsJapanese. A cached font is reused while both the Japanese
 * flag and the size stay the same. Any change destroys the old font before a new one is built, and
 * Dispose releases the font and clears that cache key.
 */
using System.Collections.Generic;
using UnityEngine;

namespace CloverPitAllInOne.UI;

public static class JapaneseFontHelper
{
    public static Font? LoadedFont { get; private set; }
    public static string LoadedFontSummary { get; private set; } = "Default";

    /// <summary>
    /// A value of -1 marks that no size is cached, and Dispose resets it to -1.
    /// </summary>
    private static int _loadedFontSize = -1;
    private static bool _loadedForJapanese;

    /// <summary>
    /// The order sets priority, because the filtered list keeps this order. For example, if only Yu
    /// Gothic and MS Gothic are installed, the array becomes [Yu Gothic, MS Gothic] and the summary
    /// reports Yu Gothic.
    /// </summary>
    private static readonly string[] PreferredJapaneseFontNames =
    {
        "Meiryo UI",
        "Meiryo",
        "Yu Gothic UI",
        "Yu Gothic",
        "Noto Sans CJK JP",
        "Noto Sans JP",
        "BIZ UDGothic",
        "MS PGothic",
        "MS Gothic"
    };

    public static Font? EnsureFont(int fontSize, BepInEx.Logging.ManualLogSource? logger = null)
    {
        return EnsureFont(fontSize, Localization.IsJapanese, logger);
    }

    public static Font? EnsureFont(int fontSize, bool useJapaneseFont, BepInEx.Logging.ManualLogSource? logger = null)
    {
        // The non-Japanese path always returns null and frees any cached font, so Unity's default
        // font is used.
        if (!useJapaneseFont)
        {
            // Clear cached Japanese OS font so Unity falls back to the default Arial font cleanly
            if (LoadedFont != null)
            {
                UnityEngine.Object.Destroy(LoadedFont);
                LoadedFont = null;
            }
            _loadedFontSize = fontSize;
            _loadedForJapanese = false;
            LoadedFontSummary = "Unity Default";
            return null;
        }

        // Return cached font only when both language (Japanese) and font size match
        if (LoadedFont != null && _loadedForJapanese && _loadedFontSize == fontSize)
        {
            return LoadedFont;
        }

        if (LoadedFont != null)
        {
            UnityEngine.Object.Destroy(LoadedFont);
            LoadedFont = null;
        }

        try
        {
            var installed = Font.GetOSInstalledFontNames();
            // Names are compared case-insensitively, so an installed "meiryo ui" still matches
            // "Meiryo UI".
            var installedSet = new HashSet<string>(installed, System.StringComparer.OrdinalIgnoreCase);
            var available = new List<string>();

            foreach (var name in PreferredJapaneseFontNames)
            {
                if (installedSet.Contains(name))
                {
                    available.Add(name);
                }
            }

            // LoadedFont stays null on this path, so the cache check fails and every later
            // Japanese call scans the installed fonts again.
            if (available.Count == 0)
            {
                _loadedFontSize = fontSize;
                _loadedForJapanese = true;
                LoadedFontSummary = "Fallback (Unity Default)";
                logger?.LogWarning("No Japanese OS font found; falling back to Unity default font.");
                return null;
            }

            LoadedFont = Font.CreateDynamicFontFromOSFont(available.ToArray(), fontSize);
            if (LoadedFont != null)
            {
                // HideAndDontSave also stops unused-asset unloading from freeing the font, which
                // is why every replacement path and Dispose destroy it explicitly.
                LoadedFont.hideFlags = HideFlags.HideAndDontSave;
                _loadedFontSize = fontSize;
                _loadedForJapanese = true;
                LoadedFontSummary = available[0];
                logger?.LogInfo($"Loaded Japanese OS font: {LoadedFontSummary} (size: {fontSize})");
            }
            else
            {
                _loadedFontSize = fontSize;
                _loadedForJapanese = true;
                LoadedFontSummary = "Fallback (Unity Default)";
                logger?.LogWarning("OS font creation returned null; using Unity default font.");
            }
        }
        catch (System.Exception ex)
        {
            // LoadedFont is null when this handler runs, so the method returns null and the caller
            // gets the default font.
            _loadedFontSize = fontSize;
            _loadedForJapanese = true;
            LoadedFontSummary = "Fallback (Error)";
            logger?.LogWarning("Exception while loading OS font: " + ex.Message);
        }

        return LoadedFont;
    }

    public static void Dispose()
    {
        // The cache key is only reset when a font exists; on the non-Japanese path it already
        // holds the last size and false.
        if (LoadedFont != null)
        {
            UnityEngine.Object.Destroy(LoadedFont);
            LoadedFont = null;
            _loadedFontSize = -1;
            _loadedForJapanese = false;
        }
    }
}
