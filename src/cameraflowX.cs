/*
 * Keeps the camera's x four units left of the ball's x each frame and leaves y and z alone; for a
 * ball at x 10 the camera sits at 6.
 */
using UnityEngine;

public class cameraflowX : MonoBehaviour
{
	public static cameraflowX instance;
	
	public Transform ball;
	
	public float minx;

    public float maxX;
 
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		 trucX();
	}
	public void trucX()
	{
		if(ball != null)
		{
			Vector3 temp = transform.position;
            temp.x = ball.position.x - 4;
            transform.position = temp;
		}
	   
	}
	
}
