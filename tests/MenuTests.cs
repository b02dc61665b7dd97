/*
 * Drives the main menu scene that Play.Start opens, often with PlayerPrefs seeded first. It covers
 * the banner layout, the first play, the chapter and level lists with their pages and locks, the
 * player, settings and shop panels, sound and music, the random ball and the back key. Pages are
 * read from the anchored x of a scroll content, 1080 per page.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    static gamemenu Menu => gamemenu.instance;
    /// <summary>
    /// Returns the content of whichever of ScrollSnap or ScrollSnap1 the panel has; its x is minus
    /// the page index times 1080.
    /// </summary>
    static RectTransform Page(GameObject panel) => panel.GetComponent<ScrollSnap>()?.content ?? panel.GetComponent<ScrollSnap1>().content;

    [Fact]
    public void MenuStartLaysOutTheBannerMarkerAndHidesBoughtNoAdButtons()
    {
        Play.Start(before: () => { PlayerPrefs.SetInt("map", 20); PlayerPrefs.SetInt("NoAd", 1); });
        // -150 at the top of the first content leaves room for the banner; map 20 lights only the
        // second of four here-markers, and the bought NoAd hides all five NoAd buttons.
        Assert.Equal(-150, ((RectTransform)Menu.lstContent[0].transform).offsetMax.y, 3);
        Assert.Equal(new[] { false, true, false, false }, Menu.lst_UI_Here.Select(m => m.activeSelf));
        Assert.DoesNotContain(new[] { Menu.btnNoAd, Menu.btnNoAd_1, Menu.btnNoAd_2, Menu.btnNoAd_3, Menu.btnNoAd_4 }, b => b.activeSelf);
        Assert.False(Menu.panelmap.activeSelf);
        Assert.True(Menu.ballmenu.activeSelf);
    }

    [Fact]
    public void HidingTheBannerRestoresTheContentAndGridPadding()
    {
        Play.Start();
        // Hiding the banner returns the top offset to 0 and sets the grid paddings; the second
        // grid is off at first, and every grid is on again 0.2 s later.
        GlobalAds.instance.HideAds();
        Assert.Equal(0, ((RectTransform)Menu.lstContent[0].transform).offsetMax.y, 3);
        var grids = AutoScale.instance.lstContentScale.Select(o => o.GetComponent<GridLayoutGroup>()).ToList();
        Assert.Equal(new[] { 165, 200, 200, 200, 200 }, grids.Select(g => g.padding.top));
        Assert.False(grids[1].enabled);
        Host.Run(0.2f);
        Assert.True(grids.All(g => g.enabled));
    }

    [Fact]
    public void FirstPlayGoesStraightToLevelOneThenPlayOpensTheMap()
    {
        Play.Start();
        // Without lan1 saved, Play goes straight to level 1 in scene 1; with it, Play opens the
        // map, at page 2 for map 30.
        Menu.vaomap();
        Host.Frame();
        Assert.Equal(1, Play.Scene.buildIndex);
        Assert.Equal(1, Loadmap.curren);

        Play.Start(before: () => { PlayerPrefs.SetInt("lan1", 1); PlayerPrefs.SetInt("map", 30); });
        Menu.vaomap();
        Host.Frame();
        Assert.True(Menu.panelmap.activeSelf);
        Assert.False(Menu.ballmenu.activeSelf);
        Assert.Equal(-2 * 1080, Page(Menu.panelmap).anchoredPosition.x);
        Assert.Equal(0, sinhballmenu.instance.transform.childCount - 1);
        Menu.thoatmap();
        Host.Frame();
        Assert.False(Menu.panelmap.activeSelf);
        Assert.True(Menu.ballmenu.activeSelf);
        Assert.Equal(1, sinhballmenu.instance.transform.childCount - 1);
    }

    [Fact]
    public void ChaptersUnlockPastTheirThresholds()
    {
        Play.Start(before: () => { PlayerPrefs.SetInt("lan1", 1); PlayerPrefs.SetInt("map", 27); });
        Menu.vaomap();
        Host.Frame();
        var chapters = Page(Menu.panelmap);
        // A chapter is open when its button is enabled and its lock, child 1, is hidden.
        bool Unlocked(int i) => chapters.GetChild(i).GetComponent<Button>().enabled && !chapters.GetChild(i).GetChild(1).gameObject.activeSelf;
        Assert.True(Unlocked(1));
        Assert.True(Unlocked(2));
        Assert.False(Unlocked(3));
        // Raising map to 36 opens child 3 on the next frame, without the map being reopened.
        PlayerPrefs.SetInt("map", 36);
        Host.Frame();
        Assert.True(Unlocked(3));
    }

    [Fact]
    public void LevelListsOpenAtTheirPageAndShowTheGiftOncePerSession()
    {
        Play.Start(before: () => PlayerPrefs.SetInt("map", 9));
        Menu.vaoleve();
        Assert.True(Menu.panelleve.activeSelf);
        // map 9 opens the first level list at page 1, under the first-time gift and its touch
        // blocker; 0.6 s later the gift is at scale 1.2.
        Assert.Equal(-1080, Page(Menu.panelleve).anchoredPosition.x);
        Assert.True(Menu.NoTouchFirstTime.activeSelf && gamemenu.vao24);
        Host.Run(0.6f);
        Assert.Equal(1.2f, Menu.GiftFirstTime.transform.localScale.x, 3);
        Menu.thoatleve();
        Assert.True(Menu.panelmap.activeSelf && !Menu.panelleve.activeSelf);

        // Once the blocker has been hidden by hand, the later lists leave it hidden, so the
        // first-time gift shows once per session.
        Menu.NoTouchFirstTime.SetActive(false);
        PlayerPrefs.SetInt("map", 25);
        Menu.vaoleve48();
        Assert.Equal(-2 * 1080, Page(Menu.panellevel48).anchoredPosition.x);
        Assert.False(Menu.NoTouchFirstTime.activeSelf);
        Menu.thoatlevel48();
        PlayerPrefs.SetInt("map", 34);
        Menu.vaochap3();
        // Opening chapter 3 sets chap3 and clears vao48; chapter 4 sets chap4 and clears chap3;
        // loadmenu reads these flags on the way back.
        Assert.Equal(-1080, Page(Menu.panelleve3).anchoredPosition.x);
        Assert.True(gamemenu.chap3 && !gamemenu.vao48);
        Menu.thoatchap3();
        Menu.vaochap4();
        Assert.True(Menu.panelleve4.activeSelf && gamemenu.chap4 && !gamemenu.chap3);
        Menu.thoatchap4();
        Assert.True(Menu.panelmap.activeSelf && !Menu.panelleve4.activeSelf);
    }

    [Fact]
    public void PageThresholdsUseTheSavedMapFirstAndTheCurrentLevelAfter()
    {
        Play.Start(before: () => PlayerPrefs.SetInt("map", 20));
        Menu.vaoleve();
        Assert.Equal(0, ScrollSnap.startingIndex);
        // The page follows the saved map until Loadmap.curren is set, and curren after that: map
        // 20 gives page 0, curren 8 gives page 1.
        Loadmap.curren = 8;
        Menu.vaoleve();
        Assert.Equal(1, ScrollSnap.startingIndex);
        Menu.vaoleve48();
        Assert.Equal(1, ScrollSnap.startingIndex);
        Loadmap.curren = 18;
        Menu.vaoleve48();
        Assert.Equal(0, ScrollSnap.startingIndex);
        Loadmap.curren = 26;
        Menu.vaoleve48();
        Assert.Equal(2, ScrollSnap.startingIndex);
        PlayerPrefs.SetInt("map", 33);
        Menu.vaochap3();
        Assert.Equal(1, ScrollSnap.startingIndex);
        // With curren still 26, chapter 3's page follows map 33; curren 31 moves it to page 0.
        Loadmap.curren = 31;
        Menu.vaochap3();
        Assert.Equal(0, ScrollSnap.startingIndex);
        Menu.vaochap4();
        Assert.Equal(0, ScrollSnap.startingIndex);
    }

    [Fact]
    public void LevelButtonsShowTheirMarkersAndStartTheirLevel()
    {
        // LevelUnlock3 opens button 3, hiding its lock (child 1) and showing child 2; ticklock4
        // alone leaves button 4 locked, and map 5 shows child 3 on button 5.
        Play.Start(before: () =>
        {
            PlayerPrefs.SetInt("map", 5);
            PlayerPrefs.SetInt("LevelUnlock3", 3);
            PlayerPrefs.SetInt("ticklock4", 3);
        });
        Menu.vaoleve();
        Host.Frame();
        Transform Button(int n) => Page(Menu.panelleve).GetChild(n - 1);
        Assert.Equal("level 3", Button(3).GetComponent<level>().label.text);
        Assert.True(Button(3).GetComponent<Button>().enabled);
        Assert.False(Button(3).GetChild(1).gameObject.activeSelf);
        Assert.True(Button(3).GetChild(2).gameObject.activeSelf);
        Assert.True(Button(4).GetChild(1).gameObject.activeSelf && !Button(4).GetComponent<Button>().enabled);
        Assert.True(Button(5).GetChild(3).gameObject.activeSelf);
        Assert.False(Button(3).GetChild(3).gameObject.activeSelf);
        Button(3).GetComponent<level>().levelnumber();
        Host.Run(0.1f);
        Assert.Equal(1, Play.Scene.buildIndex);
        Assert.Equal(3, Loadmap.curren);
    }

    [Fact]
    public void ThePlayerPanelTurnsTheMenuDragOffWhileOpen()
    {
        Play.Start();
        Menu.vaopanelplayer();
        Assert.True(Menu.panelplayer.activeSelf && !Menu.tatsettig.activeSelf && !Menu.tatnhanvat.activeSelf);
        Assert.False(Menu.GetComponent<controllerclick>().enabled);
        Menu.thoatplayer();
        Assert.True(!Menu.panelplayer.activeSelf && Menu.tatsettig.activeSelf && Menu.GetComponent<controllerclick>().enabled);
    }

    [Fact]
    public void TheSettingsPanelOpensClosesAndLinks()
    {
        Play.Start();
        Menu.vaosetting();
        Assert.True(Menu.panelsetting.activeSelf && Menu.BG_Setting.activeSelf);
        Host.Frame();
        Settings.instance.btnMoreGame_Click();
        Settings.instance.btnRate_Click();
        Settings.instance.btnFacebook_Click();
        Menu.callmoregame();
        Menu.callrategame();
        Menu.calllikefacebook();
        // Three settings buttons and three menu calls each open one address, six in all; the
        // second, from the rate button, is the store page.
        Assert.Equal(6, Host.OpenedUrls.Count);
        Assert.Contains("details?id=com.example.redie", Host.OpenedUrls[1]);
        Menu.thoatsetting();
        Assert.False(Menu.BG_Setting.activeSelf);
    }

    [Fact]
    public void SoundAndMusicTogglesMuteAndEachSceneHasItsMusic()
    {
        Play.Start();
        var sounds = SoundsManager.instance;
        AudioSource button = sounds.transform.GetChild(1).GetComponent<AudioSource>();
        Menu.vaoshop();
        Assert.True(button.isPlaying);
        Assert.Equal("MusicMenu(Clone)", GameObject.FindWithTag("Music").name);
        sounds.btnSound_Click();
        sounds.btnMusic_Click();
        // Both toggles take effect on the next frame: sounds are muted and the settings icon shows
        // off; after that, thoatshop plays no click and the music is at volume 0.
        Host.Frame();
        Assert.True(SoundsManager.b_soundsMute);
        Assert.Equal("off", Menu.panelsetting.transform.GetChild(1).GetComponent<Image>().sprite.name);
        Menu.thoatshop();
        Assert.False(button.isPlaying);
        Assert.Equal(0, GameObject.FindWithTag("Music").GetComponent<AudioSource>().volume);
        sounds.btnMusic_Click();
        Host.Frame();
        Assert.Equal(1, GameObject.FindWithTag("Music").GetComponent<AudioSource>().volume);
        Assert.Equal(1, PlayerPrefs.GetInt("b_soundsMute"));
        sounds.TurnOffMusic();
        // The fade is partway at 0.3 s, and the music object is gone by 0.8 s.
        Host.Run(0.3f);
        Assert.InRange(GameObject.FindWithTag("Music").GetComponent<AudioSource>().volume, 0.1f, 0.9f);
        Host.Run(0.5f);
        Assert.Null(GameObject.FindWithTag("Music"));

        // The game scene brings its own music as the only Music object, and the mute carries over.
        Menu.vaomap();
        Host.Run(0.1f);
        Assert.Single(GameObject.FindObjectsOfType(typeof(Music)));
        Assert.Equal("MusicGame(Clone)", GameObject.FindWithTag("Music").name);
        Assert.True(SoundsManager.b_soundsMute);
    }

    [Fact]
    public void CoinsShowAndARandomBallCostsAHundred()
    {
        Play.Start(before: () => PlayerPrefs.SetInt("tienvang", 99));
        Text coins = GameObject.Find("coins").GetComponent<Text>();
        Assert.Equal("99", coins.text);
        // A random ball costs 100: with 99 coins nothing is spent, and with 150 the coins and
        // their text drop to 50.
        Menu.randomball();
        Host.Run(1);
        Assert.Equal(99, PlayerPrefs.GetInt("tienvang"));

        Play.Start(before: () => PlayerPrefs.SetInt("tienvang", 150));
        Menu.randomball();
        Host.Run(1);
        Assert.Equal(50, PlayerPrefs.GetInt("tienvang"));
        Assert.Equal("50", GameObject.Find("coins").GetComponent<Text>().text);
    }

    [Fact]
    public void TheAndroidBackKeyQuitsAndQuitOrPauseClearTheSessionGift()
    {
        Play.Start(before: () => PlayerPrefs.SetInt("FirstTime", 1));
        // Off Android the back key does nothing and pausing keeps FirstTime. On Android pausing
        // deletes it but resuming does not, and the back key quits and deletes it too.
        Host.PressKey(KeyCode.Escape);
        Host.Frame();
        Assert.False(Host.QuitRequested);
        Menu.OnApplicationPause(true);
        Assert.True(PlayerPrefs.HasKey("FirstTime"));

        Host.Platform = RuntimePlatform.Android;
        Menu.OnApplicationPause(false);
        Assert.True(PlayerPrefs.HasKey("FirstTime"));
        Menu.OnApplicationPause(true);
        Assert.False(PlayerPrefs.HasKey("FirstTime"));
        PlayerPrefs.SetInt("FirstTime", 1);
        Host.PressKey(KeyCode.Escape);
        Host.Frame();
        Assert.True(Host.QuitRequested);
        Assert.False(PlayerPrefs.HasKey("FirstTime"));
    }
}
