/*
 * Walks the Menus scene through the text player by clicks, keys and typing, then checks the
 * printed screens, the log and the prefs file. Rule strings are read back from log lines, three
 * logged before the twist and three after it, so tests pick them by their position in the log. A
 * guest name and instructions typed on the twist screen must reappear on the initial and
 * instructions screens, both in the same run and after a new Start.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// The menus of issue 2: start, quit, instructions, skipping to the score, the twist, the keyboard
/// and what is kept between runs.
/// </summary>
public class MenuTests : GameTest
{
    [Fact]
    public void StartShowsTheInitialScreenWithAdvanceSelected()
    {
        string screen = Start();

        // With no saved guest the name falls back to No one, and the Advance button starts
        // selected.
        Assert.Contains("text GuestNameText: and: No one\nbutton AdvanceButton (selected)\nbutton QuitButton\n", screen);
    }

    /// <summary>
    /// The Escape key and the Quit button must lead to the same exit.
    /// </summary>
    [Theory]
    [InlineData("key Escape")]
    [InlineData("click QuitButton")]
    public void QuitLogsAndEndsWithThePrefsSaved(string pCommand)
    {
        Start();

        Play(pCommand);

        Assert.Contains("Exit Game!!", Log);
        Assert.True(_player.Closed);
        // The prefs file exists after quitting, although the test saved nothing itself.
        Assert.True(File.Exists(_prefsPath));
    }

    [Fact]
    public void AdvancingShowsTheInstructionsThenABoardOfSixteenShapes()
    {
        Start();

        string instructions = Play("click AdvanceButton");
        string game = Play("click InstructionsAdvanceButton");

        foreach (string screen in new[] { instructions, game })
        {
            // The instruction text and its author stay on screen once the board is shown.
            Assert.Contains("text InstructionsText: Match shape. Match color. Match pattern.\ntext GuestNameText: by: No one\n", screen);
        }
        Assert.DoesNotContain("InstructionsAdvanceButton", game);
        Assert.Equal(16, Pieces(game).Count);
        // Equal counts mean every printed shape line parses as a Piece.
        Assert.Equal(16, Regex.Matches(game, "shape ").Count);
        // Four distinct columns and four distinct rows are consistent with a 4 by 4 grid of the
        // sixteen shapes.
        Assert.Equal(4, Pieces(game).Select(p => p.X).Distinct().Count());
        Assert.Equal(4, Pieces(game).Select(p => p.Y).Distinct().Count());
    }

    [Fact]
    public void KeyTOnTheBoardClearsItAndShowsTheScore()
    {
        Start();
        Play("click AdvanceButton", "click InstructionsAdvanceButton");

        string screen = Play("key T");

        // Skipping with T scores no pairs, so the percent is 0 and the blame line reads No one.
        Assert.Contains("text ScorePercentText: 0%\ntext GuestNameText: Blame goes to: No one\nbutton ScoreAdvanceButton (selected)", screen);
        Assert.DoesNotContain("shape ", screen);
    }

    [Fact]
    public void TwistChangesOneRuleShowsThePartnersAndSavesTheGuest()
    {
        Start();
        Play("click AdvanceButton", "click InstructionsAdvanceButton", "key T");

        string twist = Play("click ScoreAdvanceButton");

        // The rule lines come in shape, fill, colour order: first the three before the twist, then
        // the three after it.
        string[] rules = Regex.Matches(Log, @"_current\w+Rules: (\d+)").Select(m => m.Groups[1].Value).ToArray();
        Assert.Equal(new[] { "001122", "0011", "001122" }, rules.Take(3));
        // Zipping the old strings with the new ones, at most one of the three may differ.
        Assert.True(rules.Take(3).Zip(rules.Skip(3)).Count(p => p.First != p.Second) <= 1);
        string shapeRules = rules[3], fillRules = rules[4], colorRules = rules[5];
        // Each related image shows the value named by the digit at position 1, 3 or 5. For
        // shapeRules 011022, the square image shows SHAPES[1], Circle.
        Assert.Contains($"image SquareRelatedImage: {SHAPES[shapeRules[1] - '0']}\nimage CircleRelatedImage: {SHAPES[shapeRules[3] - '0']}\nimage TriangleRelatedImage: {SHAPES[shapeRules[5] - '0']}\n"
            + $"image LinesRelatedImage: {FILLS[fillRules[1] - '0']}\nimage DotsRelatedImage: {FILLS[fillRules[3] - '0']}\n"
            + $"image RedRelatedImage: {COLORS[colorRules[1] - '0']}\nimage GreenRelatedImage: {COLORS[colorRules[3] - '0']}\nimage BlueRelatedImage: {COLORS[colorRules[5] - '0']}\n", twist);
        // The new shape rule is saved already, before the form is submitted.
        Assert.Equal(shapeRules, PersistanceController.GetStringValue("ShapeRules", ""));

        string initial = Play("type GuestNameInput Ana Maria", "type InstructionsInput Join the circles", "click SubmitButton");
        string instructions = Play("click AdvanceButton");

        Assert.Contains("text GuestNameText: and: Ana Maria\nbutton AdvanceButton (selected)", initial);
        Assert.Contains("text InstructionsText: Join the circles\ntext GuestNameText: by: Ana Maria\n", instructions);
    }

    [Fact]
    public void ReturnClicksTheSelectedButtonAndEmptyFieldsSaveEmptyStrings()
    {
        Start();

        // Return presses the selected button each time: Advance, then InstructionsAdvance, then
        // ScoreAdvance after T skips to the score. The next Return submits the empty form, and the
        // last one advances again.
        Play("key Return", "key Return", "key T", "key Return");
        string initial = Play("key Return");
        string instructions = Play("key Return");

        // Empty fields are saved as empty strings, replacing the No one fallback.
        Assert.Contains("text GuestNameText: and: \nbutton AdvanceButton (selected)", initial);
        Assert.Contains("text InstructionsText: \ntext GuestNameText: by: \n", instructions);
    }

    [Fact]
    public void ANewStartAfterQuitShowsTheSavedGuestAndRules()
    {
        Start();
        Play("click AdvanceButton", "click InstructionsAdvanceButton", "key T", "click ScoreAdvanceButton", "type GuestNameInput Bo", "type InstructionsInput Mind the colours", "click SubmitButton", "quit");
        // Skip(3) drops the three lines logged before the twist, leaving the three saved after it.
        string savedRules = string.Join(" ", Regex.Matches(Log, @"Rules: (\d+)").Skip(3).Select(m => m.Groups[1].Value));

        string initial = Start();
        string instructions = Play("click AdvanceButton");
        Play("click InstructionsAdvanceButton", "key T", "click ScoreAdvanceButton");

        Assert.Contains("text GuestNameText: and: Bo\n", initial);
        Assert.Contains("text InstructionsText: Mind the colours\n", instructions);
        // The second run's first three rule lines, entries 7 to 9 of the shared log, must equal
        // what the first run saved.
        Assert.Equal(savedRules, string.Join(" ", Regex.Matches(Log, @"Rules: (\d+)").Skip(6).Take(3).Select(m => m.Groups[1].Value)));
    }

    [Fact]
    public void PersistanceValuesFallBackToDefaultsUntilSavedAndSaveWritesThem()
    {
        Start();
        Assert.False(PersistanceController.HasBeenSaved("Lives"));
        Assert.Equal(3, PersistanceController.GetIntValue("Lives", 3));

        PersistanceController.SaveItem("Lives", 5);
        PersistanceController.SaveItem("Speed", 1.5f);
        PersistanceController.SaveItem("Hero", "Ana");
        PersistanceController.Save();
        // Reloading from the file shows that Save wrote the values out to the file.
        UnityEngine.PlayerPrefs.Load(_prefsPath);

        Assert.True(PersistanceController.HasBeenSaved("Lives"));
        Assert.Equal(5, PersistanceController.GetIntValue("Lives", 3));
        Assert.Equal(1.5f, PersistanceController.GetFloatValue("Speed", 0));
        Assert.Equal("Ana", PersistanceController.GetStringValue("Hero", "No one"));
        // Reading a string key as a float yields 0, the same value as the default given.
        Assert.Equal(0f, PersistanceController.GetFloatValue("Hero", 0));
    }
}
