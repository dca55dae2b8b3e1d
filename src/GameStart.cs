/*
 * Builds the whole scene in code before the first frame. It makes one GameManager object carrying
 * the subsystems, a cursor, a camera, a screen cover, one root object per GameScene, and a hidden
 * Assets object that holds templates. Child, Renderer and Button make parented objects, and Blank
 * makes empty sprites named after what they show. The printed screen therefore reads as object
 * names and sprite names. References are assigned as each object is made, and the final GoToScene
 * leaves only the main menu root active.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using static ToolTypes.ToolType;

/// <summary>
/// The start: builds what the game's scene holds (its objects, their references, the inspector's
/// values and blank art named after what it shows) and shows the main menu. The host runs the frames.
/// </summary>
public static class GameStart
{
    public static GameManager Run(GameManager.GameBuildType buildType, bool allLevelBranchesAreAvailable)
    {
        var gmGo = new GameObject("GameManager");
        var gm = gmGo.AddComponent<GameManager>();
        gm.GAME_BUILD_TYPE = buildType;
        gm.allLevelBranchesAreAvailable = allLevelBranchesAreAvailable;
        gmGo.AddComponent<DataManager>();
        gmGo.AddComponent<RgInputManager>();
        gmGo.AddComponent<AchievementManager>();
        var sound = gmGo.AddComponent<SoundManager>();
        // Two sources on one object: SoundManager plays one-shots through the first and music
        // through the second.
        sound.soundSource = gmGo.AddComponent<AudioSource>();
        sound.musicSource = gmGo.AddComponent<AudioSource>();
        // One clip for each enum name, in declaration order, so SoundManager's index by (int)type
        // finds the clip of that name. Sounds are 1 long and music tracks 120.
        sound.soundClips = Clips<SoundTypes.SoundType>(1);
        sound.musicClips = Clips<MusicTrackTypes.MusicTrackType>(120);
        gm.garageController = gmGo.AddComponent<GarageController>();
        gm.bonusManager = gmGo.AddComponent<BonusManager>();
        gm.levelManager = gmGo.AddComponent<LevelManager>();
        gm.levelManager.characterController = gmGo.AddComponent<CharacterController>();
        gm.levelTypes = gmGo.AddComponent<LevelTypes>();
        // Each entry gives its mission point's x and y, then its fresh cash and its coins.
        gm.levelTypes.levels = new()
        {
            NewLevel(LevelType.FridgeLevel1, -100, 40, 0, 0),
            NewLevel(LevelType.FridgeLevel2, -70, 40, 20, 0),
            NewLevel(LevelType.FridgeLevel3, -40, 40, 30, 1),
            NewLevel(LevelType.FreezerLevel1, -100, 0, 40, 1),
            NewLevel(LevelType.Garage, -70, 0, 50, 0),
            NewLevel(LevelType.ShedLevel1, -40, 0, 60, 2),
            NewLevel(LevelType.OvenLevel1, -100, -40, 70, 2),
            NewLevel(LevelType.BasementLevel1, -70, -40, 80, 3),
            NewLevel(LevelType.BasementLevel2, -40, -40, 90, 3),
        };
        // Both sprite lists follow ToolType order, so a tool's int value indexes its sprite.
        var tools = Enum.GetNames(typeof(ToolTypes.ToolType));
        GameManager.spriteCollections = new()
        {
            toolSprites = tools.Select(tool => Blank("tool " + tool)).ToList(),
            toolSpritesBig = tools.Select(tool => Blank("big tool " + tool)).ToList(),
        };

        var cursorRenderer = Renderer(gmGo, "Cursor", "cursor");
        // The same CursorController is shared by GameManager and LevelManager.
        var cursor = gm.levelManager.cursorController = gm.cursorController = cursorRenderer.gameObject.AddComponent<CursorController>();
        cursor.cursorView = cursor.gameObject.AddComponent<CursorView>();
        cursor.cursorView.spriteRenderer = cursorRenderer;
        // The default sprite is the "cursor" sprite that Renderer just made.
        cursor.cursorView.defaultSprite = cursorRenderer.sprite;
        cursor.cursorView.pointSprite = Blank("pointing cursor");

        gm.cameraController = Child<CameraController>(gmGo, "Camera");
        gm.cameraController.cameraMaterial = new();
        // The CRT keyword is on from the start, and the printed camera line lists it.
        gm.cameraController.cameraMaterial.EnableKeyword("UNITY_UI_CRT_ENABLED");

        var transition = gm.screenTransitionController = gmGo.AddComponent<ScreenTransitionController>();
        // The cover starts hidden.
        transition.cover = Renderer(gmGo, "ScreenCover", "screen cover", false);
        transition.mainMenuScreenColor = new(0.1f, 0.1f, 0.2f, 1);
        transition.homeRoomColor = new(0.3f, 0.2f, 0.1f, 1);
        transition.mapColor = new(0.1f, 0.3f, 0.2f, 1);

        // Roots follow GameScene order, so GoToScene's (int)scene picks the right one; for
        // example, MissionMapScene is roots[2].
        var roots = gm.sceneRoots = Enum.GetNames(typeof(GameManager.GameScene)).Select(scene => new GameObject(scene)).ToList();
        var assets = new GameObject("Assets");
        // Templates live under this inactive object, so Print never shows them.
        assets.SetActive(false);

        var menu = roots[0].AddComponent<MainMenuManager>();
        menu.errorMessage = "";
        menu.inactiveTimerMax = 60;
        menu.errorText = Child<TextMeshProUGUI>(roots[0], "ErrorText");
        menu.fullReleaseSignText = Child<TextMeshProUGUI>(roots[0], "ReleaseSign", false);
        menu.fullReleaseSignGo = menu.fullReleaseSignText.gameObject;
        var firstButton = Button(roots[0], "NewGameButton", 10, true);
        firstButton.buttonAction = menu.RunNewGameOrContinue;
        menu.mainMenuButtonManager = roots[0].AddComponent<ButtonManager>();
        // The menu's button grid has one row holding just the new-game button.
        menu.mainMenuButtonManager.buttons = new[] { new[] { firstButton } };
        menu.wishlistButton = Button(roots[0], "WishlistButton", -20, false);
        menu.surveyButton = Button(roots[0], "FeedbackButton", -40, false);
        menu.qr = Renderer(roots[0], "Qr", "qr code", false).gameObject;
        menu.videoPlayer = Renderer(roots[0], "VideoPlayer", "event video", false).gameObject;

        gm.homeRoomManager = gmGo.AddComponent<HomeRoomManager>();
        gm.homeRoomManager.tvVhsManager = gmGo.AddComponent<TvVhsManager>();
        var musicPlayer = gm.musicPlayer = gmGo.AddComponent<MusicPlayer>();
        // The CD picker is a hidden child of the home room root, centred at y = -60 and 50 high.
        var picker = musicPlayer.itemPickerForCds = Renderer(roots[1], "CdPicker", "cd picker panel", false).gameObject.AddComponent<ItemPicker>();
        picker.transform.position = new(0, -60);
        picker.itemPickerPanelHeight = 50;
        var cd = Renderer(assets, "CdForPicker", "cd").gameObject.AddComponent<BonusAsPickerItem>();
        cd.spriteRenderer = cd.GetComponent<SpriteRenderer>();
        musicPlayer.cdForPickerPrefab = cd.gameObject;

        var map = gm.missionManager = roots[2].AddComponent<MissionManager>();
        map.textMissionBody = Child<TextMeshProUGUI>(roots[2], "MissionText");
        map.textMissionReward = Child<TextMeshProUGUI>(roots[2], "RewardText");
        map.textCash = Child<TextMeshProUGUI>(roots[2], "CashText");
        map.textRequiredTools = Child<TextMeshProUGUI>(roots[2], "RequiredToolsText");
        // A renderer made with a null sprite prints nothing until it gets a sprite.
        map.guyIconSpriteRenderer = Renderer(roots[2], "GuyIcon", null);
        map.rewardMoneyPanel = Renderer(roots[2], "RewardMoneyPanel", "reward money panel").gameObject;
        map.toolsRequiredSr = Renderer(roots[2], "RequiredTool", null);
        map.toolsRequiredSr1 = Renderer(roots[2], "RequiredTool1", null);
        map.toolsRequiredSr2 = Renderer(roots[2], "RequiredTool2", null);
        map.okButton = Renderer(roots[2], "OkButton", null);
        map.buttonSprites = new() { Blank("ok button"), Blank("replay button") };
        // One entry for each of the six branches.
        map.toolTypesRequired = new() { CleaningCloth, Pickaxe, CleaningCloth, Axe, Flamethrower, CleaningCloth };
        map.toolTypesRequiredForCombo = new()
        {
            new() { tools = new() { Pickaxe, Axe } },
            new() { tools = new() { CleaningCloth, Axe, Flamethrower } },
        };
        // A mission point template under Assets, with its own debug text and a hidden selection
        // mark.
        var point = Renderer(assets, "MissionPoint", null).gameObject.AddComponent<MissionPointController>();
        point.spriteRenderer = point.GetComponent<SpriteRenderer>();
        point.debugLevelText = Child<TextMeshProUGUI>(point.gameObject, "DebugText");
        point.selectionMark = Renderer(point.gameObject, "Selection", "selection mark", false).gameObject;
        point.lockedSprite = Blank("locked point");
        point.playedSprite = Blank("played point");
        point.openSprite = Blank("open point");
        map.missionPointGo = point.gameObject;

        gm.GoToScene(GameManager.GameScene.MainMenuScene);
        return gm;
    }

    /// <summary>
    /// The object is parented and its active state is set before the component is added.
    /// </summary>
    private static T Child<T>(GameObject parent, string name, bool shown = true) where T : Component, new()
    {
        var go = new GameObject(name);
        go.transform.parent = parent.transform;
        go.SetActive(shown);
        return go.AddComponent<T>();
    }

    /// <summary>
    /// A null spriteName leaves the renderer with no sprite.
    /// </summary>
    private static SpriteRenderer Renderer(GameObject parent, string name, string spriteName, bool shown = true)
    {
        var spriteRenderer = Child<SpriteRenderer>(parent, name, shown);
        spriteRenderer.sprite = spriteName == null ? null : Blank(spriteName);
        return spriteRenderer;
    }

    /// <summary>
    /// A 60 by 16 button at (0, y) with its label.
    /// </summary>
    private static ButtonController Button(GameObject parent, string name, float y, bool shown)
    {
        var button = Renderer(parent, name, "button", shown).gameObject.AddComponent<ButtonController>();
        button.spriteRenderer = button.GetComponent<SpriteRenderer>();
        button.transform.position = new(0, y);
        button.size = new(60, 16);
        button.text = Child<TextMeshProUGUI>(button.gameObject, "Label");
        return button;
    }

    /// <summary>
    /// Blank sprites carry only a name, which the screen print shows.
    /// </summary>
    private static Sprite Blank(string name) => new() { name = name };

    private static List<AudioClip> Clips<T>(float length) where T : Enum =>
        Enum.GetNames(typeof(T)).Select(clip => new AudioClip { name = clip, length = length }).ToList();

    /// <summary>
    /// Every level's guy sprite is named after its level type.
    /// </summary>
    private static Level NewLevel(LevelType levelType, float x, float y, int freshCash, int coins) =>
        new() { levelType = levelType, missionPoint = new(x, y), missionFreshCash = freshCash, missionCoins = coins, missionGuy = Blank("guy of " + levelType) };
}
