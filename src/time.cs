using UnityEngine;
using UnityEngine.UI;
public class time : MonoBehaviour
{
    // Start is called before the first frame update
    public Text texttime;
    public float startTime;
   
    void Start()
    {
        // The clock counts from when this component starts.
        startTime = Time.time;
        
    }

    // Update is called once per frame
    void Update()

    {
        float t = Time.time - startTime;
       
        string phut = ((int)t / 60).ToString();
        // With t = 125.9 this shows "2:5": seconds are truncated, not padded.
        string giay = ((int)t % 60).ToString();
        texttime.text = phut + ":" + giay;
    }
}
