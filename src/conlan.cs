/*
 * Moves an object back and forth between its start and the serialized target at linear speed,
 * using an iTween ping-pong loop that Start begins once. The object destroys itself when it enters
 * a trigger tagged xoalaze.
 */
using UnityEngine;

public class conlan : MonoBehaviour {
    public static conlan instance = null;

    [SerializeField]
    private Vector3 tager;

    public bool xet;
    public float _speedRotate;
    public float time;
    private  Vector3 start;

    void Awake()

    {
        instance = this;
    }
    // Use this for initialization
    void Start () {
        start = transform.position;
       
        MoveToEX();
        
        xet = false;
    }

    // Update is called once per frame
    void Update()
    {
      
    }
    public void MoveToEX()
    {
		// Applies a single small turn worth one frame of _speedRotate, because MoveToEX runs once.
		this.transform.localEulerAngles += new Vector3(0,0,_speedRotate*Time.deltaTime);
        iTween.MoveTo(gameObject, iTween.Hash("position", tager, "time", time, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong));

    }
    public void OnTriggerEnter2D(Collider2D laze)
    {
            if (laze.gameObject.tag == "xoalaze")
            {
                Destroy(gameObject);
            }
    }
}
