/*
 * Drives the main menu through the Play helper. Each test starts a game of some build type,
 * optionally from a save JSON and with a hook that runs before the first frame. It then feeds
 * clicks at world positions, keys and elapsed seconds, and checks what the menu shows or what the
 * stubs print. Progress is a save with one level opened on branch zero, and Crt is the camera
 * material keyword that stands for the CRT look.
 */
using System.IO;
using UnityEngine;
using UnityEngine.Localization;
using UnityEngine.Localization.Settings;
using Xunit;
using static GameManager.GameBuildType;

public class MainMenuTests
{
    /// <summary>
    /// openedLevelIndexes holds one count per branch, and a 1 in the first slot is enough progress
    /// to turn New game into Continue in the tests below.
    /// </summary>
    private const string Progress = "{\"openedLevelIndexes\":[1,0,0,0,0,0]}";
    private const string Crt = "UNITY_UI_CRT_ENABLED";

    [Fact]
    public void DemoShowsReleaseSignAndTintedStoreButtons()
    {
        Play.Start(Demo);
        var menu = Play.Menu;

        Assert.True(menu.fullReleaseSignGo.activeSelf);
        Assert.Equal("Full release: coming soon", menu.fullReleaseSignText.text);
        Assert.False(menu.qr.activeSelf);
        // The Color stub prints #RRGGBBAA, so these strings pin the exact tint of each store
        // button, with full alpha.
        Assert.Equal("#6ADBD6FF", menu.wishlistButton.mainColor.ToString());
        Assert.Equal("Wishlist", menu.wishlistButton.text.text);
        Assert.Equal("#AAECE9FF", menu.surveyButton.mainColor.ToString());
        Assert.Equal("Feedback", menu.surveyButton.text.text);
    }

    [Fact]
    public void OfflineEventShowsQrWithoutSignOrStoreButtons()
    {
        Play.Start(OfflineEvent);
        var menu = Play.Menu;

        Assert.True(menu.qr.activeSelf);
        Assert.False(menu.fullReleaseSignGo.activeSelf || menu.wishlistButton.gameObject.activeSelf || menu.surveyButton.gameObject.activeSelf);
    }

    [Fact]
    public void ErrorMessageReplacesTheWholeSetUp()
    {
        // The hook sets errorMessage on the menu's MainMenuManager before any Awake or Start has
        // run, so the menu builds its first frame already in the error state.
        Play.Start(Demo, beforeFirstFrame: gm => gm.sceneRoots[0].GetComponent<MainMenuManager>().errorMessage = "Broken install");
        var menu = Play.Menu;

        Assert.Equal("Broken install", menu.errorText.text);
        Assert.False(menu.fullReleaseSignGo.activeSelf || menu.wishlistButton.gameObject.activeSelf);
        // A null buttonAction means the wishlist button would do nothing even if it were clicked.
        Assert.Null(menu.wishlistButton.buttonAction);
    }

    [Fact]
    public void StoreButtonsOpenTheStorePageOrTheSurvey()
    {
        Play.Start(Demo);

        // While SteamManager.Initialized is false, the store button at (0, -20) opens the browser,
        // and so does the survey button at (0, -40).
        Assert.Contains("browser opens https://store.steampowered.com/app/3688130/", Play.Printed(() => Play.Click(0, -20)));
        Assert.Contains("browser opens https://tally.so/r/VLZJQv", Play.Printed(() => Play.Click(0, -40)));
        // Once the stub reports a running Steam client, the same click goes through the Steam
        // overlay and prints no browser line at all.
        SteamManager.Initialized = true;
        var printed = Play.Printed(() => Play.Click(0, -20));
        Assert.Contains("steam overlay opens the store page of app 3688130", printed);
        Assert.DoesNotContain("browser", printed);
    }

    [Fact]
    public void LocaleChangeTranslatesTheReleaseSign()
    {
        Play.Start(Demo);

        // The setter raises SelectedLocaleChanged, and the sign must follow without another frame,
        // taking its text from the de entries of the table.
        LocalizationSettings.SelectedLocale = Locale.CreateLocale("de");

        Assert.Equal("Vollversion: bald erhältlich", Play.Menu.fullReleaseSignText.text);
    }

    [Theory]
    [InlineData(null, "New game")]
    [InlineData(Progress, "Continue")]
    [InlineData("{\"isFirstTutorialFinished\":true}", "Continue")]
    public void FirstButtonReadsContinueOnlyWithProgress(string save, string label)
    {
        // A null save starts with no save data, while a branch-zero level count and a finished
        // tutorial flag each count as progress.
        Play.Start(save: save);

        Assert.Equal(label, Play.Menu.mainMenuButtonManager.buttons[0][0].text.text);
    }

    [Fact]
    public void NewGameRunsTheIntroCutScene()
    {
        var gm = Play.Start();

        // (0, 10) is where the first menu button sits, and with no save it starts a new game.
        Play.Click(0, 10);

        Assert.True(Play.Shown(GameManager.GameScene.CutScene));
        Assert.False(Play.Shown(GameManager.GameScene.MainMenuScene));
        Assert.Equal(CutSceneType.Intro, gm.currentCutScene);
    }

