/*
 * Plays through the level flow: winning and changing level, pausing, returning to the right
 * chapter page of the menu, skipping a level by video after 120 seconds, coin rewards, the gift
 * and rate boxes, and the Android back key. Each test starts a level with Play, seeding
 * PlayerPrefs or static counters in its callback before the level loads. It then calls GameManage,
 * Loadmap and gamemenu methods and steps Host frames. Much of what it checks lives in static
 * fields and PlayerPrefs.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FlowTests
{
    static GameManage Manage => GameManage.instance;

    [Fact]
    public void NextLevelReplayAndReplaySkipLoadTheirLevelAndPast40ReturnsToTheMenu()
    {
        Play.Level(1, () => PlayerPrefs.SetInt("tienvang", 5));
        Play.Win();
        // NextLevel parents the player under the map at once; the rest of the change, to level 2
        // with the win panel shut and the ball back at (0, -4, 0), shows only after the next
        // frame.
        Loadmap.instance.NextLevel();
        Assert.Same(Loadmap.instance._map.transform, Manage.player.transform.parent);
        Host.Frame();
        Assert.Equal(2, Loadmap.curren);
        Assert.False(Loadmap.instance.checkwin || Manage.panelwin.activeSelf);
        Assert.True(Manage.video.activeSelf);
        Assert.Equal((1, 25), (Loadmap.dem, sotienvaoshop.ball));
        Assert.Equal(new Vector3(0, -4, 0), Play.Ball.transform.position);
        Assert.Single(Object.FindObjectsOfType(typeof(controller)));

        Play.Win();
        Loadmap.instance.loadlevelhientai();
        Assert.Equal(2, Loadmap.curren);
        // Replay keeps level 2, while the skip variant goes to level 1 and lets the player move.
        Loadmap.instance.loadlevelhientaiSkip();
        Assert.Equal(1, Loadmap.curren);
        Assert.True(gamemenu.instance.movePlayer);

        // 41 is past the last level, so NextLevel returns to the menu, build index 0.
        Loadmap.curren = 41;
        Loadmap.instance.NextLevel();
        Host.Run(0.1f);
        Assert.Equal(0, Play.Scene.buildIndex);
    }

    [Fact]
    public void InGameSettingsPauseAndResume()
    {
        Play.Level();
        Manage.vaosetting();
        Assert.True(Manage.panelpause.activeSelf && Manage.isPause);
        Assert.Equal(0, Time.timeScale);
        Assert.False(Play.Ball.GetComponent<controllerclick>().enabled);
        Play.Drag(new Vector2(-1, -4));
        Assert.Equal(new Vector3(0, -4, 0), Play.Ball.transform.position);
        Manage.thoatseting();
        Assert.Equal(1, Time.timeScale);
        Assert.True(Play.Ball.GetComponent<controllerclick>().enabled && !Manage.isPause);
        Manage.vaoshop();
        Assert.False(Play.Ball.GetComponent<controllerclick>().enabled);
    }

    [Fact]
    public void BackToTheMenuOpensTheChapterPageOfTheLevel()
    {
        Play.Level(20, () => PlayerPrefs.SetInt("map", 20));
        // From level 20 the menu opens panellevel48 at page 1 (x = -1 * 1080) and has already
        // cleared the one-shot vaoleve48 flag.
        Manage.loadmenu();
        Host.Run(0.1f);
        var menu = gamemenu.instance;
        Assert.Equal(0, Play.Scene.buildIndex);
        Assert.True(menu.panelmap.activeSelf && menu.panellevel48.activeSelf && !menu.panelleve.activeSelf);
        Assert.Equal(-1080, menu.panellevel48.GetComponent<ScrollSnap>().content.anchoredPosition.x);
        Assert.False(GameManage.vaoleve48);
    }

    [Fact]
    public void LoadmenuPicksTheChapterAndPageByTheLevelAndTheListLeft()
    {
        // Each loadmenu call sets one destination flag and clears the one before it: level 8 gives
        // chuyensin on page 1, 33 gives vaochap3 and 38 gives vaochap4.
        Play.Level(8, () => PlayerPrefs.SetInt("map", 8));
        Manage.loadmenu();
        Assert.True(GameManage.chuyensin && !GameManage.vaoleve48);
        Assert.Equal(1, ScrollSnap.startingIndex);
        Loadmap.curren = 33;
        Manage.loadmenu();
        Assert.True(GameManage.vaochap3 && !GameManage.chuyensin);
        Assert.Equal(1, ScrollSnap.startingIndex);
        Loadmap.curren = 38;
        Manage.loadmenu();
        Assert.True(GameManage.vaochap4 && !GameManage.vaochap3);

        // Here the list left last decides: vao48 sends level 14 to vaoleve48, and chap3 sends 28
        // to vaochap3, both on page 0.
        PlayerPrefs.SetInt("map", 30);
        GameManage.vaochap4 = false;
        gamemenu.vao48 = true;
        Loadmap.curren = 14;
        Manage.loadmenu();
        Assert.True(GameManage.vaoleve48 && !GameManage.vaochap4);
        Assert.Equal(0, ScrollSnap.startingIndex);
        gamemenu.vao48 = false;
        gamemenu.chap3 = true;
        Loadmap.curren = 28;
        Manage.loadmenu();
        Assert.True(GameManage.vaochap3);
        Assert.Equal(0, ScrollSnap.startingIndex);
    }

    [Fact]
    public void After120SecondsALevelCanBeSkippedByAVideo()
    {
        Play.Level(5, () => PlayerPrefs.SetInt("map", 5));
        var menu = gamemenu.instance;
        CountUpTime.seconds = 119.8f;
        // 119.8 s plus one frame is still under 120, so the skip button stays hidden until the
        // next 0.2 s have passed.
        Host.Frame();
        Assert.False(menu.skip.activeSelf);
        Host.Run(0.2f);
        Assert.True(menu.skip.activeSelf && Loadmap.instance.isSkip);
        Assert.Equal("120 s", CountUpTime.instance.timeShow.text);

        menu.SkipLevel();
        Host.Frame();
        Assert.True(menu.panelSkip.activeSelf && !menu.skip.activeSelf && !menu.movePlayer);
        Assert.Equal((6, 6), (Loadmap.curren, PlayerPrefs.GetInt("map")));
        // nexleveltime unlocks level 6, frees the player and restarts the clock at 0, so a frame
        // later the skip button is hidden again.
        Loadmap.instance.nexleveltime();
        Assert.True(PlayerPrefs.HasKey("LevelUnlock6") && menu.movePlayer && !menu.panelSkip.activeSelf);
        Assert.Equal(0, CountUpTime.seconds);
        Host.Frame();
        Assert.False(menu.skip.activeSelf);
    }

    [Fact]
    public void AVideoGivesTwentyCoins()
    {
        Play.Level(1, () => PlayerPrefs.SetInt("tienvang", 80));
        Manage.clickvideo();
        // The ad stub plays a rewarded video at once; each video adds 20 coins, 80 to 100 and then
        // 100 to 120, and hides its own button.
        Host.Run(0.6f);
        Assert.Equal(100, PlayerPrefs.GetInt("tienvang"));
        Assert.False(Manage.video.activeSelf);
        Manage.clickvideoSkip();
        Host.Run(0.6f);
        Assert.Equal(120, PlayerPrefs.GetInt("tienvang"));
        Assert.False(Manage.videoSkip.activeSelf);
    }

    [Fact]
    public void TheFourthWinWithAHundredCoinsOpensAGift()
    {
        // 90 coins on a fourth win (checkGift 3) open the gift and reset the count; the next test
        // shows that 89 coins, or a third win, do not.
        Play.Level(1, () => { PlayerPrefs.SetInt("tienvang", 90); Loadmap.checkGift = 3; });
        Play.Win();
        Assert.True(Manage.panelnhanqua.activeSelf);
        Assert.Equal(0, Loadmap.checkGift);
        var gift = clciknhanqua.instance;
        gift.ckilnhanqua();
        Assert.Equal("gif_open", gift.EffectGift.AnimationState.GetCurrent(0).ToString());
        // The prize sprite is named "c" + (playerBonus + 1) and is saved as a PlayerPrefs key; 2.6
        // s after opening, the prize panel replaces the gift panel and the coins are spent down to
        // 0.
        string won = gift.panelqua.transform.GetChild(1).GetComponent<Image>().sprite.name;
        Assert.True(PlayerPrefs.HasKey(won));
        Assert.Equal("c" + (gift.playerBonus + 1), won);
        Host.Run(2.6f);
        Assert.True(!Manage.panelnhanqua.activeSelf && gift.panelqua.activeSelf && gift.btnBuyGift.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("tienvang"));
        Assert.Equal("gif_warning", gift.EffectGift.AnimationState.GetCurrent(0).ToString());
        gift.UseGift();
        Assert.Equal(gift.playerBonus, PlayerPrefs.GetInt("MC"));
        gift.thoat();
        Assert.False(gift.panelqua.activeSelf);
    }

    [Fact]
    public void TheGiftNeedsAHundredCoinsAndFourWins()
    {
        Play.Level(1, () => { PlayerPrefs.SetInt("tienvang", 89); Loadmap.checkGift = 3; });
        Play.Win();
        Assert.False(Manage.panelnhanqua.activeSelf);
        // A win without the gift still counts, taking the count from 3 to 4.
        Assert.Equal(4, Loadmap.checkGift);
        Play.Level(1, () => { PlayerPrefs.SetInt("tienvang", 500); Loadmap.checkGift = 2; });
        Play.Win();
        Assert.False(Manage.panelnhanqua.activeSelf);
    }

    [Fact]
    public void TheRateBoxOpensOnItsWinCountAndRemembersTheChoice()
    {
        Play.Level(1, () => GameManage.checkLater3 = 2);
        // checkLater3 at 2 makes this win open the rate box, and the win resets it to 0.
        Play.Win();
        Assert.True(Manage.boxRate.activeSelf);
        Assert.Equal(0, GameManage.checkLater3);
        var rate = Object.FindObjectOfType<Rate>();
        rate.btnStar_Click(3);
        Assert.Equal(new[] { "goldStar", "goldStar", "goldStar", "grayStar", "grayStar" }, rate.lstStars.Select(s => s.GetComponent<Image>().sprite.name));
        rate.btnLater_Click();
        Assert.True(Manage.checkFiveTime);
        Assert.Equal(1, PlayerPrefs.GetInt("NoRate"));

        Play.Level(1, () => { GameManage.checkLater5 = 4; GameManage.checkLater3 = 2; });
        // With checkFiveTime set by Later and checkLater5 at 4 as well, the win opens the box and
        // resets both counters.
        Manage.checkFiveTime = true;
        Play.Win();
        Assert.True(Manage.boxRate.activeSelf);
        Assert.Equal((0, 0), (GameManage.checkLater5, GameManage.checkLater3));
        rate = Object.FindObjectOfType<Rate>();
        rate.btnRate_Click();
        Assert.Contains("details?id=com.example.redie", Host.OpenedUrls.Single());
        Assert.False(Manage.boxRate.activeSelf);
        Host.Frame();
        Assert.True(Manage.checkNoThanks);

        Play.Level(1, () => { PlayerPrefs.SetInt("NoRate", 1); GameManage.checkLater3 = 2; });
        Play.Win();
        Object.FindObjectOfType<Rate>().btnNoThanks_Click();
        // No thanks saves NoRate as -1, over the 1 that Later stored.
        Assert.Equal(-1, PlayerPrefs.GetInt("NoRate"));
        Assert.False(Manage.boxRate.activeSelf);
    }

    [Fact]
    public void TheBackKeyQuitsTheGameOnAndroid()
    {
        Play.Level(1, () => PlayerPrefs.SetInt("FirstTime", 1));
        Host.Platform = RuntimePlatform.Android;
        Host.PressKey(KeyCode.Escape);
        Host.Frame();
        Assert.True(Host.QuitRequested);
        Assert.False(PlayerPrefs.HasKey("FirstTime"));
    }
}
