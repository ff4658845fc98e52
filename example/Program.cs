// Does the game's part: loads the mod from the repo root, then draws the music manager window's
// title once a line of standard input ("click X Y", "type TEXT", or anything else for no input).
using System;
using System.IO;
using MusicManager;
using UnityEngine;
using Verse;

new Music_Manager_Search.Mod(new ModContentPack(Path.Combine(AppContext.BaseDirectory, "../../../..")));
var window = new Window_MusicManager();
for (string? line; (line = Console.ReadLine()) != null;)
{
    var words = line.Split(' ');
    (float, float)? click = words[0] == "click" ? (float.Parse(words[1]), float.Parse(words[2])) : null;
    var typed = line.StartsWith("type ") ? line.Substring(5) : "";
    Frame.Draw(click, typed, () => window.DrawTitle(new Rect(0, 0, 800, 40)));
}
