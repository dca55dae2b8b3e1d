using System;

/// <summary>
/// The settings, kept apart from the save slots.
/// </summary>
[Serializable]
public class SaveData
{
    public float settings_crt;
}
