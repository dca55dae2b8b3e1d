/// <summary>
/// Achievement names; Steam receives each one as the enum value's text.
/// </summary>
public static class AchievementTypes
{
    public enum AchievementType
    {
        PLAY_5_CDS
    }
}
