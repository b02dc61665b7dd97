using UnityEngine;
using DG.Tweening;

public class shake13tren : MonoBehaviour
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
       
        // The angle swings from -90 down to -270 degrees and back at 50 degrees/second.
        transform.localEulerAngles = new Vector3(0, 0,-Mathf.PingPong(Time.time * 50, rotFl)-90);
    }
}
