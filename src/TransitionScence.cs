using UnityEngine;

public class TransitionScence : MonoBehaviour
{
    void Awake()
    {
        if (gameObject.activeSelf)
        {
            // DontDestroyOnLoad keeps this object when a new scene loads.
            DontDestroyOnLoad(gameObject);
        }
      
    }
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
