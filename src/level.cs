/*
 * Sets up one button of a level list and opens the gameplay scene for it. The button unlocks when
 * a "LevelUnlock" key for its numberlook exists. Child 2 shows when a "ticklock" key for the next
 * number exists, and child 3 marks the level stored under "map", which defaults to 1. Choosing the
 * level writes numberlook into Loadmap.curren before the scene load.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class level : MonoBehaviour
{

    public static level instance;
    public int number;
    public Text label;
    public Button buttonLevel;
    public Sprite activeSprite;
    public Sprite unActiveSprite;
    public int numberlook, ticklock;
    bool levedaqua;
    void Start()
    {
        // The first sibling gives 1; the label and keys use numberlook, not this value.
        number = transform.GetSiblingIndex() + 1;
        label.text = "level " + numberlook.ToString();
        butonclon();
        levedaqua = false;
        if (!PlayerPrefs.HasKey("map"))
        {
            PlayerPrefs.SetInt("map", 1);
        }
        if (PlayerPrefs.GetInt("map") == numberlook)
        {
            transform.GetChild(3).gameObject.SetActive(true);
        }
        else
        {
            transform.GetChild(3).gameObject.SetActive(false);
        }
    }
    public void butonclon()
    {
        if (PlayerPrefs.HasKey("LevelUnlock" + numberlook))
        {
            transform.GetChild(1).gameObject.SetActive(false);

            // Only enabling happens here; without the key the Button keeps its scene setting.
            GetComponent<Button>().enabled = true;
        }
        if (PlayerPrefs.HasKey("ticklock"+(numberlook+1)))
        {
            transform.GetChild(2).gameObject.SetActive(true);
        }
    }
    public void locktick()
    {
    }
    public void ChangeButtonLevel(bool isActive)
    {
        if (buttonLevel != null)
        {
            buttonLevel.interactable = isActive;
            buttonLevel.transform.GetChild(1).GetComponent<Image>().sprite = isActive ? activeSprite : unActiveSprite;
        }
    }
    public void levelnumber()
    {
        levedaqua = true;

        Loadmap.curren = numberlook;
        StartCoroutine(LoadGamePlay());

        SoundsManager.instance.DestroyMusic();
        SoundsManager.instance.Sounds("Scene Switch");
    }

    IEnumerator LoadGamePlay()
    {
        // WaitForSeconds counts scaled time, so with Time.timeScale at 0 the load would not
        // happen.
        yield return new WaitForSeconds(0.01f);

        Application.LoadLevel("Hardestgame");
    }
}
