/*
 * Runs the gameplay scene around the player. On load it applies the sprite chosen in the menu and
 * its matching trail effect, and after a death it plays a delayed reborn sequence. Each frame it
 * switches between the win panel and the gameplay UI according to Loadmap's win flag. Buttons call
 * its public methods to pause, resume, reload or return to the menu. Its static flags outlive
 * scene loads and carry state to the menu and to its own next load. Time.timeScale is shared state
 * that several methods set, so their order matters.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

public class GameManage : MonoBehaviour {
    /// <summary>
    /// Set in Awake to the latest instance, so other code reaches this scene's manager without a
    /// lookup.
    /// </summary>
    public static GameManage instance;

    public GameObject panelwin,tatgameplay,panelpause,video,videoSkip, bgNhanqua;
    /// <summary>
    /// Static, so they outlive the scene load that loadmenu starts; its first branch sets exactly
    /// one of them true when curren is below 40.
    /// </summary>
    public static bool chuyensin = false, vaoleve48 = false,vaochap3=false,vaochap4=false;

    public GameObject texttime,texttimeSkip,texttime2;
    public Sprite[] imglock;
    controller _controller;

    public bool chay1lanwin;

	public bool checknhanqua;

    public GameObject objReborn, eff_getStar, eff_dead;
    /// <summary>
    /// reborn asks the next Start to play the reborn sequence; nhanclick stays false until 0.5 s
    /// after the player reappears.
    /// </summary>
    public static bool reborn, nhanclick;
    public GameObject player;
    public Vector3 posPlayer;

    public List<GameObject> lst_EffectMove = new List<GameObject>();

    /// <summary>
    /// Counters checked in Update on a win; reaching 3 or 5 opens the rate box and resets both.
    /// </summary>
    public static int checkLater3, checkLater5;

    public GameObject boxRate, panelnhanqua;

    public bool checkFiveTime, checkNoThanks;
    /// <summary>
    /// Player scale captured in Start before the reborn branch shrinks it to zero, so EffectsReborn
    /// can restore it.
    /// </summary>
    private Vector3 plScale;

    public Button btnShop, btnSetting;
    public bool isPause = false;
    void Awake()
    {
        instance = this;
    }

    /// <summary>
	/// khi vao map, lay hinh anh cua nhan vat tu menu
	/// </summary>
    void Start()
    {
        GameObject pl = GameObject.FindWithTag("player");
        // The index saved under MC picks the player sprite; with no saved value GetInt returns 0,
        // the first sprite.
        pl.GetComponent<SpriteRenderer>().sprite = imglock[PlayerPrefs.GetInt("MC")];
        video.SetActive(true);
        panelwin.SetActive(false);
        panelpause.SetActive(false);
        chay1lanwin = false;
        checknhanqua = false;

        player = GameObject.FindGameObjectWithTag("player");
        // Both values must be read before the reborn branch below sets the scale to zero.
        plScale = player.transform.localScale;
        posPlayer = player.transform.localPosition;

        // Static, so it carries over from the previous scene; clearing it after use makes the
        // sequence run on this load only.
        if (reborn)
        {
			ShowAds.Instance.ShowInterstitial2();
            // Zero scale hides the player and any child effect, and the disabled controllerclick
            // ignores input until EffectsReborn restores both.
            player.transform.localScale = new Vector3(0f, 0f, 0f);
            player.GetComponent<controllerclick>().enabled = false;
            StartCoroutine(EffectsReborn());
            reborn = false;
            instance.objReborn.SetActive(true);
            instance.objReborn.transform.position = instance.posPlayer;
            nhanclick = false;
        }

        // Runs after the reborn branch, so in that case the new effect is parented while the
        // player is at zero scale and appears along with it.
        SetEffectMove();
    }
    /// <summary>
    /// Effects the reborn.
    /// </summary>
    /// <returns>The reborn.</returns>
    IEnumerator EffectsReborn()
    {
        // The player reappears 1 s after load, and nhanclick turns true 0.5 s after that, 1.5 s in
        // total.
        yield return new WaitForSeconds(1f);
        instance.objReborn.SetActive(false);
        player.transform.localScale = plScale;
        // Input comes back here, but nhanclick stays false until DelayClick finishes.
        player.GetComponent<controllerclick>().enabled = true;
        nhanclick = false;
        StartCoroutine(DelayClick());
    }

    IEnumerator DelayClick()
    {
        yield return new WaitForSeconds(0.5f);
        nhanclick = true;
    }
    IEnumerator DelayWin()
    {
        yield return new WaitForSeconds(1f);
        panelwin.SetActive(true);
    }
    // Update is called once per frame
    void Update()
    {
        // Re-finds the player if the object was destroyed, since other methods use this field.
        if (player == null)
        {
            player = GameObject.FindGameObjectWithTag("player");
        }
        // scene victory 
        if (Loadmap.instance.checkwin)
        {
            panelwin.SetActive(true);
            tatgameplay.SetActive(false);
            chay1lanwin = true;

            // hien thi nhan qua hang gio
            if (checknhanqua == false)
            {
                // checknhanqua limits this check to once per win and is reset in loadmenu. With
                // 150 tienvang and checkGift at 4, the gift panel opens and checkGift restarts
                // from 0.
                if (PlayerPrefs.GetInt("tienvang") >= 100 && Loadmap.checkGift == 4)
                {
                    panelnhanqua.SetActive(true);
                    SoundsManager.instance.Sounds("Open Gift");
                    Loadmap.checkGift = 0;
                    // Keeps x and y and sets only the local z to 0.
                    panelnhanqua.transform.localPosition = new Vector3(panelnhanqua.transform.localPosition.x, panelnhanqua.transform.localPosition.y, 0f);
                }
                checknhanqua = true;
            }

            //--mo bang tinh nang Rate ben cottro--
            if (checkLater5 == 5 || checkLater3 == 3)
            {
                // Both counters reset together, so either threshold opens the box once and
                // counting starts over.
                checkLater5 = 0;
                checkLater3 = 0;
                boxRate.SetActive(true);
            }
        }
        else { panelwin.SetActive(false); }

        // ve scene game play
        if (!Loadmap.instance.checkwin)
        {
            panelwin.SetActive(false);
            tatgameplay.SetActive(true);
            chay1lanwin = false;
        }

        // cho ket nut back tren dien thoai
        if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape))
        {
            // On Android the back key quits the application from this scene.
            Application.Quit();
        }
    }

    void OnApplicationQuit()
    {
        // FirstTime is also cleared in OnApplicationPause, there only on iPhone and Android.
        PlayerPrefs.DeleteKey("FirstTime");
    }

    public void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                PlayerPrefs.DeleteKey("FirstTime");
            }
            if (Application.platform == RuntimePlatform.Android)
            {
                PlayerPrefs.DeleteKey("FirstTime");
            }
        }
    }

    IEnumerator delaytime()
    {
        yield return new WaitForSeconds(0.3f);
        Loadmap.instance.checkchaytime = false;
    }
    public void vaoshop()
    {
        player = GameObject.FindGameObjectWithTag("player");
        // Opening the shop only blocks player input; scaled time keeps running.
        player.GetComponent<controllerclick>().enabled = false;
    }

    public void vaosetting()
    {
		ShowAds.Instance.ShowInterstitial();
        Time.timeScale = 1f;
        isPause = true;
        panelpause.SetActive(true);
        SoundsManager.instance.Sounds("Button 1");
        player = GameObject.FindGameObjectWithTag("player");
        player.GetComponent<controllerclick>().enabled = false;
        // SetPause ends by setting Time.timeScale to 0, so it must come after the reset to 1
        // above; false disables conlan and iTween components.
        SetPause(false);
    }
    public void thoatseting()
    {
        isPause = false;
        // SetPause(true) re-enables conlan and iTween but leaves Time.timeScale at 0, so the reset
        // to 1 on the next line must follow it to resume play.
        SetPause(true);
        Time.timeScale = 1f;
        player = GameObject.FindGameObjectWithTag("player");
        player.GetComponent<controllerclick>().enabled = true;
        SoundsManager.instance.Sounds("Button 1");
    }

    void SetPause(bool p){
		// Scans every active GameObject; Unity's object-to-bool conversion makes each check below
		// true only where that component exists.
		GameObject[] objs = GameObject.FindObjectsOfType(typeof(GameObject)) as GameObject[];
		foreach(GameObject go in objs){
			if(go.GetComponent<conlan>() != false){
				go.GetComponent<conlan>().enabled = p;
			}
			if(go.GetComponent<iTween>() != false){
				go.GetComponent<iTween>().enabled = p;
			}
		}
		// Whatever p is, this stops scaled time, and callers set it again when needed.
		Time.timeScale = 0f;
	}
    public void Pause()
    {
        Time.timeScale = 1f;
    }

    public void loadmenu()
    {
		ShowAds.Instance.ShowInterstitial();
        SoundsManager.instance.DestroyMusic();
        Loadmap.instance.isSkip = false;
        gamemenu.instance.movePlayer = true;
        CountUpTime.seconds = 0.0f;
        isPause = false;

        Loadmap.instance.checkchaytime = true;
        // load lai menu dua theo cai map da hoan thanh trong gamemenu
        if (Loadmap.curren > PlayerPrefs.GetInt("map") - 1)
        {
            //-------------LEVEL 1-----------
            if (Loadmap.curren <= 12)
            {
                // The outer test means curren is at least the saved map value, which is 0 when
                // unset. Ranges: up to 12 is chapter 1, 13 to 26 chapter 2, 27 to 35 chapter 3 and
                // 36 to 39 chapter 4; at 40 or above no flag changes.
                chuyensin = true;
                vaoleve48 = false;
                vaochap3 = false;
                vaochap4 = false;

                if (Loadmap.curren <= 6)
                {
                    // Within chapter 1, maps up to 6 open page 0 and 7 to 12 open page 1.
                    ScrollSnap.startingIndex = 0;
                }
                else if (Loadmap.curren <= 12)
                {
                    ScrollSnap.startingIndex = 1;
                }
                else
                {
                    ScrollSnap.startingIndex = 1;
                }
            }
            //-----------LEVEL 2--------
            else if (Loadmap.curren <= 26)
            {
                chuyensin = false;
                vaoleve48 = true;
                vaochap3 = false;
                vaochap4 = false;
                // Example: curren 20 is past 18 and within 24, so chapter 2 opens at page 1; 25
                // and 26 open page 2.
                if (Loadmap.curren <= 18)
                {
                    ScrollSnap.startingIndex = 0;
                }
                else if (Loadmap.curren <= 24)
                {
                    ScrollSnap.startingIndex = 1;
                }
                else if(Loadmap.curren <= 26)
                {
                    ScrollSnap.startingIndex = 2;
                }
                else
                {
                    ScrollSnap.startingIndex = 2;
                }
            }
            //-------------LEVEL 3------------
             else if (Loadmap.curren <= 35)
            {
                chuyensin = false;
                vaoleve48 = false;
                vaochap3 = true;
                vaochap4 = false;

                // 27 to 32 open page 0, and 33 to 35 open page 1.
                if (Loadmap.curren <= 32)
                {
                    ScrollSnap.startingIndex = 0;
                }
                else if (Loadmap.curren <= 35)
                {
                    ScrollSnap.startingIndex = 1;
                }
                else
                {
                    ScrollSnap.startingIndex = 1;
                }
            }
            //-----------LEVEL 4--------
             else if (Loadmap.curren < 40)
            {
                // Chapter 4 sets no startingIndex, so this method leaves the previous value
                // unchanged.
                chuyensin = false;
                vaoleve48 = false;
                vaochap3 = false;
                vaochap4 = true;
            }

        }
        // load lai menu dua theo maptiep cot truoc khi vao gameplay
        else
        {
            // Here curren is below the saved map value, and the menu's own chapter flags decide.
            // Each threshold sits one above the matching one in the branch above, such as 7
            // instead of 6. Flags are only set true here, never cleared.
            if (gamemenu.vao24)
            {
                chuyensin = true;

                if (Loadmap.curren <= 7)
                {
                    ScrollSnap.startingIndex = 0;
                }
                else if (Loadmap.curren <= 13)
                {
                    ScrollSnap.startingIndex = 1;
                }
                else
                {
                    ScrollSnap.startingIndex = 1;
                }

            }
            // If more than one gamemenu flag is set, the startingIndex from the later block is the
            // one kept.
            if (gamemenu.vao48)
            {
                vaoleve48 = true;
                if (Loadmap.curren <= 19)
                {
                    ScrollSnap.startingIndex = 0;
                }
                else if (Loadmap.curren <= 25)
                {
                    ScrollSnap.startingIndex = 1;
                }
                else if (Loadmap.curren <= 27)
                {
                    ScrollSnap.startingIndex = 2;
                }
                else
                {
                    ScrollSnap.startingIndex = 2;
                }
            }

            if (gamemenu.chap3)
            {
                vaochap3 = true;
                if (Loadmap.curren <= 33)
                {
                    ScrollSnap.startingIndex = 0;
                }
                else if (Loadmap.curren <= 36)
                {
                    ScrollSnap.startingIndex = 1;
                }
                else
                {
                    ScrollSnap.startingIndex = 1;
                }
            }
            if (gamemenu.chap4)
            {
                vaochap4 = true;
            }
        }

        // Scaled time must be running before LoadMenu starts, since its WaitForSeconds does not
        // complete while Time.timeScale is 0.
        Time.timeScale = 1f;
        if (gamemenu.instance.panelSkip.activeSelf)
        {
            gamemenu.instance.panelSkip.SetActive(false);
        }
        if (gamemenu.instance.skip.activeSelf)
        {
            gamemenu.instance.skip.SetActive(false);
        }
        SoundsManager.instance.Sounds("Scene Switch");
        // Resetting checknhanqua lets the next win check for the gift again.
        checknhanqua = false;
        textdeat.score = 0;
        StartCoroutine(LoadMenu());
        SoundsManager.instance.Sounds("Button 1");
    }
    /// <summary>
    /// Loads the menu.
    /// </summary>
    /// <returns>The menu.</returns>
    IEnumerator LoadMenu()
    {
        // Defers the scene load until after loadmenu has returned and finished its sounds and UI
        // changes.
        yield return new WaitForSeconds(0.01f);
        Application.LoadLevel("menu");
    }

    public void loadlaisecen()
    {
        // Time.timeScale is static and persists into the reloaded scene, so it is reset to 1
        // first.
        Time.timeScale = 1f;
        Application.LoadLevel("Hardestgame");
        SoundsManager.instance.Sounds("Button 1");
    }

    public void clickvideo()
    {
        gamemenu.instance.congtienkhixemvideo();
        SoundsManager.instance.Sounds("Button 1");
    }

    public void clickvideoSkip()
    {
        gamemenu.instance.congtienkhixemvideoSkip();
        SoundsManager.instance.Sounds("Button 1");
    }

    public void SetButtonsWhenDead()
    {
        // Turns off the Button components, so neither button responds to clicks.
        btnShop.enabled = false;
        btnSetting.enabled = false;
    }

    public void Reload()
    {
        StartCoroutine(ReloadGamePlay());
    }

    /// <summary>
    /// Reloads the game play scene.
    /// </summary>
    IEnumerator ReloadGamePlay()
    {
        // Counts scaled time, so the reload only happens while Time.timeScale is above 0.
        yield return new WaitForSeconds(0.65f);
        SceneManager.LoadScene("Hardestgame");
    }

    public void SetEffectMove()
    {
        // Picks a trail prefab from the player's current sprite: imglock 6, 8, 9 and 16 use entry
        // 0; 1, 3, 7, 12 and 13 entry 1; 0, 2, 4, 5, 10, 14 and 15 entry 2; 11 entry 3. A sprite
        // outside these leaves any existing effect in place.
        if (player.GetComponent<SpriteRenderer>().sprite == imglock[6] || player.GetComponent<SpriteRenderer>().sprite == imglock[8] || player.GetComponent<SpriteRenderer>().sprite == imglock[9] || player.GetComponent<SpriteRenderer>().sprite == imglock[16])
        {
            Destroy_Effect();
            var ob1 = Instantiate(lst_EffectMove[0]);
            // Parented to the player so it follows it; the 1.5 scale is relative to the player's
            // own scale.
            ob1.transform.parent = player.transform;
            ob1.transform.localPosition = new Vector3(0, 0, 0);
            // The tag is how Destroy_Effect finds it again before the next effect is attached.
            ob1.tag = "Eff_Move";
            ob1.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
            ob1.SetActive(true);
        }
        else if (player.GetComponent<SpriteRenderer>().sprite == imglock[1] || player.GetComponent<SpriteRenderer>().sprite == imglock[12] || player.GetComponent<SpriteRenderer>().sprite == imglock[13] || player.GetComponent<SpriteRenderer>().sprite == imglock[3] || player.GetComponent<SpriteRenderer>().sprite == imglock[7])
        {
            Destroy_Effect();
            var ob2 = Instantiate(lst_EffectMove[1]);
            ob2.transform.parent = player.transform;
            ob2.transform.localPosition = new Vector3(0, 0, 0);
            ob2.tag = "Eff_Move";
            ob2.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
            ob2.SetActive(true);
        }
        else if (player.GetComponent<SpriteRenderer>().sprite == imglock[0] || player.GetComponent<SpriteRenderer>().sprite == imglock[4] || player.GetComponent<SpriteRenderer>().sprite == imglock[5] || player.GetComponent<SpriteRenderer>().sprite == imglock[14] || player.GetComponent<SpriteRenderer>().sprite == imglock[15] || player.GetComponent<SpriteRenderer>().sprite == imglock[10] || player.GetComponent<SpriteRenderer>().sprite == imglock[2])
        {
            Destroy_Effect();
            var ob3 = Instantiate(lst_EffectMove[2]);
            ob3.transform.parent = player.transform;
            ob3.transform.localPosition = new Vector3(0, 0, 0);
            ob3.tag = "Eff_Move";
            ob3.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
            ob3.SetActive(true);
        }
        else if (player.GetComponent<SpriteRenderer>().sprite == imglock[11])
        {
            Destroy_Effect();
            var ob4 = Instantiate(lst_EffectMove[3]);
            ob4.transform.parent = player.transform;
            ob4.transform.localPosition = new Vector3(0, 0, 0);
            ob4.tag = "Eff_Move";
            ob4.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
            ob4.SetActive(true);
        }
    }

    private void Destroy_Effect()
    {
        // Deactivates and untags the objects instead of destroying them, so old effects stay in
        // the scene but are no longer shown or found by tag.
        GameObject[] objs = GameObject.FindObjectsOfType(typeof(GameObject)) as GameObject[];
        foreach (GameObject go in objs)
        {
            if (go.tag == "Eff_Move")
            {
                go.SetActive(false);
                go.tag = "Untagged";
            }
        }
    }
}
