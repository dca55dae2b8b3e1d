using System.IO;
using UnityEngine;

/// <summary>
/// Progress (css) from save slot 0 and the settings, both JSON files in the persistent data folder.
/// </summary>
public class DataManager : MonoBehaviour
{
    [SerializeField] public float settingsMusic = 1;

    public CurrentSaveState css = new();
    public SaveData saveData = new();

    private void Awake()
    {
        css = Load(SlotFile(0), css);
        saveData = Load("settings.json", saveData);
    }

    public void DeleteSaveData(int slot) => File.Delete(Path.Combine(Application.persistentDataPath, SlotFile(slot)));

    public void SetDefaultValues() => css = new CurrentSaveState();

    private static string SlotFile(int slot) => "save_" + slot + ".json";

    private static T Load<T>(string file, T fallback)
    {
        var path = Path.Combine(Application.persistentDataPath, file);
        return File.Exists(path) ? JsonUtility.FromJson<T>(File.ReadAllText(path)) : fallback;
    }
}
