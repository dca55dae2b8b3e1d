/*
 * Checks the home room's music player. HomeRoom starts a game, goes to the home room, adds the
 * given discs and runs a frame, and Offered lists the disc types that the CD picker currently
 * holds. The tests follow the music and sound lines that the AudioSource stub prints, clicks on
 * the picker at world points, and elapsed seconds.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static BonusType;
using static MusicTrackTypes.MusicTrackType;

public class MusicPlayerTests
{
    private static MusicPlayer HomeRoom(params BonusType[] discs)
    {
        var gm = Play.Start();
        gm.GoToScene(GameManager.GameScene.TheHomeRoomScene);
        discs.ToList().ForEach(gm.musicPlayer.AddCd);
        // One frame after the discs are added lets the home room's behaviours wake and start
        // before the test acts.
        Engine.RunFrame();
        return gm.musicPlayer;
    }

    private static BonusType[] Offered(MusicPlayer player) => player.itemPickerForCds.items.Select(item => item.bonusType).ToArray();

    [Fact]
    public void AmbiencePlaysUnlessACdPlays()
    {
        var player = HomeRoom();

        // Ambience plays while no CD plays. Once a CD plays, a new ambience request prints
        // nothing, though currentAmbienceTrack still takes the requested value.
        Assert.Contains("music plays AmbienceHomeRoom", Play.Printed(() => player.PlayLevelAmbience(AmbienceHomeRoom)));
        player.PlayCd(CdDiscPiano);
        Assert.Empty(Play.Printed(() => player.PlayLevelAmbience(None)));
        Assert.Equal(None, player.currentAmbienceTrack);
    }

    [Fact]
    public void OpeningWithoutDiscsPlaysWrong()
    {
        var player = HomeRoom();

        // With no discs the picker stays closed and the Wrong sound plays.
        Assert.Contains("sound plays Wrong", Play.Printed(() => player.EnableCdPicker()));
        Assert.False(player.itemPickerForCds.gameObject.activeSelf);
    }

    [Theory]
    [InlineData(1, 50)]
    [InlineData(3, 100)]
    [InlineData(4, 150)]
    [InlineData(6, 200)]
    public void PickerOffersEveryDiscButThePlayingOneOnAPanelByCount(int offered, float width)
    {
        // One more disc is taken than will be offered, because the first one plays and stays out
        // of the picker. Two discs give one offer on a 50-wide panel, four give 3 and 100, five
        // give 4 and 150, and seven give 6 and 200.
        var discs = new[] { CdDiscJunglePs1, CdDiscChillVol1, CdDiscChillVol2, CdDisc3WOH, CdDiscOtherCdR, CdDiscJazzhop, CdDiscPiano }.Take(offered + 1).ToArray();
        var player = HomeRoom(discs);
        player.PlayCd(discs[0]);

        Assert.True(player.EnableCdPicker());

        Assert.Equal(discs.Skip(1), Offered(player));
        Assert.Equal(width, player.itemPickerForCds.itemPickerPanelWidth);
    }

    [Fact]
    public void PickerWaitsHalfASecondAndClosesOnAClickOutside()
    {
        var player = HomeRoom(CdDiscPiano, CdDiscJazzhop);
        player.EnableCdPicker();

        // A click on the first item within the first half second is ignored, so both discs are
        // still offered. After 0.6 s, a click at (0, 40), off the picker, closes it and leaves the
        // room status None.
        Play.Click(-25, -60);
        Assert.Equal(2, Offered(player).Length);
        Play.Seconds(0.6f);
        Play.Click(0, 40);

        Assert.False(player.itemPickerForCds.gameObject.activeSelf);
        Assert.Equal(RoomStatusType.None, GameManager.hrManager.currentRoomStatusType);
    }

    [Fact]
    public void OpeningWithTheOnlyDiscPlayingStopsItAndOffersIt()
    {
        var player = HomeRoom(CdDiscPiano);
        player.PlayLevelAmbience(AmbienceHomeRoom);
        player.PlayCd(CdDiscPiano);

        // When the only disc is the one playing, opening the picker stops it, brings the ambience
        // back and offers that disc.
        Assert.Contains("music plays AmbienceHomeRoom", Play.Printed(() => player.EnableCdPicker()));

        Assert.Equal(new[] { CdDiscPiano }, Offered(player));
        Assert.False(player.isCdPlayer);
    }

    [Fact]
    public void PickingADiscPlaysItsTrackAndReturnsThePreviousOne()
    {
        var player = HomeRoom(CdDiscPiano, CdDiscJazzhop);
        player.EnableCdPicker();
        Play.Seconds(0.6f);

        // (-25, -60) is Piano, the first of two items. Jazzhop, then the only item at (0, -60),
        // plays next and puts Piano back in the picker, and playedCds records both in order.
        Assert.Contains("music plays MusicCdPiano", Play.Printed(() => Play.Click(-25, -60)));
        Assert.Contains("music plays MusicCdJazzhop", Play.Printed(() => Play.Click(0, -60)));

        Assert.Equal(new[] { CdDiscPiano }, Offered(player));
        Assert.Equal(new[] { (int)CdDiscPiano, (int)CdDiscJazzhop }, RG.data.css.playedCds);
    }

    [Fact]
    public void PickingTheOnlyDiscClosesThePickerAfterAWhile()
    {
        var player = HomeRoom(CdDiscPiano);
        player.EnableCdPicker();
        Play.Seconds(0.6f);

        // After the only disc is picked, the picker is still open at 1 second and closed by 1.2
        // seconds.
        Play.Click(0, -60);
        Play.Seconds(1);
        Assert.True(player.itemPickerForCds.gameObject.activeSelf);
        Play.Seconds(0.2f);

        Assert.False(player.itemPickerForCds.gameObject.activeSelf);
    }

    [Fact]
    public void FifthDistinctDiscSetsTheAchievementOnSteam()
    {
        var player = HomeRoom();
        SteamManager.Initialized = true;

        // Piano twice counts once, so these five plays make four distinct discs and no
        // achievement. Pressure, the fifth distinct disc, sets PLAY_5_CDS through the Steam stub.
        var printed = Play.Printed(() => new[] { CdDiscPiano, CdDiscPiano, CdDiscJazzhop, CdDiscAmbient1, CdDiscAmbient2 }.ToList().ForEach(cd => player.PlayCd(cd)));
        Assert.DoesNotContain("PLAY_5_CDS", printed);

        Assert.Contains("steam sets achievement PLAY_5_CDS", Play.Printed(() => player.PlayCd(CdDiscPressure)));
    }

    [Theory]
    [InlineData(1, true)]
    [InlineData(0, false)]
    public void EndOfTheCdBringsTheAmbienceBackWhenMusicIsOn(float music, bool ambienceBack)
    {
        var player = HomeRoom(CdDiscPiano);
        player.PlayLevelAmbience(AmbienceHomeRoom);
        player.PlayCd(CdDiscPiano);
        // With settingsMusic at 0 the ambience does not come back when the disc ends, and
        // isCdPlayer stays true. At 1 the ambience returns and isCdPlayer turns false.
        RG.data.settingsMusic = music;

        Assert.Equal(ambienceBack, Play.Printed(() => Play.Seconds(121)).Contains("music plays AmbienceHomeRoom"));
        Assert.Equal(!ambienceBack, player.isCdPlayer);
        // Either way, opening the picker afterwards starts no music and offers the Piano disc
        // again.
        Assert.DoesNotContain("music plays", Play.Printed(() => player.EnableCdPicker()));
        Assert.Equal(new[] { CdDiscPiano }, Offered(player));
    }
}
