/*
 * Runs the gift-opening flow. A click plays the opening animation and sound and has creatball pick
 * and unlock a prize. After 2.5 seconds it charges 100 coins from the saved tienvang value,
 * restores normal time, swaps the panels and loops a warning animation. The chosen prize index is
 * held in playerBonus and saved under MC by UseGift, and Update calls hienthipanel once after
 * GameManage flags a win, guarded by chay1lan.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using Spine.Unity;

public class clciknhanqua : MonoBehaviour

{
    public static clciknhanqua instance = null;
    public GameObject panelnhanqua;
    public GameObject panelqua;
    int tien;
    float t;
    bool check;
    bool startvideo;
    public bool chay1lan;

	public int playerBonus;
	public SkeletonAnimation EffectGift;

	public GameObject btnBuyGift;
    void Awake()
    {

        instance = this;
    }
    // Use this for initialization
    void Start()
    {
        panelqua.SetActive(false);
        
        check = true;
        startvideo = true;
        chay1lan = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (GameManage.instance.chay1lanwin && chay1lan)
        {
            hienthipanel();
            chay1lan = false;
        }
    }

    public void hienthipanel()
    {

    }
    public void ckilnhanqua()
    {
        
		StartCoroutine(ReserveGift());

		EffectGift.AnimationState.SetAnimation(0, "gif_open", false);

		SoundsManager.instance.Sounds("OpenGift");

		// Each click adds a subscription, which HandleEvent removes when the animation raises
		// end_in.
		EffectGift.AnimationState.Event += new Spine.AnimationState.TrackEntryEventDelegate(HandleEvent);
        creatball.instance.sinhall();

    }

	IEnumerator ReserveGift()
	{
		yield return new WaitForSeconds(2.5f);
        GameManage.instance.panelnhanqua.SetActive(false);
        t = 0;
        check = false;
        Time.timeScale = 1;
        panelqua.SetActive(true);
        // A saved 350 becomes 250 here; the same result is also kept in sotienvaoshop.ball.
        sotienvaoshop.ball = PlayerPrefs.GetInt("tienvang") - 100;
        PlayerPrefs.SetInt("tienvang", sotienvaoshop.ball);


		EffectGift.AnimationState.SetAnimation(0, "gif_warning", true);
		btnBuyGift.SetActive(true);
	}

    IEnumerator PanelQua()
    {
		yield return new WaitForSeconds(1.8f);
    }

	public void UseGift()
	{
		PlayerPrefs.SetInt("MC",playerBonus);
	}
    public void thoat()
    {
        Time.timeScale = 1;
        GameManage.instance.panelnhanqua.SetActive(false);
        panelqua.SetActive(false);
    }
    public void thoat1()
    {
        Time.timeScale = 1;
        GameManage.instance.panelnhanqua.SetActive(false);
    }

    IEnumerator thoigianchaytien(int amount)
    {
        // t grows by twice the frame time, so the count reaches amount in about half a second.
        while (tien < amount)
        {
            // With amount 100 and t at 0.5, tien is 50 and the shown balance is the saved value
            // minus 50; the saved value is rewritten only after the loop.
            tien =(int) Mathf.Lerp(0, amount, t);
            sotienvaoshop.ball = PlayerPrefs.GetInt("tienvang") - tien;
            t += 2 * Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }
        PlayerPrefs.SetInt("tienvang", sotienvaoshop.ball);
    }

	void HandleEvent (Spine.TrackEntry trackEntry, Spine.Event e) 
	{
			if(e.Data.Name == "end_in") {
				// Removing with a new delegate works because two delegates for the same method on
				// the same object compare equal.
				EffectGift.AnimationState.Event -= new Spine.AnimationState.TrackEntryEventDelegate(HandleEvent);
			}
	}
}
