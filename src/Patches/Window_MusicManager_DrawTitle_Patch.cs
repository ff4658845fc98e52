/*
 * Adds a search box to the title bar of a music manager window, whose type is found by name at
 * runtime. The Harmony patch finds that window's DrawTitle method by reflection and runs Draw
 * after each call. Each edit goes through SetQuery, which keeps the text in one static field and
 * passes a trimmed copy to the window's static name column through its FilterQuery setter. The
 * reflected field and setter are cached after the first lookup succeeds.
 */
using System;
using System.Reflection;
using HarmonyLib;
using UnityEngine;
using Verse;

namespace Music_Manager_Search.Patches
{
    internal static class MusicManagerSearchState
    {
        private const string SearchControlName = "MusicManagerSearch.SearchField";
        private const float SearchWidth = 280f;
        private const float SearchHeight = 30f;
        private const float ClearButtonWidth = 24f;
        private const float SettingsButtonWidth = 24f;
        private const float Gap = 6f;

        /// <summary>
        /// This is static, so the typed text is kept between draws and between openings of the
        /// window.
        /// </summary>
        private static string query = string.Empty;
        private static FieldInfo? nameColumnField;
        private static MethodInfo? filterQuerySetter;

        public static void Draw(Rect canvas)
        {
            var previousFont = Text.Font;
            var previousAnchor = Text.Anchor;
            var previousColor = GUI.color;

            // The finally block restores the font, anchor and colour even if drawing throws, so
            // the rest of the title is drawn unchanged.
            try
            {
                Text.Font = GameFont.Small;
                Text.Anchor = TextAnchor.MiddleLeft;

                // This centres the 30 px box vertically; for example, a canvas at yMin 0 with
                // height 40 gives y = 5.
                var y = canvas.yMin + (canvas.height - SearchHeight) / 2f;
                // This is a 54 px strip (24 + 6 + 24) at the right edge. With xMax 800, the button
                // covers 746–770 and the search box covers 460–740.
                var rightRegion = canvas.RightPartPixels(SettingsButtonWidth + Gap + ClearButtonWidth);
                var settingsButtonRect = rightRegion.LeftPartPixels(SettingsButtonWidth).TopPartPixels(SearchHeight);
                settingsButtonRect.y = y;

                var searchRect = new Rect(
                    settingsButtonRect.xMin - Gap - SearchWidth,
                    y,
                    SearchWidth,
                    SearchHeight);

                GUI.SetNextControlName(SearchControlName);
                var nextQuery = Widgets.TextField(searchRect, query);
                // The filter is pushed only when the text actually changes, not on every repaint.
                if (nextQuery != query)
                {
                    SetQuery(nextQuery);
                }

                // The hint is drawn after the field so it appears on top of the empty box.
                DrawPlaceholder(searchRect);
                // The clear button takes the rect computed as the settings button slot.
                DrawClearButton(settingsButtonRect);
            }
            finally
            {
                Text.Font = previousFont;
                Text.Anchor = previousAnchor;
                GUI.color = previousColor;
            }
        }

        private static void DrawPlaceholder(Rect searchRect)
        {
            // The hint is hidden while there is text or while the field has keyboard focus.
            if (!query.NullOrEmpty() || GUI.GetNameOfFocusedControl() == SearchControlName)
            {
                return;
            }

            var previousColor = GUI.color;
            GUI.color = Color.gray;
            Widgets.Label(searchRect.ContractedBy(4f), "MusicManagerSearch.Placeholder".Translate());
            GUI.color = previousColor;
        }

        private static void DrawClearButton(Rect clearButtonRect)
        {
            if (query.NullOrEmpty())
            {
                return;
            }

            var previousAnchor = Text.Anchor;
            Text.Anchor = TextAnchor.MiddleCenter;
            if (Widgets.ButtonText(clearButtonRect, "X"))
            {
                SetQuery(string.Empty);
                // Focus is dropped so the hint can show again once the query is empty.
                GUI.FocusControl(null);
            }

            Text.Anchor = previousAnchor;
            TooltipHandler.TipRegion(clearButtonRect, "MusicManagerSearch.Clear".Translate());
        }

        private static void SetQuery(string value)
        {
            // The untrimmed text is kept so the field shows exactly what was typed. Only the
            // filter gets the trimmed form.
            query = value ?? string.Empty;
            ApplyFilterQuery(query.Trim());
        }

        private static void ApplyFilterQuery(string value)
        {
            var nameColumn = GetNameColumn();
            if (nameColumn == null)
            {
                return;
            }

            // The setter is looked up on the runtime type of the first column seen and reused
            // after that. If the column or setter is not found, nothing is filtered.
            filterQuerySetter ??= AccessTools.PropertySetter(nameColumn.GetType(), "FilterQuery");
            if (filterQuerySetter == null)
            {
                return;
            }

            filterQuerySetter.Invoke(nameColumn, new object?[] { value });
        }

        private static object? GetNameColumn()
        {
            if (nameColumnField == null)
            {
                var windowType = AccessTools.TypeByName("MusicManager.Window_MusicManager");
                if (windowType == null)
                {
                    return null;
                }

                nameColumnField = AccessTools.Field(windowType, "NameColumn");
                if (nameColumnField == null)
                {
                    return null;
                }
            }

            // A null target reads the field as a static field. The type lookup is repeated on each
            // call until the field is found.
            return nameColumnField.GetValue(null);
        }
    }

    [HarmonyPatch]
    internal static class Window_MusicManager_DrawTitle_Patch
    {
        private static MethodBase? TargetMethod()
        {
            var windowType = AccessTools.TypeByName("MusicManager.Window_MusicManager");
            if (windowType == null)
            {
                return null;
            }

            return AccessTools.Method(windowType, "DrawTitle", new[] { typeof(Rect) });
        }

        /// <summary>
        /// This runs after the window's own DrawTitle and receives the same canvas rect.
        /// </summary>
        private static void Postfix(Rect canvas)
        {
            MusicManagerSearchState.Draw(canvas);
        }
    }
}
