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
            // Each shake frame places the camera at a random point within a fifth of shakeAmount of
            // the start position.
            transform.position = Random.insideUnitSphere * shakeAmount / 5 + initialPosition;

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
