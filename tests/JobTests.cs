/*
 * Runs the patched window title through the stub frame, one frame per Draw call, and checks the
 * widget lines it prints, the name column's filter query, the logger's output and the text
 * settings left after a frame. Every check reads console output that Capture collects by pointing
 * Console.Out at a new writer. Loaded runs the mod's loading once, when the class is first used,
 * and the search box only shows up in DrawTitle's output after that load.
 */
using System;
using System.IO;
using MusicManager;
using Music_Manager_Search;
using UnityEngine;
using Verse;
using Xunit;

// The search state is static, so every test is in this one class and none runs in parallel.
public class JobTests
{
    /// <summary>
    /// Start of the line Frame.Print writes for the search field, so each test only has to append
    /// the quoted text it expects.
    /// </summary>
    private const string Field = "field (460, 5, 280, 30) ";
    private const string Placeholder = "\"Search by name...\" rgba(0.5, 0.5, 0.5, 1)";
    private const string Button = "button (746, 5, 24, 30) \"X\"";
    /// <summary>
    /// The field spans x 460 to 740 and the X spans 746 to 770, both y 5 to 35. So (500, 20) hits
    /// the field, (758, 20) hits the X, and (100, 20) hits neither.
    /// </summary>
    private static readonly (float, float) InBox = (500, 20), OnClear = (758, 20), Outside = (100, 20);
    private static readonly Window_MusicManager Window = new();
    private static readonly string Loaded = Capture(() =>
        new Music_Manager_Search.Mod(new ModContentPack(Path.Combine(AppContext.BaseDirectory, "../../../.."))));

    // Each test starts with an empty, unfocused box: a click on the X, or outside the box if none.
    public JobTests() => Draw(OnClear);

    /// <summary>
    /// Console.Out is not restored afterwards; output goes to this writer until the next Capture
    /// replaces it.
    /// </summary>
    private static string Capture(Action action)
    {
        var output = new StringWriter();
        Console.SetOut(output);
        action();
        return output.ToString();
    }

    private static string Draw((float, float)? click = null, string typed = "") =>
        Capture(() => Frame.Draw(click, typed, () => Window.DrawTitle(new Rect(0, 0, 800, 40))));

    [Fact]
    public void LoadingAppliesThePatchBehindTheLabel()
    {
        Assert.Contains("long event \"Loading Music Manager Search...\"", Loaded);
        Assert.Contains(Field + "\"\"", Draw());
    }

    [Fact]
    public void TypingFiltersWithTheTrimmedText()
    {
        // The field shows the text untrimmed, while the column gets the trimmed value.
        Assert.Contains(Field + "\"  rock \"", Draw(InBox, "  rock "));
        Assert.Equal("rock", Window_MusicManager.NameColumn.FilterQuery);
        Draw(OnClear);
        // The text changes from empty to three spaces, so a filter line is printed even though the
        // trimmed query is still empty.
        Assert.Contains("filter \"\"", Draw(InBox, "   "));
        Assert.Equal("", Window_MusicManager.NameColumn.FilterQuery);
    }

    [Fact]
    public void PlaceholderShowsOnlyWhileEmptyAndUnfocused()
    {
        Assert.Contains(Placeholder, Draw());
        Assert.DoesNotContain(Placeholder, Draw(InBox));
        // No click comes in this frame, so focus stays with the box from the InBox click and
        // "jazz" is appended. The later click outside drops focus, but the text is no longer
        // empty.
        Draw(typed: "jazz");
        Assert.DoesNotContain(Placeholder, Draw(Outside));
    }

    [Fact]
    public void ClearButtonClearsTextFilterAndFocus()
    {
        // While the text is empty, no X button is drawn.
        Assert.DoesNotContain(Button, Draw());
        var typed = Draw(InBox, "jazz");
        Assert.Contains(Button, typed);
        Assert.Contains("tip (746, 5, 24, 30) \"Clear search\"", typed);
        Assert.Contains("filter \"\"", Draw(OnClear));
        var cleared = Draw();
        Assert.Contains(Field + "\"\"", cleared);
        Assert.Contains(Placeholder, cleared);
        Assert.DoesNotContain(Button, cleared);
    }

    [Fact]
    public void LoggerWritesPrefixedMessages()
    {
        var boom = new InvalidOperationException("boom");
        var output = Capture(() =>
        {
            Logger.Message("one");
            Logger.Warning("two");
            Logger.Error("three");
            Logger.Exception(boom, "Patching");
            Logger.Exception(boom, " ");
            // A null exception writes nothing, so the output has five lines. A blank context
            // leaves out the context and its colon.
            Logger.Exception(null!, "nothing");
        });
        var prefix = "[Music Manager Search] ";
        // The empty last element stands for the newline after the fifth line.
        Assert.Equal(string.Join(Environment.NewLine,
            "Message: " + prefix + "one",
            "Warning: " + prefix + "two",
            "Error: " + prefix + "three",
            "Error: " + prefix + "Patching: " + boom,
            "Error: " + prefix + boom,
            ""), output);
    }

    [Fact]
    public void FrameLeavesFontAnchorAndColourAsTheyWere()
    {
        // Set to values the test can check afterwards, so any font, anchor or colour a frame
        // changes and does not restore makes the assertion fail.
        Text.Font = GameFont.Tiny;
        Text.Anchor = TextAnchor.UpperLeft;
        GUI.color = new Color(1, 0, 0, 1);
        Draw();
        Draw(InBox, "jazz");
        Assert.Equal((GameFont.Tiny, TextAnchor.UpperLeft, new Color(1, 0, 0, 1)), (Text.Font, Text.Anchor, GUI.color));
    }

    [Fact]
    public void FilterIsNotPushedWhenTheTextIsUnchanged()
    {
        // Typing "rock" pushes the filter once; the next frame has no input and the text stays the
        // same, so it must print no filter line.
        Draw(InBox, "rock");
        Assert.DoesNotContain("filter", Draw());
    }
}
