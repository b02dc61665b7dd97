/*
 * Makes the camera follow a target vertically. Each frame it looks up the object named BGao and
 * copies only its y into this transform; with no such object the position stays put.
 */
using UnityEngine;
using DG.Tweening;

public class followclassic : MonoBehaviour {
    public static followclassic instance;

    public Transform ball;
    public float miny;

    public float maxY;

    void Awake()
    {
        instance = this;
    }

	void Update () {
        ball = GameObject.Find("BGao")?.transform;
        cameratrucy();
    }

    public void cameratrucy()
    {
        if(ball!=null)
        {
            var _pos = this.transform.position;
            _pos.y = ball.position.y;
            transform.position = _pos;
        }
    }
}
