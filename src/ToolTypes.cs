/// <summary>
/// Tool kinds; a tool is available when the current save lists it.
/// </summary>
public static class ToolTypes
{
    public enum ToolType
    {
        CleaningCloth,
        Pickaxe,
        Axe,
        Flamethrower
    }

    public static bool IsToolTypeAvailable(ToolType toolType) => RG.data.css.availableTools.Contains(toolType);
}
