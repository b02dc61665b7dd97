/*
 * Keeps one level map instantiated under this object and replaces it whenever a level is loaded,
 * taking the map from an Attacks asset in Resources chosen by the static level number curren.
 * Start loads curren. The next handlers reload it and add coin and score rewards, while the retry
 * and skip handlers lower it by one before reloading. Each reload refreshes GameManage's player
 * reference by tag.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Loadmap : MonoBehaviour
{
    public static Loadmap instance;
    public GameObject _map;
    /// <summary>
    /// Static, so it survives scene loads; level.levelnumber writes it before opening the gameplay
    /// scene, where Start loads it.
    /// </summary>
    public static int curren;
    public static int nextmaps;
    Attacks attacks;
    public bool checkwin;
    int tienvang = 10;
    int diem;

    public static bool clickdaqua;

    public bool checkchaytime, isSkip;

    public static int dem, checkGift;
    private void Awake()
    {
        instance = this;
    }
    void Start()
    {
        checkchaytime = false;
        isSkip = false;
        Loadlevel(curren);
        checkwin = false;
        clickdaqua = false;
    }

    public void Loadlevel(int levels)
    {
        if (_map != null)
        {
            // Deactivated at once, so that a lookup by tag before the end of the frame finds only
            // the new map's player.
            _map.SetActive(false);
            Destroy(_map);
        }
        // The asset name is "map" plus the number, so level 7 loads "map7"; the clone keeps the
        // prefab's own position.
        attacks = Resources.Load<Attacks>("map" + levels);
        _map = Instantiate(attacks.Level, attacks.Level.transform.position, Quaternion.identity);
        _map.transform.SetParent(transform, false);
        // Fixes the map's place at child index 5 among this object's children.
        _map.transform.SetSiblingIndex(5);
        checkchaytime = true;
        SoundsManager.instance.Sounds("Button 1");
    }

    public void NextLevel()
    {
        ShowAds.Instance.ShowInterstitial();

        Debug.Log(curren);
        Time.timeScale = 1;
        checkwin = false;
        GameManage.instance.checknhanqua = false;
        // Past the last level there is no map to load; the menu is loaded below instead.
        if (curren <= 40)
        {
            loadlailevel();
        }
        // Rewards are added on every call, including the one past level 40 that opens the menu.
        sotienvaoshop.Addpoint(tienvang);
        textScore.Addpoint(diem);

        GameManage.instance.video.SetActive(true);

        SoundsManager.instance.Sounds("Button 1");
        dem++;
        if (curren > 40)
        {
            GameManage.instance.loadmenu();
        }
        GameManage.instance.player = GameObject.FindGameObjectWithTag("player");
    }

    /// <summary>
    /// Same steps as NextLevel without the interstitial, plus clearing isSkip, letting the player
    /// move, and storing a LevelUnlock key for curren, which level.butonclon checks to unlock that
    /// level's button.
    /// </summary>
    public void nexleveltime()
    {
        Time.timeScale = 1;
        gamemenu.instance.movePlayer = true;
        isSkip = false;
        checkwin = false;
        GameManage.instance.checknhanqua = false;
        if (curren <= 40)
        {
            loadlailevel();
        }
        sotienvaoshop.Addpoint(tienvang);
        textScore.Addpoint(diem);
        PlayerPrefs.SetInt("LevelUnlock" + curren, curren);

        GameManage.instance.video.SetActive(true);

        SoundsManager.instance.Sounds("Button 1");
        dem++;
        if (curren > 40)
        {
            GameManage.instance.loadmenu();
        }
        GameManage.instance.player = GameObject.FindGameObjectWithTag("player");
    }

    public void loadlailevel()
    {
        Time.timeScale = 1;
        if (gamemenu.instance.panelSkip.activeSelf)
        {
            gamemenu.instance.panelSkip.SetActive(false);
        }
        if (gamemenu.instance.skip.activeSelf)
        {
            gamemenu.instance.skip.SetActive(false);
        }
        if (_map != null)
        {
            Destroy(_map);
        }
        Loadlevel(curren);

        checkchaytime = true;
        // Resets the static time and score counters to zero for the reloaded level.
        CountUpTime.seconds = 0;
        CountUpTime.mins = 0;
        textdeat.score = 0;
        SoundsManager.instance.Sounds("Button 1");

        GameManage.instance.player = GameObject.FindGameObjectWithTag("player");
    }
    public void loadlevelhientai()
    {
        ShowAds.Instance.ShowInterstitial();
        checkwin = false;
        checkchaytime = true;
        // loadlailevel loads curren, so lowering it first loads the previous number: with curren
        // 5, map4 is loaded.
        curren--;
        GameManage.instance.checknhanqua = false;
        loadlailevel();
    }
    public void loadlevelhientaiSkip()
    {
        checkchaytime = true;
        isSkip = false;
        gamemenu.instance.movePlayer = true;
        checkwin = false;
        curren--;
        GameManage.instance.checknhanqua = false;
        loadlailevel();
    }
}
