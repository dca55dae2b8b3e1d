using System;
using System.Collections.Generic;

/// <summary>
/// The progress kept in a save slot; a new instance is a new game's progress.
/// </summary>
[Serializable]
public class CurrentSaveState
{
    /// <summary>
    /// One opened level index per branch.
    /// </summary>
    public List<int> openedLevelIndexes = new() { 0, 0, 0, 0, 0, 0 };

    public bool isFirstTutorialFinished;
    public List<int> availableGaragePacks = new();
    public List<int> playedCds = new();

    /// <summary>
    /// A new game owns branch 0's tool.
    /// </summary>
    public List<ToolTypes.ToolType> availableTools = new() { ToolTypes.ToolType.CleaningCloth };
}
