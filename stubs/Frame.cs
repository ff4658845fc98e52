// Stand-in for the game's renderer and input: nothing is drawn, each widget prints a line, and
// one frame's input is at most one click and some typed text.
using System;

namespace UnityEngine
{
    public static class Frame
    {
        internal static (float x, float y)? click;
        internal static string typed = "";

        public static void Draw((float x, float y)? click, string typed, Action draw)
        {
            Frame.click = click;
            Frame.typed = typed;
            draw();
            // A click that no text field took drops focus; what is left of the input is dropped.
            if (Frame.click != null)
            {
                GUI.focused = "";
            }

            Frame.click = null;
            Frame.typed = "";
        }

        internal static void Print(string kind, Rect rect, string text, string extra = "") =>
            Console.WriteLine($"{kind} {rect} \"{text}\"{extra}");
    }
}
