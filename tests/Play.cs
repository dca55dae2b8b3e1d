/*
 * Boots the game for tests in a fresh temporary save folder and then advances it frame by frame.
 * Start clears that folder, points PERSISTENT_DATA_PATH at it, optionally seeds save_0.json, runs
 * GameStart and runs one frame. The input helpers set Input state and run exactly one frame. Tests
 * share this static state, so parallel test runs are disabled.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.Localization;
using UnityEngine.Localization.Settings;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the host does, in a fresh save folder, and drives its frames and input.
/// </summary>
public static class Play
{
    /// <summary>
    /// Every test uses this one folder, and Start deletes it each time.
    /// </summary>
    public static readonly string dataPath = Path.Combine(Path.GetTempPath(), "game-tests");

    public static GameManager Start(GameManager.GameBuildType buildType = GameManager.GameBuildType.Release, string save = null,
        bool allBranches = false, Action<GameManager> beforeFirstFrame = null)
    {
        Engine.Reset();
        if (Directory.Exists(dataPath))
        {
            Directory.Delete(dataPath, true);
        }

        Directory.CreateDirectory(dataPath);
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", dataPath);
        if (save != null)
        {
            // The save is written before GameStart.Run, so it is already on disk when the game
            // starts.
            File.WriteAllText(Path.Combine(dataPath, "save_0.json"), save);
        }

        SteamManager.Initialized = false;
        LocalizationSettings.SelectedLocale = Locale.CreateLocale("en");
        var gm = GameStart.Run(buildType, allBranches);
        // The hook runs after startup but before the first frame, so a test can adjust the manager
        // before any update.
        beforeFirstFrame?.Invoke(gm);
        Engine.RunFrame();
        return gm;
    }

    public static MainMenuManager Menu => RG.gm.sceneRoots[0].GetComponent<MainMenuManager>();

    public static bool Shown(GameManager.GameScene scene) => RG.gm.sceneRoots[(int)scene].activeSelf;

    public static void Seconds(float seconds)
    {
        // The loop rounds the frame count up, so 0.6 seconds at a delta of 0.25 runs 3 frames.
        // Zero or negative seconds run no frames.
        for (var i = 0; i < seconds / Time.deltaTime; i++)
        {
            Engine.RunFrame();
        }
    }

    public static void Click(float x, float y)
    {
        Input.mousePosition = new Vector3(x, y);
        Input.PressMouseButton();
        Engine.RunFrame();
    }

    public static void Key(KeyCode key)
    {
        Input.PressKey(key);
        Engine.RunFrame();
    }

    /// <summary>
    /// What the stand-ins print while the action runs.
    /// </summary>
    public static string Printed(Action action)
    {
        var output = new StringWriter();
        var console = Console.Out;
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            // Console is restored in finally, so an action that throws does not leave output
            // redirected for later tests.
            Console.SetOut(console);
        }

        return output.ToString();
    }
}
