using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The shop panel. Shop items and Gifts reach it through instance; _ballMain shows a skin, _ballChange holds one
/// sprite per skin ID, and the store, used and border lists are indexed or matched per item.
/// </summary>
public class panelshop : MonoBehaviour
{
    public static panelshop instance;
    public GameObject _ballMain;
    public Sprite[] _ballChange;
    public List<GameObject> lstButtonStore = new List<GameObject>();
    public List<GameObject> lstButtonUsed = new List<GameObject>();
    public List<GameObject> lstBorderSelected = new List<GameObject>();
    public GameObject tick;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Shows the skin in use ("MC") on the main ball, as SelectCharacter does for the chosen one.
    /// </summary>
    public void SetScroll()
    {
        _ballMain.GetComponent<Image>().sprite = _ballChange[PlayerPrefs.GetInt("MC")];
    }
}
