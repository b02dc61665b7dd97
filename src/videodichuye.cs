using UnityEngine;

public class videodichuye : MonoBehaviour
{
    public static videodichuye instance;
    Vector2 velocity;
    GameObject PointDie;
    // Start is called before the first frame update
    void Start()
    {
        instance = this;
        
        PointDie = GameObject.FindGameObjectWithTag("stopvideo");
        // Calls dichuyen after 0.5 seconds, then every 2.3 seconds, until cancelled or destroyed.
        InvokeRepeating("dichuyen", 0.5f, 2.3f);
    }

    // Update is called once per frame
    void Update()
    {
       
    }
  public  void dichuyen()
    {
       
    }
    
    



}
