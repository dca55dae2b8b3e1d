/// <summary>
/// Holds only the nested SoundType enum, which names sound effects, so callers refer to it as
/// SoundTypes.SoundType.
/// </summary>
public static class SoundTypes
{
    /// <summary>
    /// Members take implicit values from zero upward in declared order, so None is the default
    /// value, and inserting or reordering members renumbers every later one.
    /// </summary>
    public enum SoundType
    {
        None,
        TestSound,
        PinkNoise,
        AxeStrike,
        AxeMiss,
        AxeRiser,
        Bolt,
        Cancel,
        CleaningCloth,
        Clean,
        Click,
        Click2,
        Click3,
        Click4,
        CrunchNoise,
        Crackle,
        Elevator,
        FlamethrowerStart,
        GarageDoorMoving,
        GarageDoorEnd1,
        GarageDoorEnd2,
        GachaInit,
        GachaShine,
        GetMoneyFromBox,
        GetBonus,
        GetItem,
        GetItem2,
        HighlightMold,
        IceBreak,
        IceCrack,
        LevelFinished,
        LevelFinishedGarage,
        LevelUp,
        LockIsUnlocked,
        Pickaxe,
        PickaxeMiss,
        RiceToBag,
        Select,
        TvDisabled,
        TvEnabled,
        SetToy,
        ShopBuy,
        ShopBuyTool,
        Step,
        StickerToWall,
        UpdateTool,
        VentCoverOut,
        VhsTapeEject,
        VhsTapeInsert,
        Wrong,
    }
}
