/*
 * Drives the mission map. OpenMap starts a game of a given build type, with an optional save JSON
 * and an all-branches switch, then goes to MissionMapScene and runs one frame so the map's points
 * exist. Points collects the map's children that carry a MissionPointController, and Point picks
 * one by branch and index. The tests then check positions, sprite names and panel texts after
 * clicks, keys and elapsed seconds.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static GameManager.GameBuildType;
using static GameManager.GameScene;

public class MissionMapTests
{
    /// <summary>
    /// Red with alpha A4 (about 0.64), as the Color stub prints it; the map gives a missing tool
    /// this tint.
    /// </summary>
    private const string Red = "#FF0000A4";

    private static GameManager OpenMap(GameManager.GameBuildType buildType = Release, string save = null, bool allBranches = false)
    {
        var gm = Play.Start(buildType, save, allBranches);
        gm.GoToScene(MissionMapScene);
        // One frame runs Awake, OnEnable and Start for the scene's behaviours before any test
        // looks at the map.
        Engine.RunFrame();
        return gm;
    }

    private static MissionPointController[] Points(GameManager gm) =>
        gm.missionManager.GetComponent<Transform>().Cast<Transform>().Select(t => t.GetComponent<MissionPointController>()).Where(p => p != null).ToArray();

    private static MissionPointController Point(GameManager gm, int branch, int index) =>
        Points(gm).Single(p => p.levelBranch == branch && p.levelIndex == index);

    [Fact]
    public void FreshMapShowsTheFirstPointOnceWithThePrompt()
    {
        var gm = OpenMap();
        // Going to the map a second time while it is open must not add a second copy of the first
        // point.
        gm.GoToScene(MissionMapScene);

        var point = Assert.Single(Points(gm));
        Assert.Equal(new Vector3(-100, 40).ToString(), point.transform.position.ToString());
        Assert.Equal("open point", point.spriteRenderer.sprite.name);
        Assert.Equal("Select a mission", gm.missionManager.textMissionBody.text);
        Assert.False(gm.missionManager.okButton.gameObject.activeSelf);
    }

    [Theory]
    [InlineData(2, 1)]
    [InlineData(3, 2)]
    [InlineData(5, 3)]
    [InlineData(9, 4)]
    [InlineData(13, 5)]
    [InlineData(15, 6)]
    public void BranchesOpenWithBranchZeroProgress(int opened, int branches)
    {
        // Two opened levels give one branch, three give two, five give three, nine give four,
        // thirteen give five and fifteen give all six.
        var gm = OpenMap(save: "{\"openedLevelIndexes\":[" + opened + ",0,0,0,0,0]}");

        Assert.Equal(branches, Points(gm).Select(p => p.levelBranch).Distinct().Count());
    }

    [Fact]
    public void AllBranchesShowLabelledPointsLockedWithoutTools()
    {
        // allBranches with no save yields six points, and only branch 0's first point is open; the
        // others checked stay locked until tools are available.
        var gm = OpenMap(allBranches: true);

        Assert.Equal(6, Points(gm).Length);
        Assert.Equal("1a Freezer", Point(gm, 1, 0).debugLevelText.text);
        Assert.Equal("Garage", Point(gm, 2, 0).debugLevelText.text);
        Assert.Equal("open point", Point(gm, 0, 0).spriteRenderer.sprite.name);
        Assert.All(new[] { Point(gm, 1, 0), Point(gm, 2, 0), Point(gm, 5, 0) }, p => Assert.Equal("locked point", p.spriteRenderer.sprite.name));
    }

    [Fact]
    public void ToolsCombosAndGaragePacksUnlockPointsAndPlayedOnesShow()
    {
        // Branch zero at 2 marks its index 1 as played and index 2 as open. With tools 0, 1 and 2,
        // branch 1 opens, and garage pack 0 opens branch 2. Branch 5 at 1 shows index 0 as played
        // and index 1 as still locked.
        var gm = OpenMap(save: "{\"openedLevelIndexes\":[2,0,0,0,0,1],\"availableTools\":[0,1,2],\"availableGaragePacks\":[0]}", allBranches: true);

        Assert.Equal("played point", Point(gm, 0, 1).spriteRenderer.sprite.name);
        Assert.Equal("open point", Point(gm, 0, 2).spriteRenderer.sprite.name);
        Assert.Equal("open point", Point(gm, 1, 0).spriteRenderer.sprite.name);
        Assert.Equal("open point", Point(gm, 2, 0).spriteRenderer.sprite.name);
        Assert.Equal("played point", Point(gm, 5, 0).spriteRenderer.sprite.name);
        Assert.Equal("locked point", Point(gm, 5, 1).spriteRenderer.sprite.name);
    }

    [Fact]
    public void ClickingAPointSelectsItAndShowsItsJob()
    {
        var gm = OpenMap(save: "{\"openedLevelIndexes\":[2,0,0,0,0,0]}");
        var map = gm.missionManager;

        // (-72, 42) lands on point 0/1. The click plays the Click sound and fills the panel with
        // that level's job, cash, client icon, tool and reward.
        Assert.Contains("sound plays Click", Play.Printed(() => Play.Click(-72, 42)));

        Assert.True(Point(gm, 0, 1).isSelected);
        Assert.Equal(new Vector2Int(0, 1), gm.selectedBranchAndIndex);
        Assert.Equal("Mind the sausage. Clean a big fridge.", map.textMissionBody.text);
        Assert.Equal("20\n", map.textCash.text);
        Assert.Equal("guy of FridgeLevel2", map.guyIconSpriteRenderer.sprite.name);
        Assert.Equal("big tool CleaningCloth", map.toolsRequiredSr.sprite.name);
        Assert.True(map.rewardMoneyPanel.activeSelf);
        Assert.True(map.okButton.gameObject.activeSelf);
        // A played level offers a replay button. The click at (-40, 40) then shows a level with an
        // ok button and an item reward instead of money.
        Assert.Equal("replay button", map.okButton.sprite.name);
        Play.Click(-40, 40);
        Assert.False(map.rewardMoneyPanel.activeSelf);
        Assert.Equal("ok button", map.okButton.sprite.name);
        Assert.Equal("Reward:\nA media player\n\n", map.textMissionReward.text);
    }

    [Fact]
    public void MissingToolsShowRedAndCombosShowEachTool()
    {
        var gm = OpenMap(allBranches: true);
        var map = gm.missionManager;

        // With no tools, the point at (-100, 0) needs one the save lacks, so its tool icon turns
        // red and no ok button shows.
        Play.Click(-100, 0);
        Assert.Equal(Red, map.toolsRequiredSr.color.ToString());
        Assert.False(map.okButton.gameObject.activeSelf);
        // A two-tool level empties the single tool slot and shows each tool in its own slot, with
        // the missing Axe in red.
        Play.Click(-70, -40);
        Assert.Null(map.toolsRequiredSr.sprite);
        Assert.Equal("tool Pickaxe", map.toolsRequiredSr1.sprite.name);
        Assert.Equal("tool Axe", map.toolsRequiredSr2.sprite.name);
        Assert.Equal(Red, map.toolsRequiredSr2.color.ToString());
    }

    [Fact]
    public void GaragePointFollowsGaragePacks()
    {
        var gm = OpenMap(allBranches: true);

        // Without garage packs the garage point shows the no-orders text and no ok button. Adding
        // pack 0 and reopening the map lets it be played.
        Play.Click(-70, 0);
        Assert.False(gm.missionManager.okButton.gameObject.activeSelf);
        Assert.Equal("No orders yet.", gm.missionManager.textMissionBody.text);

        RG.data.css.availableGaragePacks.Add(0);
        gm.GoToScene(MissionMapScene);
        Play.Click(-70, 0);
        Assert.True(gm.missionManager.okButton.gameObject.activeSelf);
        Assert.Equal("Wash a car.", gm.missionManager.textMissionBody.text);
    }

    [Theory]
    [InlineData(Demo, "Thanks for playing the demo!")]
    [InlineData(Release, "Select a mission")]
    public void DemosThankForPlayingOnceNoLevelIsLeft(GameManager.GameBuildType buildType, string text)
    {
        // Branch 0 at 3 and branch 1 at 1 leave the demo nothing more to play, so it thanks the
        // player, while the release build still prompts for a mission.
        var gm = OpenMap(buildType, "{\"openedLevelIndexes\":[3,1,0,0,0,0]}");

        Assert.Equal(text, gm.missionManager.textMissionBody.text);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void GoZoneOrXRunsTheSelectedLevel(bool byKey)
    {
        var gm = OpenMap(save: "{\"openedLevelIndexes\":[1,0,0,0,0,0]}");
        // (-70, 40) selects the FridgeLevel2 point, and then either X or a click on the go zone at
        // (150, -80) starts it, playing Click3.
        Play.Click(-70, 40);

        var printed = Play.Printed(() =>
        {
            if (byKey)
            {
                Play.Key(KeyCode.X);
            }
            else
            {
                Play.Click(150, -80);
            }
        });
        // 1.1 seconds lets the transition finish before the test checks the gameplay scene.
        Play.Seconds(1.1f);

        Assert.Contains("sound plays Click3", printed);
        Assert.True(Play.Shown(LevelGameplayScene));
        Assert.Equal(LevelType.FridgeLevel2, gm.currentLevelType);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void EscapeOrExitGoesHomeAndClearsTheSelection(bool byKey)
    {
        var gm = OpenMap();
        // Selecting the first point at (-100, 40) gives the exit something to clear.
        Play.Click(-100, 40);

        if (byKey)
        {
            Play.Key(KeyCode.Escape);
        }
        else
        {
            Play.Click(160, 90);
        }

        Assert.True(Play.Shown(TheHomeRoomScene));
        // (-1, -1) marks that nothing is selected.
        Assert.Equal(new Vector2Int(-1, -1), gm.selectedBranchAndIndex);
    }

    [Fact]
    public void MapTakesNoInputDuringATransition()
    {
        OpenMap();
        Play.Click(-100, 40);
        // X starts the level transition, and the Escape pressed during it must be ignored, so
        // gameplay shows afterwards, not home.
        Play.Key(KeyCode.X);

        Play.Key(KeyCode.Escape);
        Play.Seconds(1.1f);

        Assert.True(Play.Shown(LevelGameplayScene));
    }

    [Fact]
    public void CursorPointsOverPointsAndZones()
    {
        var gm = OpenMap();
        var cursor = gm.cursorController.cursorView.spriteRenderer;

        // The click leaves the mouse over the point, so the cursor points. At (0, 0) it is over
        // nothing, and over the go zone and the exit zone it points again.
        Play.Click(-100, 40);
        Assert.Equal("pointing cursor", cursor.sprite.name);
        Input.mousePosition = new Vector3(0, 0);
        Engine.RunFrame();
        Assert.Equal("cursor", cursor.sprite.name);
        Input.mousePosition = new Vector3(150, -80);
        Engine.RunFrame();
        Assert.Equal("pointing cursor", cursor.sprite.name);
        Input.mousePosition = new Vector3(160, 90);
        Engine.RunFrame();
        Assert.Equal("pointing cursor", cursor.sprite.name);
    }
}
