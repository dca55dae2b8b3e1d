using System.Collections.Generic;
using UnityEngine;

public class LevelTypes : MonoBehaviour
{
    [SerializeField] public List<Level> levels;

    /// <summary>
    /// The levels of each branch, in order: branch 2 is the garage, branch 5 the tool combos.
    /// </summary>
    public List<List<LevelType>> GetAllLevelTypes() => new List<List<LevelType>>
    {
        new List<LevelType> { LevelType.FridgeLevel1, LevelType.FridgeLevel2, LevelType.FridgeLevel3 },
        new List<LevelType> { LevelType.FreezerLevel1 },
        new List<LevelType> { LevelType.Garage },
        new List<LevelType> { LevelType.ShedLevel1 },
        new List<LevelType> { LevelType.OvenLevel1 },
        new List<LevelType> { LevelType.BasementLevel1, LevelType.BasementLevel2 },
    };
}
