/// <summary>
/// Cut scenes; RunCutScene records one before switching to the cut-scene root.
/// </summary>
public enum CutSceneType
{
    Intro
}
