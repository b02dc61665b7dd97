using UnityEngine;

public class around : MonoBehaviour
{
	public float _speedRotate;
	void Update ()
	{
		if(!GameManage.instance.isPause)
		{
			_rotate();
		}
	}
	void _rotate()
	{
        // Only the object named Circle2 spins counter-clockwise; every other instance spins the
        // opposite way.
        if (this.name == "Circle2")
        {
            // Scaled by the frame time, so the turn per second is the same at any frame rate.
            this.transform.localEulerAngles += new Vector3(0, 0, _speedRotate * Time.deltaTime);
        }
        else
        {
            this.transform.localEulerAngles += new Vector3(0, 0, -_speedRotate * Time.deltaTime);
        }
		
	}
}
