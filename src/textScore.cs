/*
 * Shows a shared coin total loaded from the "tienvang" preference and clamps it to zero or more
 * each frame; other code adds to it through the static Addpoint.
 */
using UnityEngine;
using UnityEngine.UI;
public class textScore  : MonoBehaviour
{
    public static textScore instance;
    Text text;
   public static int score;
    void Awake()
    {
        instance = this;
    }
    void Start()
    {
        // If the key is absent, the current static score is kept.
        score = PlayerPrefs.GetInt("tienvang", score);
        PlayerPrefs.GetInt("tienvang", score);
        
        text = GetComponent<Text>();
    }
    void Update()
    {
        if(score < 0)
        {
            score = 0;
        }
        text.text = " " + score;

    PlayerPrefs.GetInt("tienvang");
    }
    public static void Addpoint(int p)
    {
        score += p;
    }
}
