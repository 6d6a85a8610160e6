/*
 * Tests of the mod's jobs, run through the example as the game would join it: the add-on is
 * loaded, HarmonyPatches' static constructor applies the patches, and the two windows are drawn.
 */
using System;
using System.IO;
using System.Linq;
using HarmonyLib;
using IsekaiLeveling.ChineseSimplified;
using IsekaiLeveling.UI;
using Xunit;

namespace IsekaiLeveling.ChineseSimplified.Tests
{
    /// <summary>
    /// Starts the mod once with sample keyed data and keeps everything it logged and drew.
    /// </summary>
    public class Started
    {
        public readonly string[] Lines;

        public Started()
        {
            string keyed = Path.Combine(Path.GetTempPath(), $"keyed-{Guid.NewGuid()}.xml");
            File.WriteAllText(keyed,
                "<LanguageData><Isekai_Class_Knight>骑士</Isekai_Class_Knight>"
                + "<Isekai_Class_Tier>wrong</Isekai_Class_Tier>"
                + "<Isekai_StatPanel_Max_HP_x_15>最大生命值 x 1.5</Isekai_StatPanel_Max_HP_x_15>"
                + "<Strength>力量</Strength></LanguageData>");
            var output = new StringWriter();
            var console = Console.Out;
            Console.SetOut(output);
            try
            {
                Assert.Equal(0, Program.Main(new[] { "--keyed", keyed, "Knight",
                    "Wrath of the Fallen — ACTIVE: Melee Damage +20%",
                    "Tier 1 — Allocate Warlord's Path nodes to unlock" }));
            }
            finally
            {
                Console.SetOut(console);
                File.Delete(keyed);
            }
            Lines = output.ToString().Split(Environment.NewLine);
        }

        public string[] Section(string header)
            => Lines.SkipWhile(l => !l.Contains(header)).Skip(1).TakeWhile(l => l != "" && !l.StartsWith("──")).ToArray();
    }

    public class ModTests : IClassFixture<Started>
    {
        readonly Started started;

        public ModTests(Started started)
        {
            this.started = started;
        }

        [Fact]
        public void StartAppliesTheFourTranspilers()
        {
            Assert.Contains("[IsekaiLeveling CN] Harmony patches loaded OK", started.Lines);
            foreach (var method in new[] {
                typeof(Window_SkillTree).GetMethod("DrawClassPanel"),
                typeof(ITab_IsekaiStats).GetMethod("DrawStatPanel"),
                typeof(ITab_IsekaiStats).GetMethod("FillTabVanilla"),
                typeof(ITab_IsekaiStats).GetMethod("DrawVanillaGimmick") })
                Assert.Equal("BradeVel.IsekaiLeveling.ChineseSimplified",
                    Harmony.GetPatchInfo(method).Transpilers.Single().owner);
        }

        [Fact]
        public void ClassPanelDrawsChinese()
        {
            Assert.Equal(new[] { "职业被动", "骑士", "陨落之怒 — 激活： 近战伤害 +20%", "阶 1 — 分配督军之道节点以解锁" },
                started.Section("DrawClassPanel"));
        }

        [Fact]
        public void StatsTabDrawsChineseThroughAllThreeMethods()
        {
            // DrawStatPanel draws the first two lines, FillTabVanilla the third, DrawVanillaGimmick the rest.
            Assert.Equal(new[] { "职业：", "骑士", "陨落之怒 — 激活： 近战伤害 +20%", "阶 1 — 分配督军之道节点以解锁" },
                started.Section("FillTabVanilla"));
        }

        [Theory]
        [InlineData("CLASS PASSIVE", "职业被动")]                 // exact table
        [InlineData("Tier", "阶")]                              // exact table wins over a keyed entry
        [InlineData("Knight", "骑士")]                          // Isekai_Class_ key
        [InlineData("Max HP [x] 1.5", "最大生命值 x 1.5")]        // normalized Isekai_StatPanel_ key
        [InlineData("Pack Alpha (x) Counter Strike", "兽群首领 (x) Counter Strike")] // only the leading gimmick name
        [InlineData("Strength", "力量")]                        // raw text as key
        [InlineData("Unknown", "Unknown")]
        [InlineData("", "")]
        [InlineData(null, null)]
        public void TranslateClassLabelTriesEachStepInOrder(string text, string expected)
        {
            Assert.Equal(expected, TranspilerHelper.TranslateClassLabel(text));
        }

        [Fact]
        public void AllocatePartOfAGimmickLineIsTranslated()
        {
            Assert.Equal("阶 1 — 分配督军之道节点以解锁",
                TranspilerHelper.TranslateClassLabel("Tier 1 — Allocate Warlord's Path nodes to unlock"));
        }
    }
}
