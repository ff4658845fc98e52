// Stand-in for the game's Verse API: mod loading, translation, the log, text settings, rect
// helpers and the widgets that the mod calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using UnityEngine;

namespace Verse
{
    public abstract class Mod
    {
        protected Mod(ModContentPack content)
        {
        }
    }

    public class ModContentPack
    {
        /// <summary>
        /// The game builds its content packs from a mod folder with more arguments; this stub only
        /// reads the English keyed XML files under rootDir into the translation table.
        /// </summary>
        public ModContentPack(string rootDir)
        {
            foreach (var file in Directory.GetFiles(Path.Combine(rootDir, "Languages", "English", "Keyed"), "*.xml"))
            {
                foreach (var key in XDocument.Load(file).Root!.Elements())
                {
                    Extensions.Keyed[key.Name.LocalName] = key.Value;
                }
            }
        }
    }

    public static class LongEventHandler
    {
        /// <summary>
        /// The game queues the action and runs it later, possibly on another thread; this stub runs
        /// it at once on the calling thread and ignores doAsynchronously.
        /// </summary>
        public static void QueueLongEvent(Action action, string textKey, bool doAsynchronously, Action<Exception>? exceptionHandler)
        {
            Console.WriteLine($"long event \"{textKey.Translate()}\"");
            try
            {
                action();
            }
            catch (Exception e) when (exceptionHandler != null)
            {
                exceptionHandler(e);
            }
        }
    }

    public static class Log
    {
        public static void Message(string text) => Console.WriteLine("Message: " + text);
        public static void Warning(string text) => Console.WriteLine("Warning: " + text);
        public static void Error(string text) => Console.WriteLine("Error: " + text);
    }

    public static class Extensions
    {
        internal static readonly Dictionary<string, string> Keyed = new();

        public static string Translate(this string key) => Keyed.TryGetValue(key, out var text) ? text : key;
        public static bool NullOrEmpty(this string? text) => string.IsNullOrEmpty(text);

        public static Rect RightPartPixels(this Rect rect, float width) => new(rect.xMax - width, rect.y, width, rect.height);
        public static Rect LeftPartPixels(this Rect rect, float width) => new(rect.x, rect.y, width, rect.height);
        public static Rect TopPartPixels(this Rect rect, float height) => new(rect.x, rect.y, rect.width, height);
        public static Rect ContractedBy(this Rect rect, float margin) =>
            new(rect.x + margin, rect.y + margin, rect.width - 2 * margin, rect.height - 2 * margin);
    }

    public enum GameFont { Tiny, Small }

    public static class Text
    {
        public static GameFont Font = GameFont.Small;
        public static TextAnchor Anchor = TextAnchor.UpperLeft;
    }

    public static class Widgets
    {
        public static string TextField(Rect rect, string text)
        {
            var name = GUI.nextName;
            GUI.nextName = "";
            if (Frame.click is { } click && rect.Contains(click))
            {
                GUI.focused = name;
                Frame.click = null;
            }

            if (name != "" && GUI.focused == name)
            {
                text += Frame.typed;
                Frame.typed = "";
            }

            Frame.Print("field", rect, text);
            return text;
        }

        public static void Label(Rect rect, string label) =>
            Frame.Print("label", rect, label, GUI.color == Color.white ? "" : " " + GUI.color);

        public static bool ButtonText(Rect rect, string label)
        {
            Frame.Print("button", rect, label);
            return Frame.click is { } click && rect.Contains(click);
        }
    }

    public static class TooltipHandler
    {
        public static void TipRegion(Rect rect, string tip) => Frame.Print("tip", rect, tip);
    }
}
