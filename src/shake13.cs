using UnityEngine;
using DG.Tweening;

public class shake13 : MonoBehaviour
{
    float rotFl = 130f;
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
       
        // PingPong spans 0..130, so the angle swings from 70 down to -60 degrees at 50
        // degrees/second.
        transform.localEulerAngles = new Vector3(0, 0,-Mathf.PingPong(Time.time * 50, rotFl)+70);
    }
}
