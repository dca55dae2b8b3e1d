/// <summary>
/// Levels in the order GameStart lists them; GetAllLevelTypes groups these levels by branch.
/// </summary>
public enum LevelType
{
    FridgeLevel1,
    FridgeLevel2,
    FridgeLevel3,
    FreezerLevel1,
    Garage,
    ShedLevel1,
    OvenLevel1,
    BasementLevel1,
    BasementLevel2
}
