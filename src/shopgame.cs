using UnityEngine;

/// <summary>
/// Empty component; attaching it adds no behaviour at start or per frame.
/// </summary>
public class shopgame : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
