using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the scenes that start/ builds through the text-mode player, with its own prefs file and
/// the static state reset, and reads what the game shows and logs.
/// </summary>
public abstract class GameTest : IDisposable
{
    /// <summary>
    /// A shape on the board as the printout shows it.
    /// </summary>
    public record Piece(string Shape, string Color, string Fill, int X, int Y);

    protected static readonly string[] SHAPES = { "Square", "Circle", "Triangle" };
    protected static readonly string[] FILLS = { "Lines", "Polka" };
    protected static readonly string[] COLORS = { "Red", "Green", "Blue" };

    private readonly TextWriter _console = Console.Out;
    private readonly StringWriter _log = new StringWriter();
    protected readonly string _prefsPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");
    protected Player _player;

    protected GameTest()
    {
        Scenes.Register();
        PlayerPrefs.Load(_prefsPath);
        MainMenuController.FRONT_INDEX = 10;
        Console.SetOut(_log);
    }

    /// <summary>
    /// What the game has logged so far.
    /// </summary>
    protected string Log
    {
        get { return _log.ToString(); }
    }

    /// <summary>
    /// Starts the scene as the start does: prefs read from the file, then the scene played.
    /// </summary>
    protected string Start(string pScene = "Menus")
    {
        PlayerPrefs.Load(_prefsPath);
        _player = new Player(pScene);
        return _player.Describe();
    }

    /// <summary>
    /// Types the commands and returns the screen after the last.
    /// </summary>
    protected string Play(params string[] pCommands)
    {
        foreach (string command in pCommands)
        {
            Assert.True(_player.Execute(command), command);
        }
        return _player.Describe();
    }

    protected static List<Piece> Pieces(string pScreen)
    {
        return Regex.Matches(pScreen, @"shape Shape\(Clone\): (\w+?)(Red|Green|Blue) \1(Lines|Polka) \((\d+), (\d+)\)")
            .Select(m => new Piece(m.Groups[1].Value, m.Groups[2].Value, m.Groups[3].Value, int.Parse(m.Groups[4].Value), int.Parse(m.Groups[5].Value))).ToList();
    }

    /// <summary>
    /// Drags from one shape to the other and returns the screen.
    /// </summary>
    protected string Join(Piece pFrom, Piece pTo)
    {
        return Play($"down {pFrom.X} {pFrom.Y}", $"up {pTo.X} {pTo.Y}");
    }

    /// <summary>
    /// The good checks of a pair by the rules: each value's partner is the digit after it.
    /// </summary>
    protected static int Good(Piece pA, Piece pB, string pShapeRules = "001122", string pFillRules = "0011", string pColorRules = "001122")
    {
        return Check(pShapeRules, SHAPES, pA.Shape, pB.Shape) + Check(pFillRules, FILLS, pA.Fill, pB.Fill) + Check(pColorRules, COLORS, pA.Color, pB.Color);
    }

    private static int Check(string pRules, string[] pNames, string pA, string pB)
    {
        return pRules[Array.IndexOf(pNames, pA) * 2 + 1] - '0' == Array.IndexOf(pNames, pB) ? 1 : 0;
    }

    /// <summary>
    /// Restores the console; a script's exception, which the engine logs, fails the test.
    /// </summary>
    public void Dispose()
    {
        Console.SetOut(_console);
        File.Delete(_prefsPath);
        Assert.DoesNotContain("Exception", Log);
    }
}
