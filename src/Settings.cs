using UnityEngine;
using UnityEngine.UI;

public class Settings : MonoBehaviour
{
    public static Settings instance;
    // Start is called before the first frame update
    void Start()
    {
        // Assigned in Start rather than Awake, so it stays null until this object's first frame.
        instance = this;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void btnNoAd_Click()
    {
        
    }
    /// <summary>
    /// Opens the store pages through Application.OpenURL.
    /// </summary>
    public void btnMoreGame_Click()
    {
        Application.OpenURL("https://play.google.com/store/apps/dev?id=0000000000000000000");
    }
    public void btnRate_Click()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.redie");
    }
    public void btnFacebook_Click()
    {
        Application.OpenURL("https://www.facebook.com/examplestudio");
    }
}
