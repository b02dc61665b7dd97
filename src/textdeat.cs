/*
 * Keeps a static score that Addpoint changes, clamps it at zero each frame, shows it in the
 * attached Text and stores the highest value seen under the "deat" preference key.
 */
using UnityEngine;
using UnityEngine.UI;

public class textdeat : MonoBehaviour
{
    public static textdeat instance = null;
    public static int score;
    private Text text;

    void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start()
    {
        text = GetComponent<Text>();
    }

    // Update is called once per frame
    void Update()
    {
        if (score < 0)
        {
            score = 0;
        }
        text.text = " " + score;
        if (PlayerPrefs.GetInt("deat") < score)
        {
            PlayerPrefs.SetInt("deat", score);
        }

    }

    public static void Addpoint(int p)
    {
        score += p;
    }

}
