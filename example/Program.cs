/*
 * Starts the mod as the game would and draws the add-on's two patched windows for one pawn.
 * It does the game's part and no more: loads the add-on's assembly as the game loads mods, loads
 * the keyed language file when one is given, runs the class constructor of every
 * [StaticConstructorOnStartup] class in the mod's assembly, then draws the skill tree window's
 * class panel and the stats tab. Every log line and drawn label is printed.
 *
 * Usage: example [--keyed FILE] CLASSNAME [PASSIVE_LINE...]
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using IsekaiLeveling;
using IsekaiLeveling.ChineseSimplified;
using IsekaiLeveling.UI;
using UnityEngine;
using Verse;

public static class Program
{
    public static int Main(string[] args)
    {
        int first = 0;
        string keyedFile = null;
        if (args.Length >= 2 && args[0] == "--keyed")
        {
            keyedFile = args[1];
            first = 2;
        }
        if (args.Length <= first)
        {
            Console.Error.WriteLine("Usage: example [--keyed FILE] CLASSNAME [PASSIVE_LINE...]");
            return 2;
        }

        // The game loads each mod's assemblies, the add-on's among them, before it starts them.
        Assembly.LoadFrom(Path.Combine(AppContext.BaseDirectory, "IsekaiLeveling.dll"));
        if (keyedFile != null)
            Translator.LoadKeyed(keyedFile);
        foreach (var type in typeof(HarmonyPatches).Assembly.GetTypes()
                     .Where(t => t.IsDefined(typeof(StaticConstructorOnStartup), false)))
            RuntimeHelpers.RunClassConstructor(type.TypeHandle);

        var comp = new IsekaiComponent { ClassName = args[first] };
        comp.PassiveLines.AddRange(args.Skip(first + 1));
        var pawn = new Pawn();

        Console.WriteLine("── Window_SkillTree.DrawClassPanel ──");
        new Window_SkillTree(comp).DrawClassPanel(new Rect(0f, 0f, 400f, 300f));
        Console.WriteLine("── ITab_IsekaiStats.FillTabVanilla ──");
        new ITab_IsekaiStats(pawn, comp).FillTabVanilla();
        return 0;
    }
}
