/*
 * Stores the music and sound-effect mute settings in PlayerPrefs as 0/1 ints, copies them into
 * static flags that Music reads every frame, and shows them on two toggle buttons. Start sets the
 * static instance, makes sure a music object exists and then syncs the flags and sprites. Each
 * button click flips its stored int and re-syncs. Sound effects are looked up by name and played
 * only while sounds are not muted.
 */
using Firebase.Analytics;
using Facebook.Unity;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class SoundsManager : MonoBehaviour
{
    public static SoundsManager instance;
    public static bool b_soundsMute;
    public static bool b_musicMute;

    [SerializeField] List<GameObject> lstPrefabMusics = new List<GameObject>();
    [SerializeField] List<AudioSource> lstSounds = new List<AudioSource>();

    
    [SerializeField] Sprite imgOn;
    [SerializeField] Sprite imgOff;
    [SerializeField] GameObject btnMusic;
    [SerializeField] GameObject btnSound;
    int num = 0;
    public GameObject music;

    private void Awake()
    {
        // Defaulting both keys to 0 (not muted) here, before any Start runs, means every later
        // GetInt reads a value that was written on purpose.
        if (!PlayerPrefs.HasKey("b_musicMute"))
        {
            PlayerPrefs.SetInt("b_musicMute", 0);
        }

        if (!PlayerPrefs.HasKey("b_soundsMute"))
        {
            PlayerPrefs.SetInt("b_soundsMute", 0);
        }
    }
    // Start is called before the first frame update
    void Start()
    {

        // Assigned in Start rather than Awake, so other scripts can use it only once this object's
        // Start has run.
        instance = this;
        PlayMusic();

        SetStatusButtons();

        
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void btnMusic_Click()
    {
        // Flips between 0 and 1; any non-zero stored value counts as muted and becomes 0.
        if (PlayerPrefs.GetInt("b_musicMute") == 0)
        {
            PlayerPrefs.SetInt("b_musicMute", 1);
        }
        else
        {
            PlayerPrefs.SetInt("b_musicMute", 0);
        }

        SetStatusButtons();
    }

    public void btnSound_Click()
    {
        if (PlayerPrefs.GetInt("b_soundsMute") == 0)
        {
            PlayerPrefs.SetInt("b_soundsMute", 1);
        }
        else
        {
            PlayerPrefs.SetInt("b_soundsMute", 0);
        }

        SetStatusButtons();
    }

    /// <summary>
    /// A non-zero stored int means muted. Null button references are skipped, so this also works in
    /// scenes that have no buttons.
    /// </summary>
    private void SetStatusButtons()
    {
        if (PlayerPrefs.GetInt("b_soundsMute") == 0)
        {
            b_soundsMute = false;
        }
        else
        {
            b_soundsMute = true;
        }

        if (PlayerPrefs.GetInt("b_musicMute") == 0)
        {
            b_musicMute = false;
        }
        else
        {
            b_musicMute = true;
        }


        if (b_musicMute)
        {
            if (btnMusic != null)
            {
                btnMusic.GetComponent<Image>().sprite = imgOff;
            }


        }
        else
        {
            if (btnMusic != null)
            {
                btnMusic.GetComponent<Image>().sprite = imgOn;
            }


        }

        if (b_soundsMute)
        {
            if (btnSound != null)
            {
                btnSound.GetComponent<Image>().sprite = imgOff;
            }
        }
        else
        {
            if (btnSound != null)
            {
                btnSound.GetComponent<Image>().sprite = imgOn;
            }
        }
    }

    public void PlayMusic()
    {
        GameObject existingMusic = GameObject.FindGameObjectWithTag("Music");

        // The comparison uses Unity's object-to-bool conversion, so it is true when no object
        // tagged Music exists.
        if (existingMusic == false)
        {


            // Scene build index 0 picks prefab 0 and index 1 picks prefab 1. Any other scene keeps
            // the previous num, which starts at 0.
            if (SceneManager.GetActiveScene() == SceneManager.GetSceneByBuildIndex(0))
            {
                    num = 0;
                
            }
            else if (SceneManager.GetActiveScene() == SceneManager.GetSceneByBuildIndex(1))
            {
                    num = 1;
               
            }

            music = Instantiate(lstPrefabMusics[num], transform.position, Quaternion.identity);
        }
        else
        {
            // A new track is not kept across scene loads when it is created; it is marked only
            // when a later call finds it.
            DontDestroyOnLoad(existingMusic);
        }
    }

    /// <summary>
    /// Starts a fade rather than a cut: Music lowers the volume by 1.5 per second, so a track at
    /// volume 1 is gone in about 0.67 s and then destroys itself.
    /// </summary>
    public void TurnOffMusic()
    {
       

            foreach (GameObject GO in FindObjectsOfType(typeof(GameObject)))
            {
                if (GO.tag == "Music")
                {
                    GO.GetComponent<Music>().destroy = true;
                }
            }
        
    }

    /// <summary>
    /// Removes every tagged track at once, with no fade.
    /// </summary>
    public void DestroyMusic()
    {
        
            foreach (GameObject GO in FindObjectsOfType(typeof(GameObject)))
            {
                if (GO.tag == "Music")
                {
                    Destroy(GO);
                }
            }
        

    }

    /// <summary>
    /// Matches on the AudioSource's GameObject name. Every match that is idle starts, one already
    /// playing is not restarted, and an unknown name does nothing.
    /// </summary>
    public void Sounds(string nameSound)
    {
        if (!b_soundsMute)
        {
            for (int i = 0; i < lstSounds.Count; i++)
            {
                if (lstSounds[i].name == nameSound)
                {
                    if (!lstSounds[i].isPlaying)
                    {
                        lstSounds[i].Play();
                    }

                }
            }
        }
          
    }


}
