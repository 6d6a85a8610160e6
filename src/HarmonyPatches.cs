/*
 * Applies every Harmony patch in this assembly at game start and provides two helpers that the
 * patch classes share. Each patch's TargetMethod calls FindIsekaiAssembly to locate the add-on,
 * and each transpiler hands its instructions to TranspileWidgetsLabel, which routes label text
 * through the translator before drawing.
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
    // 初始化补丁
    // ══════════════════════════════════════════════════════════════════
    [StaticConstructorOnStartup]
    public static class HarmonyPatches
    {
        /// <summary>
        /// StaticConstructorOnStartup runs this once on load; any exception from patching is caught
        /// and logged, so it does not escape the static constructor.
        /// </summary>
        static HarmonyPatches()
        {
            try
            {
                var harmony = new Harmony("BradeVel.IsekaiLeveling.ChineseSimplified");
                harmony.PatchAll(Assembly.GetExecutingAssembly());
                Log.Message("[IsekaiLeveling CN] Harmony patches loaded OK");
            }
            catch (Exception ex)
            {
                Log.Error($"[IsekaiLeveling CN] Harmony init failed: {ex}");
            }
        }

        // ──────────────────────────────────────────────────────────────
        // 查找 IsekaiLeveling 程序集
        // ──────────────────────────────────────────────────────────────
        internal static Assembly FindIsekaiAssembly()
        {
            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                // The simple assembly name must match exactly; when the add-on is not loaded, this
                // returns null, and the TargetMethods pass that null on.
                if (asm.GetName().Name == "IsekaiLeveling")
                    return asm;
            }
            return null;
        }

        // ──────────────────────────────────────────────────────────────
        // 通用 Transpiler：把 Widgets.Label 调用包装为 TranslateClassLabel → Widgets.Label
        // ──────────────────────────────────────────────────────────────
        internal static IEnumerable<CodeInstruction> TranspileWidgetsLabel(IEnumerable<CodeInstruction> instructions)
        {
            foreach (var i in instructions)
            {
                if (i.opcode == OpCodes.Call && i.operand is MethodInfo m
                    && m.Name == "Label" && m.GetParameters().Length == 2
                    && m.GetParameters()[0].ParameterType.FullName == "UnityEngine.Rect"
                    && m.GetParameters()[1].ParameterType == typeof(string))
                {
                    // Before Label runs, the string sits on top of the stack with the Rect beneath
                    // it, so this call consumes the string and pushes the translated one back.
                    // Branches that jumped to Label now land on this call, so every path translates.
                    yield return new CodeInstruction(OpCodes.Call, TranspilerHelper.TranslateMethod).MoveLabelsFrom(i);
                }

                yield return i;
            }
        }
    }
}
