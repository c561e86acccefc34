using System;
using UnityEngine;

/// <summary>
/// The start: reads the prefs file and plays the scene named on the command line in the text-mode
/// player.
/// </summary>
public static class Program
{
    /// <summary>
    /// The prefs file, in the directory the game is started from.
    /// </summary>
    public const string PREFS_FILE = "playerprefs.json";

    /// <summary>
    /// Plays the named scene, Menus when none is named.
    /// </summary>
    public static void Main(string[] pArgs)
    {
        Scenes.Register();
        PlayerPrefs.Load(PREFS_FILE);
        Player.Run(pArgs.Length > 0 ? pArgs[0] : MainMenuController.MENUS_SCENE, Console.In);
    }
}
