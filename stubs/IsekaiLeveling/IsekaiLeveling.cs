/*
 * Stand-in for the IsekaiLeveling add-on, which cannot be had here. It holds exactly the types and
 * methods that the mod's patches look up, with the same parameter lists, and each method draws
 * its English texts with Widgets.Label(Rect, string) in its own body.
 */
using System.Collections.Generic;
using IsekaiLeveling.SkillTree;
using RimWorld;
using UnityEngine;
using Verse;

namespace IsekaiLeveling
{
    /// <summary>
    /// A pawn's class: its name (null when none is assigned) and its passive's lines, the first
    /// of which is the gimmick's name and state.
    /// </summary>
    public class IsekaiComponent
    {
        public string ClassName;
        public List<string> PassiveLines = new List<string>();
    }
}

namespace IsekaiLeveling.SkillTree
{
    public enum ClassGimmickType
    {
        None,
    }
}

namespace IsekaiLeveling.UI
{
    public class Window_SkillTree
    {
        readonly IsekaiComponent comp;

        public Window_SkillTree(IsekaiComponent comp)
        {
            this.comp = comp;
        }

        public void DrawClassPanel(Rect rect)
        {
            Widgets.Label(new Rect(rect.x, rect.y, rect.width, 24f), "CLASS PASSIVE");
            Widgets.Label(new Rect(rect.x, rect.y + 24f, rect.width, 24f), comp.ClassName ?? "No class assigned");
            float y = rect.y + 48f;
            foreach (var line in comp.PassiveLines)
            {
                Widgets.Label(new Rect(rect.x, y, rect.width, 24f), line);
                y += 24f;
            }
        }
    }

    public class ITab_IsekaiStats : ITab
    {
        readonly Pawn pawn;
        readonly IsekaiComponent comp;

        public ITab_IsekaiStats(Pawn pawn, IsekaiComponent comp)
        {
            this.pawn = pawn;
            this.comp = comp;
        }

        public void FillTabVanilla()
        {
            var rect = new Rect(0f, 0f, 400f, 600f);
            DrawStatPanel(rect, pawn, comp, 0f, 48f);
            if (comp.PassiveLines.Count == 0) return;
            Widgets.Label(new Rect(rect.x, 48f, rect.width, 24f), comp.PassiveLines[0]);
            float y = 72f;
            DrawVanillaGimmick(rect, pawn, comp, ClassGimmickType.None, ref y);
        }

        public void DrawStatPanel(Rect rect, Pawn pawn, IsekaiComponent comp, float y, float height)
        {
            Widgets.Label(new Rect(rect.x, y, rect.width / 2f, height / 2f), "Pawn Class :");
            Widgets.Label(new Rect(rect.x + rect.width / 2f, y, rect.width / 2f, height / 2f),
                comp.ClassName ?? "No class assigned");
        }

        public void DrawVanillaGimmick(Rect rect, Pawn pawn, IsekaiComponent comp, ClassGimmickType gimmick, ref float y)
        {
            for (int i = 1; i < comp.PassiveLines.Count; i++)
            {
                Widgets.Label(new Rect(rect.x, y, rect.width, 24f), comp.PassiveLines[i]);
                y += 24f;
            }
        }
    }
}
