/// <summary>
/// Lists kinds of picker item; with no None member, the default value is DirtyBonus.
/// </summary>
public enum TypeOfPickerItem
{
    DirtyBonus,
    SetableBonus,
    CdDisc,
    Vhs
}
