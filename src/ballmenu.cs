/*
 * Starts a tween named move when the ball appears. Touching a trigger tagged xoaball restarts the
 * ball's scale tween and the state1 tween on BlackBoxScript's object, and destroyball removes the
 * ball.
 */
using UnityEngine;
using DG.Tweening;
public class ballmenu : MonoBehaviour
{
	public float testspeed;
			public float speed;
	Rigidbody2D r2d ;
	
	void Start()
	{
		GetComponent<DOTweenAnimation>().DORestartById("move");
		
	}
	void OnCollisionEnter2D(Collision2D collision)
	{
		
	}
	public void destroyball()
	{
		Destroy(gameObject);
	}
	void OnTriggerEnter2D(Collider2D collision)
	{
		
		if(collision.gameObject.tag == "xoaball")
		{
			GetComponent<DOTweenAnimation>().DORestartById("scale");
			BlackBoxScript.instance.gameObject.GetComponent<DOTweenAnimation>().DORestartById("state1");
		}
	}
}
