/*
 * Stand-in for the parts of the game (RimWorld's Verse and RimWorld namespaces) that the mod and
 * the add-on's stand-in use; the game itself cannot be had here. Log writes to the console,
 * Widgets.Label stands in for the renderer by writing each drawn text on its own line, and
 * Translator serves the active language's keyed entries, loaded from a keyed language file.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Xml.Linq;
using UnityEngine;

namespace Verse
{
    /// <summary>
    /// Marks a class whose static constructor the game runs once at start.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class StaticConstructorOnStartup : Attribute
    {
    }

    public static class Log
    {
        public static void Message(string text) => Console.WriteLine(text);

        public static void Error(string text) => Console.WriteLine("[Error] " + text);
    }

    public static class Widgets
    {
        /// <summary>
        /// Stands in for drawing: writes the text on its own line. Not inlined, so the callers
        /// keep their call for the mod's transpilers to find.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Label(Rect rect, string label) => Console.WriteLine(label);
    }

    public static class Translator
    {
        static readonly Dictionary<string, string> keyed = new Dictionary<string, string>();

        /// <summary>
        /// Loads a keyed language file in the game's format into the active language:
        /// &lt;LanguageData&gt;&lt;Some_Key&gt;text&lt;/Some_Key&gt;&lt;/LanguageData&gt;.
        /// </summary>
        public static void LoadKeyed(string path)
        {
            foreach (var entry in XDocument.Load(path).Root.Elements())
                keyed[entry.Name.LocalName] = entry.Value;
        }

        /// <summary>
        /// Returns the active language's entry for the key, or the key itself when there is none.
        /// </summary>
        public static string Translate(this string key)
            => keyed.TryGetValue(key, out var text) ? text : key;
    }

    public class Pawn
    {
    }
}

namespace RimWorld
{
    /// <summary>
    /// Base of the inspector tabs, such as the add-on's stats tab.
    /// </summary>
    public abstract class ITab
    {
    }
}
