using UnityEngine;

public class ansprite : MonoBehaviour
{
    public GameObject lock1;
    // Use this for initialization
    void Start()
    {
        // The lock object starts hidden whenever this component starts.
        lock1.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
       
    }
}
