/*
 * Keeps one persistent GlobalAds object that tracks whether the banner is shown and resizes the
 * menu content to match. The initfun flag lets an instance first found lazily through the property
 * survive its own Start instead of being destroyed as a duplicate.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GlobalAds : MonoBehaviour
{
    private static GlobalAds mInstance;
    static bool initfun = false;
    public static GlobalAds instance
    {
        get
        {
            if (mInstance == null)
            {
                initfun = true;
                mInstance = FindObjectOfType<GlobalAds>();
            }
            return mInstance;
        }
    }
    public bool isShowAds;
    // Start is called before the first frame update
    void Start()
    {
        if (mInstance && !initfun)
        {
            Destroy(gameObject);
            return;
        }
        mInstance = this;
        DontDestroyOnLoad(gameObject);
        initfun = false;
    }

    public void ShowAds()
    {
        isShowAds = true;
        gamemenu.instance.SetContent(GetBannerAdsPixelHeight());
            if (SceneManager.GetActiveScene().buildIndex == 0)
            AutoScale.instance.ScaleToShow();
    }
    public void HideAds()
    {
        isShowAds = false;
        gamemenu.instance.SetContent(0);
        if (SceneManager.GetActiveScene().buildIndex == 0)
            AutoScale.instance.ScaleToHide();
    }
    public void InVisibleAds()
    {
    }
    public static float GetBannerAdsPixelHeight()
    {
        // Converts the screen height to dp at 160 dp per inch and picks a banner band: up to 400
        // dp gives 32, up to 720 dp gives 50, and above that gives 80, converted back to pixels.
        // For example, 1920 px at 480 dpi is 640 dp, so 50 dp becomes 150 px.
        float heightInDp = Screen.height / Screen.dpi * 160f;
        float adsHeight = 0;
        if (heightInDp <= 400)
        {
            adsHeight = 32;
        }
        else if (400 < heightInDp && heightInDp <= 720)
        {
            adsHeight = 50;
        }
        else
        {
            adsHeight = 80;
        }

        float adsInPixel = adsHeight * (Screen.dpi / 160f);

        return adsInPixel;
    }


}
