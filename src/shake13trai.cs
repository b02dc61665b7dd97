using UnityEngine;
using DG.Tweening;

public class shake13trai : MonoBehaviour
{
    float rotFl = 200f;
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
       
        // The angle swings from 190 down to -10 degrees; 200 degrees of travel takes four seconds.
        transform.localEulerAngles = new Vector3(0, 0,-Mathf.PingPong(Time.time * 50, rotFl)+190);
    }
}
