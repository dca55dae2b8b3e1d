using Steamworks;
using UnityEngine;

public class AchievementManager : MonoBehaviour
{
    /// <summary>
    /// Sets and stores the achievement on Steam, when Steam runs.
    /// </summary>
    public void SetAchievementToServices(AchievementTypes.AchievementType achievementType)
    {
        if (SteamManager.Initialized)
        {
            SteamUserStats.SetAchievement(achievementType.ToString());
            SteamUserStats.StoreStats();
        }
    }
}
