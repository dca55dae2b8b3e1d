using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the game's subsystems and switches between scenes, each scene being one root object.
/// </summary>
public class GameManager : MonoBehaviour
{
    public enum GameBuildType
    {
        /// <summary>
        /// The full game.
        /// </summary>
        Release,
        Demo,
        MainSkuDemo,
        OfflineEvent
    }

    public enum GameScene
    {
        MainMenuScene,
        TheHomeRoomScene,
        MissionMapScene,
        LevelGameplayScene,
        CutScene
    }

    public static GameManager instance;
    public static bool isPopupOpened;
    public static bool isTransitionBlock;
    public static SpriteCollections spriteCollections;
    public static HomeRoomManager hrManager;

    [SerializeField] public GameBuildType GAME_BUILD_TYPE;
    [SerializeField] public bool allLevelBranchesAreAvailable;
    [SerializeField] public List<GameObject> sceneRoots;
    [SerializeField] public CutSceneType currentCutScene;

    [SerializeField] public CameraController cameraController;
    [SerializeField] public ScreenTransitionController screenTransitionController;
    [SerializeField] public CursorController cursorController;
    [SerializeField] public GarageController garageController;
    [SerializeField] public HomeRoomManager homeRoomManager;
    [SerializeField] public LevelManager levelManager;
    [SerializeField] public BonusManager bonusManager;
    [SerializeField] public MusicPlayer musicPlayer;
    [SerializeField] public LevelTypes levelTypes;
    [SerializeField] public MissionManager missionManager;

    public CursorController cursor => cursorController;

    /// <summary>
    /// The branch and index that the mission map has selected.
    /// </summary>
    public Vector2Int selectedBranchAndIndex => missionManager.selectedMissionBranchAndIndex;

    public LevelType currentLevelType => levelTypes.GetAllLevelTypes()[selectedBranchAndIndex.x][selectedBranchAndIndex.y];

    private void Awake()
    {
        RG.gm = instance = this;
        hrManager = homeRoomManager;
        RG.data = GetComponent<DataManager>();
        RG.input = GetComponent<RgInputManager>();
        RG.sound = GetComponent<SoundManager>();
        RG.achievements = GetComponent<AchievementManager>();
    }

    public void GoToScene(GameScene scene)
    {
        for (var i = 0; i < sceneRoots.Count; i++)
        {
            sceneRoots[i].SetActive(i == (int)scene);
        }

        if (scene == GameScene.MissionMapScene)
        {
            missionManager.OnOpen();
        }
    }

    /// <summary>
    /// Input is blocked while the screen fades through the two colours around the scene switch; the
    /// callback runs once the new scene shows.
    /// </summary>
    public IEnumerator goToSceneWithTransition(GameScene scene, Color fromColor, Color toColor, Action callback)
    {
        isTransitionBlock = true;
        var cover = screenTransitionController.cover;
        cover.color = fromColor;
        cover.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.5f);

        GoToScene(scene);
        cover.color = toColor;
        yield return new WaitForSeconds(0.5f);

        cover.gameObject.SetActive(false);
        isTransitionBlock = false;
        callback();
    }

    public void RunCutScene(CutSceneType cutSceneType)
    {
        currentCutScene = cutSceneType;
        GoToScene(GameScene.CutScene);
    }

    /// <summary>
    /// Whether the branch has a level left at its opened index, or, without the current one, after it.
    /// </summary>
    public bool IsBranchHaveLevels(int branch, bool includeCurrent) =>
        RG.data.css.openedLevelIndexes[branch] + (includeCurrent ? 0 : 1) < levelTypes.GetAllLevelTypes()[branch].Count;
}
