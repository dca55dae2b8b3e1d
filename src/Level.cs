using System;
using UnityEngine;

/// <summary>
/// A level's place on the mission map, its rewards and the guy who orders the job.
/// </summary>
[Serializable]
public class Level
{
    public LevelType levelType;
    public Vector3 missionPoint;
    public int missionFreshCash;
    public int missionCoins;
    public Sprite missionGuy;
}
