using DG.Tweening;
using UnityEngine;

public class CameraManager : MonoBehaviour
{
    private float shakeTime;
    private Vector3 initialPosition;
    public float shakeAmount = .1f;

    public void VibrateForTime(float time)
    {
        shakeTime = time;
    }
    void Start()
    {
        initialPosition = transform.position;
    }

    private void Update()
    {
        if (shakeTime > 0)
        {
            // Each shake frame places the camera at a random point within shakeAmount of the start
            // position, then divides the whole position by 5.
            transform.position = (Random.insideUnitSphere * shakeAmount + initialPosition) / 5;

            shakeTime -= Time.deltaTime;
        }
        else
        {
            // Clamps any overshoot from the last frame so the next shake starts from exactly the
            // requested time.
            shakeTime = 0;
            transform.position = initialPosition;
        }
    }
}
