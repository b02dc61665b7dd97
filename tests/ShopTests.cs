/*
 * Opens the main menu's shop, or calls its purchase buttons, and checks which skin is selected,
 * bought or in use through PlayerPrefs and the visible buttons. OpenShop sets the coin count
 * before the scene loads, then opens the panel and runs one frame so the panel can set itself up
 * before the tests call it. Skin id i shows sprite "c{i+1}" and is marked as owned by a
 * PlayerPrefs key with that same name. Paid purchases answer as unpaid until
 * PurchaseInappHandler.mInstance.answerPaid is set.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests
{
    static panelshop Panel => panelshop.instance;
    /// <summary>
    /// Each shop item takes four children, starting at child 2, so item 3 is child 14.
    /// </summary>
    static Shop Item(int id) => Panel.transform.GetChild(2 + 4 * id).GetComponent<Shop>();
    static string MainBall => Panel._ballMain.GetComponent<Image>().sprite.name;

    static void OpenShop(int coins = 0)
    {
        Play.Start(before: () => PlayerPrefs.SetInt("tienvang", coins));
        gamemenu.instance.panelshop.SetActive(true);
        Host.Frame();
    }

    [Fact]
    public void SelectingShowsTheSkinAndItsStoreOrUsedButton()
    {
        OpenShop();
        Item(2).SelectCharacter();
        Assert.Equal("c3", MainBall);
        // Picking a locked skin shows only its own store button.
        Assert.Equal(new[] { 2 }, Enumerable.Range(0, Scenes.SkinCount).Where(i => Panel.lstButtonStore[i].activeSelf));
        Assert.True(Panel.lstBorderSelected[2].activeSelf && !Panel.tick.activeSelf);
        Item(0).SelectCharacter();
        // Skin 0 needs no key, so picking it shows the tick and no store button.
        Assert.True(Panel.tick.activeSelf);
        Assert.DoesNotContain(Panel.lstButtonStore, b => b.activeSelf);
        PlayerPrefs.SetInt("c5", 1);
        Item(4).SelectCharacter();
        Assert.True(Panel.lstButtonUsed[4].activeSelf && !Panel.tick.activeSelf);
        Host.Run(0.6f);
        // The main ball moves to local y 100 over about half a second.
        Assert.Equal(100, Panel._ballMain.transform.localPosition.y, 3);
    }

    [Fact]
    public void UnlockingCostsAHundredCoinsAndPutsTheSkinInUse()
    {
        OpenShop(99);
        Item(3).UnlockCharacter();
        // 99 coins is one short of the price, so nothing is bought and no coins are taken.
        Assert.False(PlayerPrefs.HasKey("c4"));
        Assert.Equal(99, PlayerPrefs.GetInt("tienvang"));

        PlayerPrefs.SetInt("tienvang", 150);
        Item(3).UnlockCharacter();
        // 150 minus the price of 100 leaves 50, and the bought skin becomes MC 3.
        Assert.Equal(50, PlayerPrefs.GetInt("tienvang"));
        Assert.True(PlayerPrefs.HasKey("c4"));
        Assert.Equal(3, PlayerPrefs.GetInt("MC"));
        Assert.Equal(1, PlayerPrefs.GetInt("TotalMCUnlocked"));
        Assert.Equal("c4", MainBall);
        Assert.True(Panel.tick.activeSelf);
        Host.Frame();
        // After a frame the chosen item is scaled to 1.2 and the others stay at 1.
        Assert.Equal(1.2f, Item(3).transform.localScale.x, 3);
        Assert.Equal(1, Item(0).transform.localScale.x, 3);
    }

    [Fact]
    public void LikeInstagramAndVideosUnlockAndUsedSelects()
    {
        OpenShop();
        Item(5).btnLike_click();
        // Host.OpenedUrls records each URL the game opens, in order.
        Assert.Contains("facebook", Host.OpenedUrls[0]);
        Assert.True(PlayerPrefs.HasKey("c6"));
        Assert.Equal("c6", MainBall);
        Item(6).btnInstagram_Click();
        Assert.Contains("instagram", Host.OpenedUrls[1]);
        Assert.Equal(6, PlayerPrefs.GetInt("MC"));

        Item(7).btnWatchVideo();
        Host.Frame();
        Assert.False(PlayerPrefs.HasKey("c8"));
        // One video is not enough: the counter reads "1" and the skin stays locked until a second
        // one is watched.
        Assert.Equal("1", Item(7).transform.GetChild(4).GetComponent<Text>().text);
        Item(7).btnWatchVideo();
        Host.Frame();
        Assert.True(PlayerPrefs.HasKey("c8") && !Item(7).btnWatch.activeSelf);
        Assert.Equal(7, PlayerPrefs.GetInt("MC"));

        Panel.lstBorderSelected[5].SetActive(true);
        Item(5).btnUsed();
        Assert.Equal(5, PlayerPrefs.GetInt("MC"));
        // Using skin 5 shows its c6 sprite and clears every selection border, including the one
        // set just before.
        Assert.Equal("c6", MainBall);
        Assert.DoesNotContain(Panel.lstBorderSelected, b => b.activeSelf);
    }

    [Fact]
    public void TheGiftPackAnswersUnpaidAndItsSkinCanBeUsed()
    {
        OpenShop(10);
        Gifts gifts = Object.FindObjectOfType<Gifts>();
        gifts.btnBuy();
        Host.Frame();
        Assert.False(PlayerPrefs.HasKey("c12"));
        // An unpaid answer leaves coins, skins and the no-ads button as they were.
        Assert.Equal(10, PlayerPrefs.GetInt("tienvang"));
        Assert.True(gamemenu.instance.btnNoAd.activeSelf);

        PurchaseInappHandler.mInstance.answerPaid = true;
        gifts.btnBuy();
        Host.Frame();
        // The paid pack adds 500 coins, unlocks c12 and removes ads.
        Assert.Equal(510, PlayerPrefs.GetInt("tienvang"));
        Assert.True(PlayerPrefs.HasKey("c12") && PlayerPrefs.HasKey("NoAd") && ShowAds.Instance.isremoveads);
        Assert.False(gamemenu.instance.btnNoAd.activeSelf || gamemenu.instance.btnNoAd_4.activeSelf || gifts.transform.parent.gameObject.activeSelf);
        gifts.btnUseGift();
        // Skin 11 is the pack's c12, matching the index-plus-one sprite names.
        Assert.Equal(11, PlayerPrefs.GetInt("MC"));
        Assert.Equal("c12", MainBall);
    }

    [Fact]
    public void RemovingAdsAnswersUnpaidUntilPaid()
    {
        Play.Start();
        gamemenu.instance.btnNoAd_Click();
        Host.Run(0.5f);
        Assert.False(PlayerPrefs.HasKey("RemoveAds"));
        Assert.True(gamemenu.instance.btnNoAd.activeSelf);

        PurchaseInappHandler.mInstance.answerPaid = true;
        gamemenu.instance.btnNoAd_Click();
        Host.Frame();
        Assert.Equal(1, PlayerPrefs.GetInt("RemoveAds"));
        Assert.True(ShowAds.Instance.isremoveads && PlayerPrefs.HasKey("NoAd"));
        // btnNoAd_1 appears right after payment, and both no-ads buttons are gone after 0.4 s.
        Assert.True(gamemenu.instance.btnNoAd_1.activeSelf);
        Host.Run(0.4f);
        Assert.False(gamemenu.instance.btnNoAd.activeSelf || gamemenu.instance.btnNoAd_1.activeSelf);
    }
}