    [Fact]
    public void ContinueGoesHomeThroughTheTransitionThenTheAberration()
    {
        var gm = Play.Start(save: Progress);

        Play.Click(0, 10);
        // isTransitionBlock is static and holds while the transition runs; 1.1 seconds of frames
        // is enough for the transition to finish and for the home room to show.
        Assert.True(GameManager.isTransitionBlock);
        Play.Seconds(1.1f);

        Assert.False(GameManager.isTransitionBlock);
        Assert.True(Play.Shown(GameManager.GameScene.TheHomeRoomScene));
        Assert.False(Play.Shown(GameManager.GameScene.MainMenuScene));
        // CHROMATIC_ABERRATION on the camera material shows that the aberration effect ran after
        // arriving home.
        Assert.Contains("CHROMATIC_ABERRATION", gm.cameraController.cameraMaterial.shaderKeywords);
    }

    [Fact]
    public void VideoStartsByKeyOrLowerLeftClickAndAnyKeyStopsIt()
    {
        var gm = Play.Start(OfflineEvent);
        var video = Play.Menu.videoPlayer;

        // C opens the video as a popup and drops the CRT keyword while it plays; X, as any key
        // would, closes it and brings CRT back.
        Play.Key(KeyCode.C);
        Assert.True(video.activeSelf && GameManager.isPopupOpened);
        Assert.DoesNotContain(Crt, gm.cameraController.cameraMaterial.shaderKeywords);
        Play.Key(KeyCode.X);
        Assert.False(video.activeSelf || GameManager.isPopupOpened);
        Assert.Contains(Crt, gm.cameraController.cameraMaterial.shaderKeywords);
        // A click at (-80, -10) misses the lower-left zone but one at (-90, -10) hits it, so the
        // zone's right edge lies between these two x values.
        Play.Click(-80, -10);
        Assert.False(video.activeSelf);
        Play.Click(-90, -10);
        Assert.True(video.activeSelf);
    }

    [Fact]
    public void CrtStaysOffAfterTheVideoWhenTheSettingIsHigh()
    {
        var gm = Play.Start(OfflineEvent);
        // A settings_crt value near 1 keeps the CRT keyword off after the video is opened and then
        // closed by the second C.
        RG.data.saveData.settings_crt = 0.99f;

        Play.Key(KeyCode.C);
        Play.Key(KeyCode.C);

        Assert.DoesNotContain(Crt, gm.cameraController.cameraMaterial.shaderKeywords);
    }

    [Fact]
    public void IdleTimeStartsTheVideoAndAKeyRestartsTheCount()
    {
        Play.Start(OfflineEvent);
        var video = Play.Menu.videoPlayer;

        // Fifty idle seconds don't start the video. The X press restarts the count, so 50 more
        // don't start it either, but 11 beyond that (61 since the key) do. The idle limit
        // therefore lies between 50 and 61 seconds.
        Play.Seconds(50);
        Play.Key(KeyCode.X);
        Play.Seconds(50);
        Assert.False(video.activeSelf);
        Play.Seconds(11);
        Assert.True(video.activeSelf);
    }

    [Fact]
    public void ReturningToTheEventMenuResetsProgress()
    {
        // Progress, a CD, an open picker, a tape and a non-None room status set up every piece
        // that the return to the event menu must clear.
        var gm = Play.Start(OfflineEvent, Progress);
        gm.musicPlayer.AddCd(BonusType.CdDiscPiano);
        gm.musicPlayer.EnableCdPicker();
        gm.homeRoomManager.tvVhsManager.currentVhs = VhsType.Pizza;
        gm.homeRoomManager.currentRoomStatusType = (RoomStatusType)1;
        Assert.Equal("Continue", Play.Menu.mainMenuButtonManager.buttons[0][0].text.text);

        // Going home and back, with a tenth of a second of frames after each step, makes the event
        // build reset its progress.
        gm.GoToScene(GameManager.GameScene.TheHomeRoomScene);
        Play.Seconds(0.1f);
        gm.GoToScene(GameManager.GameScene.MainMenuScene);
        Play.Seconds(0.1f);

        // The reset deletes save_0.json from the data folder, and it clears the CDs, the picker
        // items, the tape and the room status.
        Assert.False(File.Exists(Path.Combine(Play.dataPath, "save_0.json")));
        Assert.Equal("New game", Play.Menu.mainMenuButtonManager.buttons[0][0].text.text);
        Assert.Empty(gm.musicPlayer.availableCdDisc);
        Assert.Empty(gm.musicPlayer.itemPickerForCds.transform);
        Assert.Equal(VhsType.None, gm.homeRoomManager.tvVhsManager.currentVhs);
        Assert.Equal(RoomStatusType.None, gm.homeRoomManager.currentRoomStatusType);
    }
}
