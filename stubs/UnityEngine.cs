// Stand-in for UnityEngine: the Rect, Color, TextAnchor and GUI members that the mod calls.
namespace UnityEngine
{
    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }

        public float xMin => x;
        public float yMin => y;
        public float xMax => x + width;

        internal bool Contains((float x, float y) point) =>
            point.x >= x && point.x < xMax && point.y >= y && point.y < y + height;

        public override string ToString() => $"({x}, {y}, {width}, {height})";
    }

    public record struct Color(float r, float g, float b, float a)
    {
        public static Color white => new(1, 1, 1, 1);
        public static Color gray => new(0.5f, 0.5f, 0.5f, 1);

        /// <summary>
        /// Unity prints colours as uppercase RGBA with three decimals; this stub prints lowercase
        /// rgba with plain float formatting, and the tests expect that form.
        /// </summary>
        public override string ToString() => $"rgba({r}, {g}, {b}, {a})";
    }

    public enum TextAnchor { UpperLeft, MiddleLeft, MiddleCenter }

    public static class GUI
    {
        internal static string focused = "", nextName = "";
        public static Color color = Color.white;

        public static void SetNextControlName(string name) => nextName = name;
        public static string GetNameOfFocusedControl() => focused;
        public static void FocusControl(string? name) => focused = name ?? "";
    }
}
