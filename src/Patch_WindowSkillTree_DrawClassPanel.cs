/*
 * Sends the text of each Rect-and-string Label call in the skill tree window's DrawClassPanel
 * through the translator before it is drawn.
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
    // 补丁 1：Window_SkillTree.DrawClassPanel — 职业名 + 被动标题/描述
    // ══════════════════════════════════════════════════════════════════
    [HarmonyPatch]
    public static class Patch_WindowSkillTree_DrawClassPanel
    {
        /// <summary>
        /// Returns null when the add-on's assembly or window type is missing; the lookup requires a
        /// single Rect parameter, so overloads with other parameters are not matched.
        /// </summary>
        static MethodBase TargetMethod()
        {
            var asm = HarmonyPatches.FindIsekaiAssembly();
            if (asm == null) return null;
            var t = asm.GetType("IsekaiLeveling.UI.Window_SkillTree");
            if (t == null) return null;
            var rectType = Type.GetType("UnityEngine.Rect, UnityEngine", false);
            return AccessTools.Method(t, "DrawClassPanel", new Type[] { rectType });
        }

        [HarmonyTranspiler]
        public static IEnumerable<CodeInstruction> Transpiler(IEnumerable<CodeInstruction> instructions)
            => HarmonyPatches.TranspileWidgetsLabel(instructions);
    }
}
