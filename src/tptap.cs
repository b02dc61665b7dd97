using UnityEngine;
using UnityEngine.UI;

public class tptap : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Sets the width scale to 1.5, whatever scale the editor gave.
        transform.localScale = new Vector3(1.5f, 1f, 1f);
    }

    // Update is called once per frame
    void Update()
    {
       
    }
   

}
