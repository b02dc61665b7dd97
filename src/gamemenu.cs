/*
 * Drives the main menu: it switches among the map, chapter-level, player, settings and gift
 * panels, picks which scroll page opens from saved progress, and animates coin balances stored in
 * PlayerPrefs. Ad and purchase requests get a UnityEvent whose listener only enqueues work on
 * ExecuteOnMainThread; Update drains that queue each frame, so rewards and unlocks are applied
 * during a later frame, not inside the callback. Awake runs LoadChap before Start, so the
 * GameManage flags set panel visibility before Start hides the skip controls and picks the
 * progress marker. The static flags vao24, vao48, chap3 and chap4 record which chapter's level
 * panel was opened last.
 */
using DG.Tweening;
using GoogleMobileAds.Api;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class gamemenu : MonoBehaviour
{
	/// <summary>
	/// Set in Awake, so the most recently awakened menu replaces any earlier one.
	/// </summary>
	public static gamemenu instance;

	/// <summary>
	/// Work queued by ad and purchase listeners; Update runs every queued action, oldest first, on
	/// the next frame.
	/// </summary>
	public Queue<Action> ExecuteOnMainThread = new Queue<Action>();

	/// <summary>
	/// Progress markers indexed by chapter; Start reads indexes 0 to 3, so at least four entries
	/// are needed.
	/// </summary>
	public List<GameObject> lst_UI_Here = new List<GameObject>();

	/// <summary>
	/// RectTransforms that SetContent shrinks from the top by the banner height.
	/// </summary>
	public List<GameObject> lstContent = new List<GameObject>();

	public GameObject panelmap;

	public GameObject panelleve;

	public GameObject panellevel48;

	public GameObject panelleve3;

	public GameObject panelleve4;

	public GameObject panelplayer;

	public GameObject tatsettig;

	public GameObject tatnhanvat;

	public GameObject panelsetting;

	public GameObject BG_Setting;

	public GameObject panelshop;

	public GameObject panelnhanqua;

	public Transform content;

	/// <summary>
	/// Exactly one of vao24, vao48, chap3 and chap4 is set true by each chapter entry method; being
	/// static, they persist across scene loads.
	/// </summary>
	public static bool vao48;

	public static bool vao24;

	public static bool chap3;

	public static bool chap4;

	public GameObject ballmenu;

	public GameObject skip;

	public GameObject panelSkip;

	/// <summary>
	/// tien and t are shared by both coin coroutines and are reset before each start; tien is the
	/// amount counted so far, t the lerp fraction.
	/// </summary>
	private int tien;

	private float t;

	/// <summary>
	/// first1 to first3 make the first entry to a chapter page use the saved map and later entries
	/// use Loadmap.curren.
	/// </summary>
	private bool first1 = false;

	private bool first2 = false;

	private bool first3 = false;

	private bool first4 = false;

	public GameObject btnNoAd;

	public GameObject GiftFirstTime;

	public GameObject NoTouchFirstTime;

	public GameObject btnNoAd_1;

	public GameObject btnNoAd_2;

	public GameObject btnNoAd_3;

	public GameObject btnNoAd_4;

	public bool movePlayer = true;

	public RectTransform canvas;

	private static Action<GameObject> cg;

	private void Awake()
	{
		instance = this;
		// Any exception here, such as a missing GlobalAds instance, is swallowed so that LoadChap
		// still runs.
		try
		{
			if (GlobalAds.instance.isShowAds)
			{
				Debug.Log("heheheheheheehhe");
				GlobalAds.instance.ShowAds();
			}
			else
			{
				Debug.Log("heheheheheheehhe1");
				GlobalAds.instance.HideAds();
			}
		}
		catch (Exception)
		{
		}
		LoadChap();
	}

	public void LoadChap()
	{
		// The blocks run in order and later ones override earlier ones: with chuyensin and
		// vaochap3 both true, panelleve is turned on and then off again.
		if (!GameManage.chuyensin)
		{
			panelmap.SetActive(false);
			panelleve.SetActive(false);
			panelplayer.SetActive(false);
			panelshop.SetActive(false);
			panelnhanqua.SetActive(false);
			panellevel48.SetActive(false);
			panelleve3.SetActive(false);
			panelleve4.SetActive(false);
			ballmenu.SetActive(true);
		}
		if (GameManage.chuyensin)
		{
			panelmap.SetActive(true);
			panelleve.SetActive(true);
			panellevel48.SetActive(false);
			ballmenu.SetActive(false);
		}
		// Only vaoleve48 is cleared after use; vaochap3 and vaochap4 keep their values.
		if (GameManage.vaoleve48)
		{
			panelmap.SetActive(true);
			panelleve.SetActive(false);
			panellevel48.SetActive(true);
			GameManage.vaoleve48 = false;
			ballmenu.SetActive(false);
		}
		if (GameManage.vaochap3)
		{
			panelleve3.SetActive(true);
			panellevel48.SetActive(false);
			panelleve4.SetActive(false);
			panelleve.SetActive(false);
			ballmenu.SetActive(false);
		}
		if (GameManage.vaochap4)
		{
			panelleve4.SetActive(true);
			panelleve3.SetActive(false);
			panellevel48.SetActive(false);
			panelleve.SetActive(false);
			ballmenu.SetActive(false);
		}
		// The NoAd key is written by btnNoAd_Click; each button is checked for null because not
		// every scene assigns all five.
		if (PlayerPrefs.HasKey("NoAd"))
		{
			if (btnNoAd != null)
			{
				btnNoAd.SetActive(false);
			}
			if (btnNoAd_1 != null)
			{
				btnNoAd_1.SetActive(false);
			}
			if (btnNoAd_2 != null)
			{
				btnNoAd_2.SetActive(false);
			}
			if (btnNoAd_3 != null)
			{
				btnNoAd_3.SetActive(false);
			}
			if (btnNoAd_4 != null)
			{
				btnNoAd_4.SetActive(false);
			}
		}
	}

	private void Start()
	{
		if (skip != null)
		{
			skip.SetActive(false);
		}
		if (panelSkip != null)
		{
			panelSkip.SetActive(false);
		}
		// Only in build index 0: hides all markers, then shows the one for the saved map. A map of
		// 0 (unset) or 12 shows marker 0, 27 shows marker 2, and anything above 40 shows none.
		if (SceneManager.GetActiveScene().buildIndex == 0)
		{
			lst_UI_Here.ForEach(delegate(GameObject i)
			{
				i.SetActive(false);
			});
			if (PlayerPrefs.GetInt("map") <= 12)
			{
				lst_UI_Here[0].SetActive(true);
			}
			else if (PlayerPrefs.GetInt("map") <= 26)
			{
				lst_UI_Here[1].SetActive(true);
			}
			else if (PlayerPrefs.GetInt("map") <= 35)
			{
				lst_UI_Here[2].SetActive(true);
			}
			else if (PlayerPrefs.GetInt("map") <= 40)
			{
				lst_UI_Here[3].SetActive(true);
			}
		}
	}

	private void Update()
	{
		while (ExecuteOnMainThread.Count > 0)
		{
			ExecuteOnMainThread.Dequeue()();
		}
		// The Android back button arrives as Escape and quits the app.
		if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape))
		{
			Application.Quit();
		}
		// After 120 seconds of play the skip button is shown once; setting isSkip stops this block
		// from repeating every frame.
		if (CountUpTime.seconds >= 120f && !Loadmap.instance.isSkip)
		{
			skip.SetActive(true);
			if (skip.activeSelf)
			{
				Loadmap.instance.isSkip = true;
			}
		}
	}

	/// <summary>
	/// Runs after the rewarded ad finishes. With curren 5 and map 5, it sets curren to 6, raises
	/// map to 6 and writes LevelUnlock6 = 6; movePlayer and checkchaytime are turned off so play
	/// stops.
	/// </summary>
	public void SkipLevel()
	{
		UnityEvent unityEvent = new UnityEvent();
		unityEvent.AddListener(delegate
		{
			ExecuteOnMainThread.Enqueue(delegate
			{
				skip.SetActive(false);
				panelSkip.SetActive(true);
				Loadmap.instance.isSkip = true;
				movePlayer = false;
				Loadmap.instance.checkchaytime = false;
				Loadmap.curren++;
				if (Loadmap.curren > PlayerPrefs.GetInt("map"))
				{
					PlayerPrefs.SetInt("map", Loadmap.curren);
				}
				PlayerPrefs.SetInt("LevelUnlock" + PlayerPrefs.GetInt("map"), Loadmap.curren);
			});
		});
		ShowAds.Instance.ShowAd(unityEvent);
	}

	public void vaomap()
	{
		SoundsManager.instance.Sounds("Button 1");
		Time.timeScale = 1f;
		// The first ever launch, with no lan1 key, goes straight into level 1 of the Hardestgame
		// scene instead of showing the map.
		if (!PlayerPrefs.HasKey("lan1"))
		{
			PlayerPrefs.SetInt("lan1", 1);
			Loadmap.curren = 1;
			Application.LoadLevel("Hardestgame");
			SoundsManager.instance.DestroyMusic();
			SoundsManager.instance.Sounds("Scene Switch");
		}
		else
		{
			// Chooses the chapter page from the saved map, using the same thresholds as Start; a
			// map above 40 leaves startingIndex unchanged.
			if (PlayerPrefs.GetInt("map") <= 12)
			{
				ScrollSnap1.startingIndex_1 = 0;
			}
			else if (PlayerPrefs.GetInt("map") <= 26)
			{
				ScrollSnap1.startingIndex_1 = 1;
			}
			else if (PlayerPrefs.GetInt("map") <= 35)
			{
				ScrollSnap1.startingIndex_1 = 2;
			}
			else if (PlayerPrefs.GetInt("map") <= 40)
			{
				ScrollSnap1.startingIndex_1 = 3;
			}
			panelmap.SetActive(true);
			ballmenu.SetActive(false);
		}
		// Clears the menu balls; thoatmap spawns them again.
		sinhballmenu.instance.destroy();
	}

	private void OnApplicationQuit()
	{
		// Removing FirstTime lets hienthigift show the gift again in the next session.
		PlayerPrefs.DeleteKey("FirstTime");
	}

	public void OnApplicationPause(bool pause)
	{
		// Only a pause on iPhone or Android clears FirstTime, so the gift can reappear after
		// resuming.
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

	public void vaoleve()
	{
		Time.timeScale = 1f;
		// The first entry uses the saved "map" and later entries use Loadmap.curren, with the same
		// pages. Map 9 opens page 1; map 3 or map 20 opens page 0.
		if (!first1)
		{
			first1 = true;
			if (PlayerPrefs.GetInt("map") <= 6 || PlayerPrefs.GetInt("map") > 12)
			{
				ScrollSnap.startingIndex = 0;
			}
			else if (PlayerPrefs.GetInt("map") <= 12)
			{
				ScrollSnap.startingIndex = 1;
			}
		}
		else if (Loadmap.curren <= 6 || Loadmap.curren > 12)
		{
			ScrollSnap.startingIndex = 0;
		}
		else if (Loadmap.curren <= 12)
		{
			ScrollSnap.startingIndex = 1;
		}
		panelleve.SetActive(true);
		vao48 = false;
		chap3 = false;
		chap4 = false;
		vao24 = true;
		panelmap.SetActive(false);
		SoundsManager.instance.Sounds("Button 1");
		hienthigift();
	}

	private void hienthigift()
	{
		// Shows at most once until FirstTime is deleted, and never once c12 equals 1.
		if (!PlayerPrefs.HasKey("FirstTime") && (!PlayerPrefs.HasKey("c12") || PlayerPrefs.GetInt("c12") != 1))
		{
			PlayerPrefs.SetInt("FirstTime", 1);
			NoTouchFirstTime.SetActive(true);
			// Restarts the tween with id giftScale on GiftFirstTime.
			GiftFirstTime.GetComponent<DOTweenAnimation>().DORestartById("giftScale");
		}
	}

	/// <summary>
	/// Each exit method reloads ScrollSnap1 content as the map returns.
	/// </summary>
	public void thoatleve()
	{
		Time.timeScale = 1f;
		panelleve.SetActive(false);
		panelmap.SetActive(true);
		ScrollSnap1.instance.ReloadContent();
		SoundsManager.instance.Sounds("Button 1");
	}

	public void vaoleve48()
	{
		hienthigift();
		Time.timeScale = 1f;
		if (!first2)
		{
			first2 = true;
			// Map up to 18 or above 26 gives page 0, 19–24 gives page 1, and 25–26 gives page 2.
			// Later entries give the same pages for curren.
			if (PlayerPrefs.GetInt("map") <= 18 || PlayerPrefs.GetInt("map") > 26)
			{
				ScrollSnap.startingIndex = 0;
			}
			else if (PlayerPrefs.GetInt("map") <= 24)
			{
				ScrollSnap.startingIndex = 1;
			}
			else if (PlayerPrefs.GetInt("map") <= 26)
			{
				ScrollSnap.startingIndex = 2;
			}
		}
		else if (Loadmap.curren <= 18 || Loadmap.curren > 26)
		{
			ScrollSnap.startingIndex = 0;
		}
		else if (Loadmap.curren <= 24)
		{
			ScrollSnap.startingIndex = 1;
		}
		else if (Loadmap.curren <= 26)
		{
			ScrollSnap.startingIndex = 2;
		}
		panellevel48.SetActive(true);
		vao48 = true;
		vao24 = false;
		chap3 = false;
		chap4 = false;
		panelmap.SetActive(false);
		SoundsManager.instance.Sounds("Button 1");
	}

	public void thoatlevel48()
	{
		Time.timeScale = 1f;
		panellevel48.SetActive(false);
		panelleve.SetActive(false);
		panelmap.SetActive(true);
		ScrollSnap1.instance.ReloadContent();
		SoundsManager.instance.Sounds("Button 1");
	}

	public void vaochap3()
	{
		hienthigift();
		Time.timeScale = 1f;
		if (!first3)
		{
			first3 = true;
			// Map 33–35 gives page 1, otherwise page 0; later entries give the same pages for curren.
			if (PlayerPrefs.GetInt("map") <= 32 || PlayerPrefs.GetInt("map") > 35)
			{
				ScrollSnap.startingIndex = 0;
			}
			else if (PlayerPrefs.GetInt("map") <= 35)
			{
				ScrollSnap.startingIndex = 1;
			}
		}
		else if (Loadmap.curren <= 32 || Loadmap.curren > 35)
		{
			ScrollSnap.startingIndex = 0;
		}
		else if (Loadmap.curren <= 35)
		{
			ScrollSnap.startingIndex = 1;
		}
		panelleve3.SetActive(true);
		chap3 = true;
		vao24 = false;
		vao48 = false;
		chap4 = false;
		panelmap.SetActive(false);
		SoundsManager.instance.Sounds("Button 1");
	}

	public void thoatchap3()
	{
		Time.timeScale = 1f;
		panelleve3.SetActive(false);
		panelmap.SetActive(true);
		ScrollSnap1.instance.ReloadContent();
		SoundsManager.instance.Sounds("Button 1");
	}

	/// <summary>
	/// Sets no ScrollSnap.startingIndex, so chapter 4 opens on whatever page the previous entry
	/// chose.
	/// </summary>
	public void vaochap4()
	{
		hienthigift();
		chap4 = true;
		vao24 = false;
		vao48 = false;
		chap3 = false;
		Time.timeScale = 1f;
		panelleve4.SetActive(true);
		panelmap.SetActive(false);
		SoundsManager.instance.Sounds("Button 1");
	}

	public void thoatchap4()
	{
		Time.timeScale = 1f;
		panelleve4.SetActive(false);
		panelmap.SetActive(true);
		ScrollSnap1.instance.ReloadContent();
		SoundsManager.instance.Sounds("Button 1");
	}

	/// <summary>
	/// Reverse of vaomap: hides the map and spawns the menu balls again.
	/// </summary>
	public void thoatmap()
	{
		Time.timeScale = 1f;
		panelmap.SetActive(false);
		ballmenu.SetActive(true);
		sinhballmenu.instance.sinhball();
		SoundsManager.instance.Sounds("Button 1");
	}

	/// <summary>
	/// Disables the controllerclick component on this same GameObject while the player panel is
	/// open; thoatplayer turns it back on.
	/// </summary>
	public void vaopanelplayer()
	{
		Time.timeScale = 1f;
		panelplayer.SetActive(true);
		tatsettig.SetActive(false);
		tatnhanvat.SetActive(false);
		PlayerPrefs.HasKey("numberlock");
		SoundsManager.instance.Sounds("Button 1");
		GetComponent<controllerclick>().enabled = false;
	}

	public void thoatplayer()
	{
		Time.timeScale = 1f;
		panelplayer.SetActive(false);
		tatsettig.SetActive(true);
		tatnhanvat.SetActive(true);
		if (tatsettig != null && !tatsettig.activeSelf)
		{
			tatsettig.SetActive(true);
		}
		SoundsManager.instance.Sounds("Button 1");
		GetComponent<controllerclick>().enabled = true;
	}

	/// <summary>
	/// Shows an interstitial before opening settings; vaoshop does the same.
	/// </summary>
	public void vaosetting()
	{
		ShowAds.Instance.ShowInterstitial();
		Time.timeScale = 1f;
		panelsetting.SetActive(true);
		BG_Setting.SetActive(true);
		SoundsManager.instance.Sounds("Button 1");
	}

	public void thoatsetting()
	{
		BG_Setting.SetActive(false);
		SoundsManager.instance.Sounds("Button 1");
	}

	public void vaoshop()
	{
		ShowAds.Instance.ShowInterstitial();
		SoundsManager.instance.Sounds("Button 1");
	}

	public void thoatshop()
	{
		SoundsManager.instance.Sounds("Button 1");
	}

	public void thoatnhanqua()
	{
		Time.timeScale = 1f;
		thoatshop();
		SoundsManager.instance.Sounds("Button 1");
	}

	/// <summary>
	/// Costs 100 coins and runs only when the displayed balance is at least 100.
	/// </summary>
	public void randomball()
	{
		if (sotienvaoshop.ball >= 100)
		{
			tien = 0;
			t = 0f;
			Time.timeScale = 1f;
			StartCoroutine(thoigianchaytien(100));
		}
	}

	public void videorandomball()
	{
		if (sotienvaoshop.ball >= 0)
		{
			tien = 0;
			t = 0f;
			Time.timeScale = 1f;
			StartCoroutine(thoigianchaytien(100));
		}
	}

	/// <summary>
	/// t grows by 2 per second and Lerp clamps it at 1, so the count takes about 0.5 s. The display
	/// shows the stored balance minus tien, and only the final value is saved. Stored 350 with amount
	/// 100 animates down to 250 and then saves 250.
	/// </summary>
	private IEnumerator thoigianchaytien(int amount)
	{
		while (tien < amount)
		{
			// The int cast truncates, so tien reaches amount only when t reaches 1. With amount 0
			// the loop never runs and the current ball value is saved.
			tien = (int)Mathf.Lerp(0f, amount, t);
			sotienvaoshop.ball = PlayerPrefs.GetInt("tienvang") - tien;
			t += 2f * Time.deltaTime;
			yield return new WaitForEndOfFrame();
		}
		PlayerPrefs.SetInt("tienvang", sotienvaoshop.ball);
		// Also saves the current textScore.score as diem.
		PlayerPrefs.SetInt("diem", textScore.score);
		SoundsManager.instance.Sounds("Coin");
	}

	/// <summary>
	/// Rewards 20 coins once the rewarded ad's listener runs, then hides the video button; the Skip
	/// variant below hides videoSkip instead.
	/// </summary>
	public void congtienkhixemvideo()
	{
		UnityEvent unityEvent = new UnityEvent();
		unityEvent.AddListener(delegate
		{
			ExecuteOnMainThread.Enqueue(delegate
			{
				Time.timeScale = 1f;
				tien = 0;
				t = 0f;
				StartCoroutine(thoigiancongtien(20));
				GameManage.instance.video.SetActive(false);
				SoundsManager.instance.Sounds("Button 1");
				SoundsManager.instance.Sounds("Coin");
			});
		});
		ShowAds.Instance.ShowAd(unityEvent);
	}

	public void congtienkhixemvideoSkip()
	{
		UnityEvent unityEvent = new UnityEvent();
		unityEvent.AddListener(delegate
		{
			ExecuteOnMainThread.Enqueue(delegate
			{
				Time.timeScale = 1f;
				tien = 0;
				t = 0f;
				StartCoroutine(thoigiancongtien(20));
				GameManage.instance.videoSkip.SetActive(false);
				SoundsManager.instance.Sounds("Button 1");
				SoundsManager.instance.Sounds("Coin");
			});
		});
		ShowAds.Instance.ShowAd(unityEvent);
	}

	/// <summary>
	/// This mirrors thoigianchaytien but adds. Stored 80 with amount 20 animates to 100, then saves
	/// 100.
	/// </summary>
	private IEnumerator thoigiancongtien(int amount)
	{
		while (tien < amount)
		{
			tien = (int)Mathf.Lerp(0f, amount, t);
			sotienvaoshop.ball = PlayerPrefs.GetInt("tienvang") + tien;
			t += 2f * Time.deltaTime;
			yield return new WaitForEndOfFrame();
		}
		PlayerPrefs.SetInt("tienvang", sotienvaoshop.ball);
	}

	public void btnNoAd_Click()
	{
		UnityEvent unityEvent = new UnityEvent();
		unityEvent.AddListener(delegate
		{
			ExecuteOnMainThread.Enqueue(delegate
			{
				PlayerPrefs.SetInt("RemoveAds", 1);
				ShowAds.Instance.isremoveads = true;
				if (!PlayerPrefs.HasKey("NoAd"))
				{
					PlayerPrefs.SetInt("NoAd", 1);
				}
				StartCoroutine(OffButtonAd());
			});
		});
		PurchaseInappHandler.mInstance.BuyConsumable(unityEvent, "redie_removeads_199");
	}

	/// <summary>
	/// Hides all five buttons after 0.3 seconds; unlike LoadChap it checks none of them for null,
	/// so each must be assigned.
	/// </summary>
	private IEnumerator OffButtonAd()
	{
		yield return new WaitForSeconds(0.3f);
		btnNoAd.SetActive(false);
		btnNoAd_1.SetActive(false);
		btnNoAd_2.SetActive(false);
		btnNoAd_3.SetActive(false);
		btnNoAd_4.SetActive(false);
	}

	/// <summary>
	/// These three methods open fixed external pages with Application.OpenURL.
	/// </summary>
	public void callmoregame()
	{
		Application.OpenURL("https://play.google.com/store/apps/dev?id=0000000000000000000");
	}

	public void callrategame()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.redie");
	}

	public void calllikefacebook()
	{
		Application.OpenURL("https://www.facebook.com/example-studio-page");
	}

	/// <summary>
	/// Converts bannerHeight from screen pixels to canvas units, then pulls each content's top edge
	/// down by that amount. A canvas height of 1920, screen height 960 and bannerHeight 50 give an
	/// offsetMax y of -100.
	/// </summary>
	public void SetContent(float bannerHeight)
	{
		// Replaces the canvas field with this GameObject's RectTransform on every call.
		canvas = GetComponent<RectTransform>();
		float canvasBannerHeight = canvas.rect.height * (bannerHeight / Screen.height);
		foreach (GameObject item in lstContent)
		{
			// The bottom offset is reset to 0, so only the top edge moves.
			item.GetComponent<RectTransform>().offsetMin = new Vector2(0f, 0f);
			item.GetComponent<RectTransform>().offsetMax = new Vector2(0f, -canvasBannerHeight);
		}
	}
}
