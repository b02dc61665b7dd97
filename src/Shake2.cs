using UnityEngine;
using DG.Tweening;

public class Shake2 : MonoBehaviour
{
    float rotFl = 170f;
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
            // The angle follows Time.time, so after a pause it jumps to the current swing
            // position.
            MoveToEX();
        }  
    }
    public void MoveToEX()
    {
       
        transform.localEulerAngles = new Vector3(0, 0,-Mathf.PingPong(Time.time * 50, rotFl)-130);
    }
}
