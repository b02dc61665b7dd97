using UnityEngine;
using UnityEngine.UI;
public class textRecord : MonoBehaviour
{
    // Start is called before the first frame update
    Text text;
    public static int ball;
    void Start()
    {
      
        text = GetComponent<Text>();
        // A missing "ball" key reads as 0, so a fresh install shows zero.
        ball = PlayerPrefs.GetInt("ball");
    }

    // Update is called once per frame
    void Update()
    {
        // Negative totals from Addpoint are shown as 0.
        if (ball < 0)
        {
            ball = 0;
        }

        text.text = string.Empty + ball;
  }
    public static void Addpoint(int p)
    {
        ball += p;
    }
}
