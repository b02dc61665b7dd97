/*
 * Shows the gold count on this object's Text. Start loads the saved "tienvang" value into the
 * static ball, and Addpoint adds to ball from anywhere. Each frame, a saved value of zero or more
 * replaces the text built from ball.
 */
using UnityEngine;
using UnityEngine.UI;
public class sotienvaoshop : MonoBehaviour
{
    public static sotienvaoshop instance;
    public static int ball ;
    Text text;
    // Start is called before the first frame update
    void Start()
    {
        text = GetComponent<Text>();
        ball = PlayerPrefs.GetInt("tienvang", ball);
        PlayerPrefs.GetInt("tienvang", ball);

    }

    // Update is called once per frame
    void Update()
    {
        // Clamps the in-memory count so it never shows as negative.
        if (ball < 0)
        {
            ball = 0;
        }
      
        text.text = string.Empty + ball;

     
      
            if (UnityEngine.PlayerPrefs.GetInt("tienvang") >= 0)
            {
                text.text = UnityEngine.PlayerPrefs.GetInt("tienvang").ToString();
            }

        
    }

    public static void Addpoint(int p)
    {
        ball += p;

    }

}
