using UnityEngine;
using UnityEngine.SceneManagement;
public class Music : MonoBehaviour
{
    public bool destroy;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (destroy)
        {
            // Drops volume by 1.5 per second, so fading from full volume takes about two thirds of
            // a second.
            GetComponent<AudioSource>().volume -= .1f * Time.deltaTime * 15;

            // A faded-out track is removed; PlayMusic makes a new one when it is next called.
            if (GetComponent<AudioSource>().volume <= 0)
            {
                destroy = false;
                Destroy(gameObject);
            }
        }
        // Volume follows the saved music mute flag every frame, except while fading out.
        else if (SoundsManager.b_musicMute)
        {
            GetComponent<AudioSource>().volume = 0;
        }
        else
        {
            GetComponent<AudioSource>().volume = 1;
        }


    }
}
