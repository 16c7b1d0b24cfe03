// Extension methods for the two Harmony calls that the plug-in names differently from
// Lib.Harmony 2.4.3; both hand on to Lib.Harmony, which does the patching.
using System;
using HarmonyLib;

public static class HarmonyExtensions
{
    /// <summary>Applies the patches that one annotated class declares.</summary>
    public static void PatchAll(this Harmony harmony, Type type) => harmony.CreateClassProcessor(type).Patch();

    /// <summary>Removes every patch that this Harmony id applied.</summary>
    public static void UnpatchSelf(this Harmony harmony) => harmony.UnpatchAll(harmony.Id);
}
