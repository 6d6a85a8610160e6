/*
 * Applies the shared label transpiler to three drawing methods of the add-on's stats tab, so every
 * Rect-and-string Label call in their bodies shows translated text. Each target is found by
 * reflection at patch time, and the add-on's own types are resolved by name to build parameter
 * lists. The first and third lookups return null when any needed type is missing; the second
 * checks only the assembly.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Reflection.Emit;
using HarmonyLib;
using RimWorld;
using Verse;

namespace IsekaiLeveling.ChineseSimplified
{
    // ══════════════════════════════════════════════════════════════════
    // 补丁 2：ITab_IsekaiStats.DrawStatPanel — 职业名行
    // ══════════════════════════════════════════════════════════════════
    [HarmonyPatch]
    public static class Patch_ITabIsekaiStats_DrawStatPanel
    {
        /// <summary>
        /// The parameter list must match exactly: Rect, Pawn, the add-on's component type, then two
        /// floats, in that order.
        /// </summary>
        static MethodBase TargetMethod()
        {
            var asm = HarmonyPatches.FindIsekaiAssembly();
            if (asm == null) return null;
            var t = asm.GetType("IsekaiLeveling.UI.ITab_IsekaiStats");
            if (t == null) return null;
            var componentType = asm.GetType("IsekaiLeveling.IsekaiComponent");
            if (componentType == null) return null;
            var rectType = Type.GetType("UnityEngine.Rect, UnityEngine", false);
            return AccessTools.Method(t, "DrawStatPanel",
                new Type[] { rectType, typeof(Pawn), componentType, typeof(float), typeof(float) });
        }

        [HarmonyTranspiler]
        public static IEnumerable<CodeInstruction> Transpiler(IEnumerable<CodeInstruction> instructions)
            => HarmonyPatches.TranspileWidgetsLabel(instructions);
    }

    // ══════════════════════════════════════════════════════════════════
    // 补丁 3：ITab_IsekaiStats.FillTabVanilla — sr.Gimmick text
    // ══════════════════════════════════════════════════════════════════
    [HarmonyPatch]
    public static class Patch_ITabIsekaiStats_FillTabVanilla
    {
        static MethodBase TargetMethod()
        {
            var asm = HarmonyPatches.FindIsekaiAssembly();
            if (asm == null) return null;
            var t = asm.GetType("IsekaiLeveling.UI.ITab_IsekaiStats");
            // Looked up by name alone, with no parameter types, unlike the other two targets.
            return AccessTools.Method(t, "FillTabVanilla");
        }

        [HarmonyTranspiler]
        public static IEnumerable<CodeInstruction> Transpiler(IEnumerable<CodeInstruction> instructions)
            => HarmonyPatches.TranspileWidgetsLabel(instructions);
    }

    // ══════════════════════════════════════════════════════════════════
    // 补丁 4：ITab_IsekaiStats.DrawVanillaGimmick — gimmick 描述
    // ══════════════════════════════════════════════════════════════════
    [HarmonyPatch]
    public static class Patch_ITabIsekaiStats_DrawVanillaGimmick
    {
        static MethodBase TargetMethod()
        {
            var asm = HarmonyPatches.FindIsekaiAssembly();
            if (asm == null) return null;
            var t = asm.GetType("IsekaiLeveling.UI.ITab_IsekaiStats");
            if (t == null) return null;
            var componentType  = asm.GetType("IsekaiLeveling.IsekaiComponent");
            var gimmickType    = asm.GetType("IsekaiLeveling.SkillTree.ClassGimmickType");
            if (componentType == null || gimmickType == null) return null;
            var rectType = Type.GetType("UnityEngine.Rect, UnityEngine", false);
            // The last parameter is a by-reference float, so MakeByRefType is required for the
            // signature to match.
            return AccessTools.Method(t, "DrawVanillaGimmick",
                new Type[] { rectType, typeof(Pawn), componentType, gimmickType, typeof(float).MakeByRefType() });
        }

        /// <summary>
        /// Only Label calls in this method's own body are rewritten; text drawn by methods it calls
        /// is translated only if those methods are patched as well.
        /// </summary>
        [HarmonyTranspiler]
        public static IEnumerable<CodeInstruction> Transpiler(IEnumerable<CodeInstruction> instructions)
            => HarmonyPatches.TranspileWidgetsLabel(instructions);
    }
}
