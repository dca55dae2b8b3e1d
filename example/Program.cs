/*
 * Runs the game with no window: Main sets the Steam flag, builds the scene through GameStart with
 * the build type named by the first argument, runs one frame and prints the screen. Each line of
 * standard input is then echoed, and Run acts on it and returns a frame count. Those frames run
 * and the active object tree is printed again. A command that fails to parse prints "unknown
 * command" and the loop goes on.
 */
using System;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Localization;
using UnityEngine.Localization.Settings;

/// <summary>
/// The host's part: starts the game with a build type, then runs the frames that each command of
/// standard input stands for and prints what the screen shows after it.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        // Steam counts as running only when some argument is exactly "steam". args[0] must name a
        // build type, or Main throws before any frame runs.
        SteamManager.Initialized = args.Contains("steam");
        GameStart.Run(Enum.Parse<GameManager.GameBuildType>(args[0]), args.Contains("all-branches"));
        Engine.RunFrame();
        PrintScreen();

        string line;
        // ReadLine returns null at the end of input, which ends the program.
        while ((line = Console.ReadLine()) != null)
        {
            // An empty line gives no words, so words[0] throws IndexOutOfRangeException and is
            // reported as an unknown command.
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            Console.WriteLine("> " + line);
            try
            {
                // A count of zero or less runs no frame, but the screen is still printed.
                for (var frames = Run(words); frames > 0; frames--)
                {
                    Engine.RunFrame();
                }

                PrintScreen();
            }
            catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException)
            {
                // Only argument, format and index failures count as bad commands; any other
                // exception leaves Main.
                Console.WriteLine("unknown command");
            }
        }
    }

    /// <summary>
    /// Does what the command asks and returns how many frames it stands for.
    /// </summary>
    private static int Run(string[] words)
    {
        // The invariant culture makes "0.5" parse with a dot whatever the machine's locale.
        float Number(int i) => float.Parse(words[i], CultureInfo.InvariantCulture);
        // A name that is not a member of the enum throws ArgumentException, which Main reports as
        // an unknown command.
        T Name<T>(int i) where T : struct => Enum.Parse<T>(words[i]);
        var player = RG.gm.musicPlayer;
        switch (words[0])
        {
            case "key":
                Input.PressKey(Name<KeyCode>(1));
                break;
            case "move":
                Input.mousePosition = new(Number(1), Number(2));
                break;
            case "click":
                Input.mousePosition = new(Number(1), Number(2));
                Input.PressMouseButton();
                break;
            case "wait":
                // Seconds become frames; with a deltaTime of 0.02, "wait 0.5" gives 0.5 / 0.02 =
                // 25 frames.
                return (int)Math.Round(Number(1) / Time.deltaTime);
            case "go":
                RG.gm.GoToScene(Name<GameManager.GameScene>(1));
                break;
            case "locale":
                LocalizationSettings.SelectedLocale = Locale.CreateLocale(words[1]);
                break;
            // "cd" with any other second word falls to default and throws.
            case "cd" when words[1] == "add":
                player.AddCd(Name<BonusType>(2));
                break;
            case "cd" when words[1] == "open":
                player.EnableCdPicker();
                break;
            case "ambience":
                player.PlayLevelAmbience(Name<MusicTrackTypes.MusicTrackType>(1));
                break;
            case "reset":
                // Root 0 is the main menu root, where GameStart put the MainMenuManager.
                RG.gm.sceneRoots[0].GetComponent<MainMenuManager>().ResetProgress();
                break;
            default:
                throw new ArgumentException(words[0]);
        }

        // Every command other than "wait" stands for one frame.
        return 1;
    }

    private static void PrintScreen()
    {
        Console.WriteLine("--- screen");
        Engine.roots.ForEach(root => Print(root.transform, ""));
    }

    /// <summary>
    /// A shown object with what it shows, then its shown children.
    /// </summary>
    private static void Print(Transform transform, string indent)
    {
        var go = transform.gameObject;
        // An inactive object is skipped together with its whole subtree.
        if (go.activeSelf)
        {
            var shows = go.GetComponents<Component>().Select(Describe).Where(text => text != null).ToList();
            Console.WriteLine(indent + go.name + (shows.Count > 0 ? ": " + string.Join(", ", shows) : ""));
            foreach (Transform child in transform)
            {
                Print(child, indent + "  ");
            }
        }
    }

    /// <summary>
    /// Null means the component shows nothing. The tint is added only when the colour's text
    /// differs from "#FFFFFFFF".
    /// </summary>
    private static string Describe(Component component) => component switch
    {
        TextMeshProUGUI text when !string.IsNullOrEmpty(text.text) => "\"" + text.text.Replace("\n", "\\n") + "\"",
        SpriteRenderer spriteRenderer when spriteRenderer.sprite != null =>
            "sprite " + spriteRenderer.sprite.name + (spriteRenderer.color.ToString() == "#FFFFFFFF" ? "" : " tinted " + spriteRenderer.color),
        CameraController camera => "material keywords: " + string.Join(" ", camera.cameraMaterial.shaderKeywords),
        BonusAsPickerItem item => "disc " + item.bonusType,
        _ => null,
    };
}
