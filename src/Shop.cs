/*
 * Drives one character entry of a store: the entry's GameObject name is its unlocked flag in
 * PlayerPrefs, and its ID is what "MC" stores when it is the chosen character. It unlocks for 100
 * "tienvang", through the link buttons, or after enough rewarded ads. Each path clears the lock,
 * counts the unlock in TotalMCUnlocked and selects the entry. In the scene with build index 1, it
 * also gives the tagged player the sprite from GameManage.imglock at that ID. Ad rewards are
 * queued and run in Update, and the shared store widgets live on panelshop.instance.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Shop : MonoBehaviour
{
    /// <summary>
    /// Index into panelshop's _ballChange, lstButtonStore and lstButtonUsed and into
    /// GameManage.imglock, so each list needs an element at this position.
    /// </summary>
    [SerializeField] int ID;
    [SerializeField] GameObject lockLV, objBTN, border, tick;
    [SerializeField] Image objColor;
    /// <summary>
    /// Ads still needed; each reward lowers it, and Update copies it into txtUnlock.
    /// </summary>
    public int timesToUnlock;
    [SerializeField] Text txtUnlock;
    public GameObject btnWatch, imgText;

    /// <summary>
    /// Filled by the ad reward listener and emptied in Update, so that work runs during Unity's
    /// frame update.
    /// </summary>
    public Queue<Action> ExecuteOnMainThread = new Queue<Action>();

    private void OnEnable()
    {
    }
    // Start is called before the first frame update
    void Start()
    {
        // A stored key under this GameObject's name means the entry was unlocked earlier.
        if (PlayerPrefs.HasKey(name))
        {
            if (lockLV != null) lockLV.SetActive(false);
            ChangeColor();
            if (imgText != null) imgText.SetActive(false);
        }
        // Seeds the default selection once: with no "c1" key, character 0 is stored as chosen.
        if (!PlayerPrefs.HasKey("c1"))
        {
            PlayerPrefs.SetInt("c1", 1);
            PlayerPrefs.SetInt("MC", 0);
        }

        SetSelected();
    }

    // Update is called once per frame
    void Update()
    {
        // Drains everything queued since the last frame, including actions queued while draining.
        while (ExecuteOnMainThread.Count > 0)
        {
            ExecuteOnMainThread.Dequeue().Invoke();
        }
        // Runs every frame so the enlarged scale follows "MC" when another entry changes it.
        SetSelected();
        if(txtUnlock != null)
        {
            txtUnlock.text = timesToUnlock.ToString();
        }
    }

    public void SelectCharacter()
    {
        // Previews this entry's sprite on the main ball whether or not it is unlocked.
        panelshop.instance._ballMain.GetComponent<Image>().sprite = panelshop.instance._ballChange[ID];

        PlayerPrefs.SetInt("ColorBallCurrent ", ID);
        Check_Border();
        // A locked entry shows only its own store button, found at index ID, and hides the tick
        // and every Use button.
        if (!PlayerPrefs.HasKey(this.name))
        {
            for (int i = 0; i < panelshop.instance.lstButtonStore.Count; i++)
            {
                if (i == ID)
                {
                    panelshop.instance.lstButtonStore[i].SetActive(true);
                }
                else
                {
                    panelshop.instance.lstButtonStore[i].SetActive(false);
                }
            }

            panelshop.instance.tick.SetActive(false);
            panelshop.instance.lstButtonUsed.ForEach((s) =>
            {
                s.SetActive(false);
            });
        }
        else
        {
            // Unlocked: the tick appears if this entry is already chosen, otherwise its own Use
            // button does; store buttons are hidden either way.
            if (PlayerPrefs.GetInt("MC") == ID)
            {
                panelshop.instance.lstButtonUsed.ForEach((s) =>
                {
                    s.SetActive(false);
                });
                panelshop.instance.tick.SetActive(true);
            }
            else
            {
                SetUsed();
                panelshop.instance.tick.SetActive(false);
            }
            panelshop.instance.lstButtonStore.ForEach((s) =>
            {
                s.SetActive(false);
            });
        }
        panelshop.instance._ballMain.GetComponent<DOTweenAnimation>().DORestartById("ballMove");
    }
    private void SetUsed()
    {
        for (int i = 0; i < panelshop.instance.lstButtonUsed.Count; i++)
        {
            if (i == ID)
            {
                panelshop.instance.lstButtonUsed[i].SetActive(true);
            }
            else
            {
                panelshop.instance.lstButtonUsed[i].SetActive(false);
            }
        }
    }

    void ChangeColor()
    {
        if (objColor != null)
        {
            // Sets the image tint to opaque white.
            objColor.color = new Color(255, 255, 255, 255);
        }
    }

    public void UnlockCharacter()
    {
        // Costs 100: a balance of 250 becomes 150; with less than 100 nothing changes.
        if (PlayerPrefs.GetInt("tienvang") >= 100)
        {
            PlayerPrefs.SetInt("tienvang", PlayerPrefs.GetInt("tienvang") - 100);
            SoundsManager.instance.Sounds("Coin");

            if (lockLV != null) lockLV.SetActive(false);
            PlayerPrefs.SetInt(this.name, 1);
            ChangeColor();
            // Counted on every unlock path, one per successful call.
            PlayerPrefs.SetInt("TotalMCUnlocked", PlayerPrefs.GetInt("TotalMCUnlocked")+1);
            if (objBTN != null) objBTN.SetActive(false);
            PlayerPrefs.SetInt("MC", ID);
            panelshop.instance.SetScroll();
            panelshop.instance.tick.SetActive(true);

            // Build index 1 holds a tagged player; it is looked up again and given the sprite for
            // the newly chosen ID.
            if (SceneManager.GetActiveScene().buildIndex == 1)
            {
                GameManage.instance.player = GameObject.FindGameObjectWithTag("player");
                GameManage.instance.player.GetComponent<SpriteRenderer>().sprite = GameManage.instance.imglock[PlayerPrefs.GetInt("MC")];
                GameManage.instance.SetEffectMove();
            }
        }
    }

    /// <summary>
    /// Opens the link, then unlocks and selects this entry right away, with no condition.
    /// </summary>
    public void btnLike_click()
    {
        Application.OpenURL("https://www.facebook.com/examplestudio");
        ChangeColor();
        if (lockLV != null) lockLV.SetActive(false);
        PlayerPrefs.SetInt(this.name, 1);
        PlayerPrefs.SetInt("TotalMCUnlocked", PlayerPrefs.GetInt("TotalMCUnlocked") + 1);

        PlayerPrefs.SetInt("MC", ID);
        panelshop.instance.SetScroll();
        panelshop.instance.tick.SetActive(true);
        panelshop.instance._ballMain.GetComponent<DOTweenAnimation>().DORestartById("ballMove");
        SoundsManager.instance.Sounds("UnlockCharacter");

        if (SceneManager.GetActiveScene().buildIndex == 1)
        {
            GameManage.instance.player = GameObject.FindGameObjectWithTag("player");
            GameManage.instance.player.GetComponent<SpriteRenderer>().sprite = GameManage.instance.imglock[PlayerPrefs.GetInt("MC")];
            GameManage.instance.SetEffectMove();
        }
    }

    public void btnInstagram_Click()
    {
        Application.OpenURL("https://www.instagram.com/examplestudio/");
        ChangeColor();
        if (lockLV != null) lockLV.SetActive(false);
        PlayerPrefs.SetInt(this.name, 1);
        PlayerPrefs.SetInt("TotalMCUnlocked", PlayerPrefs.GetInt("TotalMCUnlocked") + 1);

        PlayerPrefs.SetInt("MC", ID);
        panelshop.instance.SetScroll();
        panelshop.instance.tick.SetActive(true);
        panelshop.instance._ballMain.GetComponent<DOTweenAnimation>().DORestartById("ballMove");
        SoundsManager.instance.Sounds("UnlockCharacter");

        if (SceneManager.GetActiveScene().buildIndex == 1)
        {
            GameManage.instance.player = GameObject.FindGameObjectWithTag("player");
            GameManage.instance.player.GetComponent<SpriteRenderer>().sprite = GameManage.instance.imglock[PlayerPrefs.GetInt("MC")];
            GameManage.instance.SetEffectMove();
        }
    }

    public void btnWatchVideo()
    {
        // ShowAds.ShowAd receives the event; each time it invokes the listener, one step is queued
        // for the next Update, so Unity objects are touched from Update.
        UnityEngine.Events.UnityEvent unityEvent = new UnityEngine.Events.UnityEvent();
        unityEvent.AddListener(delegate
        {
            ExecuteOnMainThread.Enqueue(() =>
            {
                timesToUnlock--;
                // With timesToUnlock 3, the third queued step brings it to 0 and unlocks; btnWatch
                // and imgText must be assigned, as they are used without a null check.
                if (timesToUnlock <= 0)
                {
                    btnWatch.SetActive(false);
                    imgText.SetActive(false);

                    ChangeColor();
                    if (lockLV != null) lockLV.SetActive(false);
                    PlayerPrefs.SetInt(this.name, 1);
                    PlayerPrefs.SetInt("TotalMCUnlocked", PlayerPrefs.GetInt("TotalMCUnlocked") + 1);

                    PlayerPrefs.SetInt("MC", ID);
                    panelshop.instance.SetScroll();
                    panelshop.instance.tick.SetActive(true);
                    panelshop.instance._ballMain.GetComponent<DOTweenAnimation>().DORestartById("ballMove");
                    SoundsManager.instance.Sounds("UnlockCharacter");

                    if (SceneManager.GetActiveScene().buildIndex == 1)
                    {
                        GameManage.instance.player = GameObject.FindGameObjectWithTag("player");
                        GameManage.instance.player.GetComponent<SpriteRenderer>().sprite = GameManage.instance.imglock[PlayerPrefs.GetInt("MC")];
                        GameManage.instance.SetEffectMove();
                    }
                }
            });
        });
        ShowAds.Instance.ShowAd(unityEvent);
    }



    /// <summary>
    /// Chooses an already unlocked entry and hides every selection border.
    /// </summary>
    public void btnUsed()
    {
        PlayerPrefs.SetInt("MC", ID);
        panelshop.instance.SetScroll();
        panelshop.instance.tick.SetActive(true);
        panelshop.instance.lstBorderSelected.ForEach((s) =>
        {
            s.SetActive(false);
        });
        if (SceneManager.GetActiveScene().buildIndex == 1)
        {
            GameManage.instance.player = GameObject.FindGameObjectWithTag("player");
            GameManage.instance.player.GetComponent<SpriteRenderer>().sprite = GameManage.instance.imglock[PlayerPrefs.GetInt("MC")];
            GameManage.instance.SetEffectMove();
        }
    }

    public void Check_Border()
    {
        foreach (GameObject o in panelshop.instance.lstBorderSelected)
        {
            // Borders are matched to entries by GameObject name, so each border must share its
            // entry's name.
            if (this.name == o.name)
            {
                o.SetActive(true);
            }
            else
            {
                o.SetActive(false);
            }
        }
    }

    public void SetSelected()
    {
        // Without a tick reference the scale is left alone; otherwise the chosen entry is drawn at
        // 1.2 times size and the rest at 1.
        if(tick != null)
        if (PlayerPrefs.GetInt("MC") == ID)
        {
            GetComponent<RectTransform>().localScale = new Vector3(1.2f, 1.2f, 1.2f);

        }
        else
        {
            GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
        }
    }
}
