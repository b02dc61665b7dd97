using UnityEngine;
using DG.Tweening;

public class shake13doc : MonoBehaviour
{
    float rotFl = 160f;
    void Awake()
    {
        
    }

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (GameManage.instance.isPause == false)
        {
            MoveToEX();
        }  
    }
    public void MoveToEX()
    {
       
        // The angle swings between -10 and -170 degrees, since the PingPong range is 160.
        transform.localEulerAngles = new Vector3(0, 0,-Mathf.PingPong(Time.time * 50, rotFl)-10);
    }
}
