using UnityEngine;
using DG.Tweening;

/// <summary>
/// Swings between -40 and rotFl-40 degrees at 50 degrees per second. The default rotFl of 0 holds
/// it at -40.
/// </summary>
public class shake : MonoBehaviour
{
    public float rotFl = 0f;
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
       
        transform.localEulerAngles = new Vector3(0, 0, Mathf.PingPong(Time.time * 50, rotFl) -40);
    }
}
