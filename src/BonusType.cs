/// <summary>
/// Kinds of bonus a picker item carries; "cd add" takes these names.
/// </summary>
public enum BonusType
{
    StickerEgg,
    CdDiscJunglePs1,
    CdDiscChillVol1,
    CdDiscChillVol2,
    CdDisc3WOH,
    CdDiscOtherCdR,
    CdDiscJazzhop,
    CdDiscAmbient1,
    CdDiscAmbient2,
    CdDiscPiano,
    CdDiscPressure
}
