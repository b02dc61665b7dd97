using UnityEngine;
using DG.Tweening;

public class shake13c : MonoBehaviour
{
    float rotFl = 180f;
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
        
        // The angle swings from 0 down to -180 degrees and back, moving 50 degrees per second.
        transform.localEulerAngles = new Vector3(0, 0,-Mathf.PingPong(Time.time * 50, rotFl));
    }
}
