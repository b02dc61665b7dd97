/*
 * Measures frame rate in the background. A coroutine started once in Start counts frames over
 * repeated windows and publishes the rounded rate through FramesPerSec for other code to read. The
 * object survives scene loads.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class FPSComponent : MonoBehaviour
{
    public int FramesPerSec { get; protected set; }

    public float frequency = 0.5f;

    void Start()
    {
        DontDestroyOnLoad(gameObject);
        StartCoroutine(FPS());
    }

    void Update()
    {
    }

    IEnumerator FPS()
    {
        for (;;)
        {
            // Capture frame-per-second
            int lastFrameCount = Time.frameCount;
            float lastTime = Time.realtimeSinceStartup;
            // The window waits in scaled time but is measured in real time below; 30 frames over
            // 0.5 s gives 60.
            yield return new WaitForSeconds(frequency);
            float timeSpan = Time.realtimeSinceStartup - lastTime;
            int frameCount = Time.frameCount - lastFrameCount;
            int frameRate = Mathf.RoundToInt(frameCount / timeSpan);
            // A window with no frames gives 0, and the last measured rate is kept.
            if (frameRate != 0)
            {
                FramesPerSec = frameRate;
            }
        }
    }
}
