// Stand-in for the music manager mod's window: its static name column and the DrawTitle that
// the search box is patched onto.
using System;
using System.Runtime.CompilerServices;
using UnityEngine;
using Verse;

namespace MusicManager
{
    public class Window_MusicManager
    {
        public static readonly Column NameColumn = new();

        // Not inlined, so the patched method runs on every call.
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DrawTitle(Rect canvas) => Widgets.Label(canvas, "Music Manager");
    }

    public class Column
    {
        private string filterQuery = "";

        public string FilterQuery
        {
            get => filterQuery;
            set => Console.WriteLine($"filter \"{filterQuery = value}\"");
        }
    }
}
