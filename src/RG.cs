using UnityEngine.Localization.Settings;

/// <summary>
/// Static entry to the game's subsystems, set when the GameManager wakes.
/// </summary>
public static class RG
{
    /// <summary>
    /// The store app of the demo's wishlist address.
    /// </summary>
    public const uint expectedSteamAppId = 3688130;

    public static GameManager gm;
    public static DataManager data;
    public static RgInputManager input;
    public static SoundManager sound;
    public static AchievementManager achievements;

    /// <summary>
    /// The selected locale's text from the game's string table, or null for an unknown key.
    /// </summary>
    public static string Trns(string key) => LocalizationSettings.StringDatabase.GetLocalizedString("Strings", key);
}
