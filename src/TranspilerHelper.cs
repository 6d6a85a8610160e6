/*
 * Holds the translator that patched Label calls pass their text through, along with its
 * English-to-Chinese tables. TranslateClassLabel tries five steps in order: an exact phrase table,
 * two game translation keys built from the text, piecewise replacement of known fragments, and the
 * raw text used as a key. It returns the first result that differs from its input, and otherwise
 * the input. TranslateMethod exposes it as a MethodInfo for the emitted calls.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using HarmonyLib;
using Verse;

namespace IsekaiLeveling.ChineseSimplified
{
    // ══════════════════════════════════════════════════════════════════
    // 辅助类：运行时翻译方法
    // ══════════════════════════════════════════════════════════════════
    public static class TranspilerHelper
    {
        /// <summary>
        /// Resolved once, when the type initializes; TranspileWidgetsLabel emits a call to this
        /// method before each matching Label.
        /// </summary>
        public static MethodInfo TranslateMethod
            = AccessTools.Method(typeof(TranspilerHelper), nameof(TranslateClassLabel));

        // ── 精确匹配词典（最高优先级，跳过所有其他逻辑）───────────────
        static Dictionary<string, string> _quickTranslate = new Dictionary<string, string>
        {
            { "CLASS PASSIVE",                         "职业被动" },
            { "No class assigned",                     "未分配职业" },
            { "Reach D rank (Lv11) to unlock",         "达到D阶（11级）后解锁" },
            { "Allocate Warlord's Path nodes to unlock",        "分配督军之道节点以解锁" },
            { "Allocate Archmage's Path nodes to unlock",       "分配大法师之路节点以解锁" },
            { "Allocate Sanctuary's Vow nodes to unlock",       "分配圣殿誓言节点以解锁" },
            { "Allocate Ascetic Path nodes to unlock",          "分配苦修之道节点以解锁" },
            { "Allocate Hawkeye Path nodes to unlock",          "分配鹰眼之路节点以解锁" },
            { "Allocate Centerpoint Path nodes to unlock",      "分配中心点之路节点以解锁" },
            { "Allocate Rally Path nodes to unlock",            "分配振奋之道节点以解锁" },
            { "Allocate Mastercraft Path nodes to unlock",      "分配大师工艺之路节点以解锁" },
            { "Allocate Unyielding Path nodes to unlock",       "分配不屈之道节点以解锁" },
            { "Allocate Blood Frenzy Path nodes to unlock",     "分配血怒狂乱之道节点以解锁" },
            { "Allocate Discovery Path nodes to unlock",        "分配发现之道节点以解锁" },
            { "Allocate Pack Alpha Path nodes to unlock",       "分配兽群首领之道节点以解锁" },
            { "[Not unlocked]",                         "[未解锁]" },
            { "Tier",                                  "阶" },
            { "ACTIVE:",                               "激活：" },
            { "Inactive",                              "未激活" },
            { "triggers below",                        "低于阈值触发" },
            { "triggers above",                        "高于阈值触发" },
            { "At threshold → up to",                  "达到阈值时 → 最高" },
            { "Melee Damage",                          "近战伤害" },
            { "Psychic Sensitivity",                   "灵能敏感度" },
            { "Pawn Class :",                          "职业：" },
            { "Class Selection",                       "选择职业" },
        };

        // ── gimmick 描述词段词典（用于 ITab_IsekaiStats 的动态字符串）──
        // 这些是嵌入在动态生成的描述文本中的英文词段
        static string[] _gimmickEn = {
            "Wrath of the Fallen", "Arcane Overflow", "Divine Retribution",
            "Inner Calm", "Predator Focus", "Counter Strike", "Rallying Presence",
            "Masterwork Insight", "Unyielding Spirit", "Blood Frenzy",
            "Eureka Synthesis", "Pack Alpha"
        };
        /// <summary>
        /// Paired with _gimmickEn by index, so both arrays must keep the same length and order;
        /// _gimmickEn[i] is replaced by _gimmickCn[i].
        /// </summary>
        static string[] _gimmickCn = {
            "陨落之怒", "奥术溢出", "神圣惩戒",
            "内心平静", "掠食者专注", "反击", "振奋人心",
            "匠心洞见", "不屈意志", "血怒狂乱",
            "顿悟合成", "兽群首领"
        };

        // ── Path 名词典 ───────────────────────────────────────────────
        static string[] _pathEn = {
            "Warlord's Path", "Archmage's Path", "Sanctuary's Vow",
            "Ascetic Path", "Hawkeye Path", "Centerpoint Path",
            "Rally Path", "Mastercraft Path", "Unyielding Path",
            "Blood Frenzy Path", "Discovery Path", "Pack Alpha Path"
        };
        /// <summary>
        /// Paired with _pathEn by index in the same way.
        /// </summary>
        static string[] _pathCn = {
            "督军之道", "大法师之路", "圣殿誓言",
            "苦修之道", "鹰眼之路", "中心点之路",
            "振奋之道", "大师工艺之路", "不屈之道",
            "血怒狂乱之道", "发现之道", "兽群首领之道"
        };

        // ──────────────────────────────────────────────────────────────
        // 核心翻译方法
        // ──────────────────────────────────────────────────────────────
        public static string TranslateClassLabel(string text)
        {
            // Null and empty strings are returned unchanged, so the Label call draws them as
            // before.
            if (string.IsNullOrEmpty(text)) return text;

            // 1. 快速精确匹配
            if (_quickTranslate.TryGetValue(text, out var quick))
                return quick;

            // 2. LanguageData 精确匹配（子类名）
            string classKey = "Isekai_Class_" + text;
            // A result equal to the key is treated as a missing entry; for example, text "Foo" is
            // looked up as "Isekai_Class_Foo".
            string classText = Translator.Translate(classKey);
            if (classText != classKey) return classText;

            // 3. LanguageData 精确匹配（StatPanel 通用描述）
            string statPanelKey = "Isekai_StatPanel_" + text
                .Replace(" ", "_").Replace("[", "").Replace("]", "")
                .Replace("/", "_").Replace(".", "");
            // The key is normalized before lookup; for example, "Max HP [x] 1.5" becomes
            // "Max_HP_x_15", giving the key "Isekai_StatPanel_Max_HP_x_15".
            string statPanelText = Translator.Translate(statPanelKey);
            if (statPanelText != statPanelKey) return statPanelText;

            // 4. 动态 gimmick 字符串翻译
            string gimmickResult = TryTranslateGimmickString(text);
            // Any change means at least one fragment was replaced, so a string with some English
            // left can be returned from here.
            if (gimmickResult != text) return gimmickResult;

            // 5. 最后尝试直接翻译原始文本
            string direct = Translator.Translate(text);
            // As a last resort, the unmodified English text is tried as a translation key.
            if (direct != text) return direct;

            return text; // 原文返回
        }

        // ── 动态 gimmick 字符串拼合翻译 ─────────────────────────────
        private static string TryTranslateGimmickString(string text)
        {
            string result = text;

            // 替换 gimmick 名前缀
            for (int i = 0; i < _gimmickEn.Length; i++)
            {
                // Only the first gimmick name found at the very start is swapped; the break stops
                // the search, and names further in the string are left alone.
                if (result.StartsWith(_gimmickEn[i]))
                {
                    // Keeps everything after the English prefix; for example, "Pack Alpha (x)"
                    // becomes "兽群首领 (x)".
                    result = _gimmickCn[i] + result.Substring(_gimmickEn[i].Length);
                    break;
                }
            }

            // 替换常见动态词段
            result = result
                .Replace("[Not unlocked]", "[未解锁]")
                .Replace("Tier",           "阶")
                .Replace("ACTIVE:",        "激活：")
                .Replace("Inactive —",     "未激活 —")
                .Replace("Inactive",       "未激活")
                .Replace("triggers below", "低于阈值触发")
                .Replace("triggers above", "高于阈值触发")
                .Replace("At threshold → up to", "达到阈值时 → 最高")
                .Replace("Melee Damage",   "近战伤害")
                .Replace("Psychic Sensitivity", "灵能敏感度")
                .Replace("Psyfocus",       "灵能专注")
                .Replace("HP",             "生命值");

            // 替换 "Allocate X nodes" 部分
            for (int i = 0; i < _pathEn.Length; i++)
            {
                string needEn  = $"Allocate {_pathEn[i]} nodes to unlock";
                result = result.Replace(needEn, $"分配{_pathCn[i]}节点以解锁");
            }

            // 替换 Path 名
            for (int i = 0; i < _pathEn.Length; i++)
                result = result.Replace(_pathEn[i], _pathCn[i]);

            // Returns the input unchanged when nothing matched, and TranslateClassLabel then falls
            // through to its direct-key step.
            return result;
        }
    }
}
