/*
 * Shows a rating prompt until the player declines or rates, which is remembered by storing -1
 * under "NoRate". The star buttons only recolor the star images, and Later stores 1 and sets
 * GameManage's checkFiveTime flag.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Rate : MonoBehaviour
{
    public Sprite goldStar;
    public Sprite grayStar;
    public List<GameObject> lstStars = new List<GameObject>();
    public GameObject boxRate;
    // Start is called before the first frame update
    void Start()
    {
        // GetInt returns 0 for a missing key, so the box stays shown on first run.
        if (PlayerPrefs.GetInt("NoRate") == -1)
        {
            boxRate.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (PlayerPrefs.GetInt("NoRate") == -1)
        {
            GameManage.instance.checkNoThanks = true;
        }
    }

    public void btnStar_Click(int num)
    {
        lstStars.ForEach((s) =>
        {
            s.GetComponent<Image>().sprite = grayStar;
        });
        // With num 3 all stars turn gray, then the first three turn gold; num must not exceed the
        // list count.
        for (int i = 0; i < num; i++)
        {
            lstStars[i].GetComponent<Image>().sprite = goldStar;
        }
    }

    public void btnNoThanks_Click()
    {
        PlayerPrefs.SetInt("NoRate", -1);
        boxRate.SetActive(false);
    }

    public void btnRate_Click()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.redie");
        PlayerPrefs.SetInt("NoRate", -1);
        boxRate.SetActive(false);
    }

    public void btnLater_Click()
    {
        PlayerPrefs.SetInt("NoRate", 1);
        GameManage.instance.checkFiveTime = true;
        if(GameManage.checkLater5 >= 5)
        {
            GameManage.checkLater5 = 0;
        }
    }
}
