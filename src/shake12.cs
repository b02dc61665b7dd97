using UnityEngine;
using DG.Tweening;

/// <summary>
/// Swings from 90 down to 90-rotFl degrees. The default rotFl of 0 holds it fixed at 90.
/// </summary>
public class shake12 : MonoBehaviour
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
       
        transform.localEulerAngles = new Vector3(0, 0,-Mathf.PingPong(Time.time * 50, rotFl)+90);
    }
}
