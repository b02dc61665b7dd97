/*
 * Unlocks a map button once saved progress passes its threshold: each frame the object's name
 * picks map2, map3 or map4, which need a saved "map" value above 12, 26 or 35.
 */
using UnityEngine;
using UnityEngine.UI;
public class UnlockMap : MonoBehaviour
{
    public GameObject _lock;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if(name == "map2")
        {
            if(PlayerPrefs.GetInt("map") > 12)
            {
                // Nothing here relocks the button, so a value of 27 opens both map2 and map3, and
                // they stay open.
                _lock.SetActive(false);
                GetComponent<Button>().enabled = true;
            }
        }
        if (name == "map3")
        {
            if (PlayerPrefs.GetInt("map") > 26)
            {
                _lock.SetActive(false);
                GetComponent<Button>().enabled = true;
            }
        }
        if (name == "map4")
        {
            if (PlayerPrefs.GetInt("map") > 35)
            {
                _lock.SetActive(false);
                GetComponent<Button>().enabled = true;
            }
        }
    }
}
