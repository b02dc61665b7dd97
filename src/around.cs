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
            // Scaled by the fixed step rather than the frame time, so the turn per frame is
            // constant regardless of frame rate.
            this.transform.localEulerAngles += new Vector3(0, 0, _speedRotate * Time.fixedDeltaTime);
        }
        else
        {
            this.transform.localEulerAngles += new Vector3(0, 0, -_speedRotate * Time.fixedDeltaTime);
        }
		
	}
}
