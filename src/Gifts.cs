/*
 * Runs an in-app gift purchase and lets the player select item ID 11 afterwards. btnBuy hands the
 * store handler an event whose listener only enqueues the reward work, and Update drains that
 * queue each frame, so the reward steps run inside Update however the store raises the event. The
 * reward stores several PlayerPrefs flags, hides the gift panel and each assigned ad-removal
 * button, adds 500 to a saved counter, and plays a sound.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Gifts : MonoBehaviour
{
    private int ID = 11;
    [SerializeField]
    private GameObject noBox, btnGift, btnUsed, lockLV, gift;
    [SerializeField]
    private Image objColor;
    public Queue<Action> ExecuteOnMainThread = new Queue<Action>();
    void Start()
    {

    }
    void Update()
    {
        // Drains everything queued, including actions that earlier actions enqueue during the same
        // pass, because the loop rechecks Count each time.
        while (ExecuteOnMainThread.Count > 0)
        {
            ExecuteOnMainThread.Dequeue().Invoke();
        }
    }
    public void btnBuy()
    {
        UnityEngine.Events.UnityEvent events = new UnityEngine.Events.UnityEvent();
        events.AddListener(() => ExecuteOnMainThread.Enqueue(() =>
         {
             PlayerPrefs.SetInt("RemoveAds", 1);
             ShowAds.Instance.isremoveads = true;
             noBox.SetActive(false);
             transform.parent.gameObject.SetActive(false);
             PlayerPrefs.SetInt("c12", 1);
             PlayerPrefs.SetInt("NoAd", 1);
             // Unity's implicit bool check skips any of these buttons that is unassigned or
             // destroyed, so SetActive is called only on live objects.
             if (gamemenu.instance.btnNoAd)
             {
                 gamemenu.instance.btnNoAd.SetActive(false);
             }
             if (gamemenu.instance.btnNoAd_1)
             {
                 gamemenu.instance.btnNoAd_1.SetActive(false);
             }
             if (gamemenu.instance.btnNoAd_2)
             {
                 gamemenu.instance.btnNoAd_2.SetActive(false);
             }
             if (gamemenu.instance.btnNoAd_3)
             {
                 gamemenu.instance.btnNoAd_3.SetActive(false);
             }
             if (gamemenu.instance.btnNoAd_4)
             {
                 gamemenu.instance.btnNoAd_4.SetActive(false);
             }
             btnGift.SetActive(false);
             lockLV.SetActive(false);
             objColor.color = new Color(255, 255, 255, 255);
             PlayerPrefs.SetInt("tienvang", PlayerPrefs.GetInt("tienvang") + 500);
             SoundsManager.instance.Sounds("Open Gift");
             gift.SetActive(true);
             PlayerPrefs.SetInt("TotalMCUnlocked", PlayerPrefs.GetInt("TotalMCUnlocked") + 1);
         }));
        PurchaseInappHandler.mInstance.BuyConsumable(events, "redie_gift_299");
    }
    public void btnUseGift()
    {
        PlayerPrefs.SetInt("MC", ID);
        panelshop.instance.SetScroll();
        panelshop.instance.tick.SetActive(true);
        panelshop.instance._ballMain.GetComponent<DOTweenAnimation>().DORestartById("ballMove");
        // Only in build index 1 is the player's sprite swapped at once: the object tagged player
        // is looked up and given imglock at the saved MC index, which is 11 here.
        if (SceneManager.GetActiveScene().buildIndex == 1)
        {
            GameManage.instance.player = GameObject.FindGameObjectWithTag("player");
            GameManage.instance.player.GetComponent<SpriteRenderer>().sprite = GameManage.instance.imglock[PlayerPrefs.GetInt("MC")];
        }
    }
    public void btnUseGift_2()
    {
        PlayerPrefs.SetInt("MC", ID);
    }
}
