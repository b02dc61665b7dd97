using UnityEngine;

public class xoalaze : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// Each exit tag respawns through its own spawner, whose instance must already exist.
    /// </summary>
    void OnTriggerEnter2D(Collider2D laze)
    {
        if(laze.gameObject.tag == "xoalaze")
        {
            // Destroy takes effect at frame end, so the spawn call below still runs.
            Destroy(gameObject);
            sinhlaze.instance.sinhball();
        }
        if (laze.gameObject.tag == "xoalaze1")
        {
            Destroy(gameObject);
            sinhlaze32.instance.sinhball();
        }
        if (laze.gameObject.tag == "xoalaze2")
        {
            Destroy(gameObject);
            sinhlaze34.instance.sinhball();
        }

    }
}
