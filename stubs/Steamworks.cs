// Stand-in for Steamworks.NET and its SteamManager. No Steam client runs here unless the host says
// one does; the calls print what the Steam client would do.
using System;

namespace Steamworks
{
    public struct AppId_t
    {
        public readonly uint m_AppId;

        public AppId_t(uint value) => m_AppId = value;
    }

    public enum EOverlayToStoreFlag
    {
        k_EOverlayToStoreFlag_None
    }

    public static class SteamFriends
    {
        public static void ActivateGameOverlayToStore(AppId_t appId, EOverlayToStoreFlag flag) =>
            Console.WriteLine("steam overlay opens the store page of app " + appId.m_AppId);
    }

    public static class SteamUserStats
    {
        public static void SetAchievement(string name) => Console.WriteLine("steam sets achievement " + name);
        public static void StoreStats() => Console.WriteLine("steam stores stats");
    }
}

public class SteamManager
{
    /// <summary>
    /// False, as on a machine with no Steam client, unless the host says that one runs.
    /// </summary>
    public static bool Initialized { get; set; }
}
