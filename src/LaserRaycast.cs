/*
 * Drives a repeating 2D laser. After a warning phase in which the trail fades in, the beam
 * raycasts on each physics step, shortens to the first collider it meets, and destroys a
 * player-tagged object, triggering the death effects and a reload. OnEnable starts the setup
 * coroutine, which fixes the direction and schedules Activate. CoCooldown ends each shot, and
 * OnDisable cancels the schedule and resets the trail.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
public class LaserRaycast : MonoBehaviour
{
    [SerializeField]
    public Transform laserBase;
    [SerializeField]
    public SpriteRenderer laserTrail;
    [SerializeField]
    private GameObject laserEnergy, laserStart, laserHit;
    [SerializeField]
    private float laserLength;
    GameObject laserPrefab;
    bool isShooting { get; set; }
    Vector2 hitPos { get; set; }

    [SerializeField]
    private float startDelay = 1;
    private float trailWarnDuration = 1.5f;
    [SerializeField]
    public float duration = 1, cooldown = 3;
    Vector2 direction { get; set; }
    string layerMask { get; set; }
    RaycastHit2D hit { get; set; }
    Transform hitTarget { get; set; }

    AudioSource loopAudioSource { get; set; }

    void OnEnable()
    {
        StartCoroutine("CoSetUp");
    }

    IEnumerator CoSetUp()
    {
        yield return new WaitForSeconds(Time.fixedUnscaledDeltaTime);

        // A negative world x scale marks the object as mirrored, so the x component uses 180 minus
        // the z angle. For example, z = 30 gives x = cos 150 ≈ -0.87, while y stays at sin 30 =
        // 0.5.
        if (transform.lossyScale.x > 0)
        {
            direction = new Vector2(Mathf.Cos(transform.localEulerAngles.z * Mathf.Deg2Rad), Mathf.Sin(transform.localEulerAngles.z * Mathf.Deg2Rad));
        }
        else
        {
            direction = new Vector2(Mathf.Cos((180 - transform.localEulerAngles.z) * Mathf.Deg2Rad), Mathf.Sin(transform.localEulerAngles.z * Mathf.Deg2Rad));
        }


        if (cooldown > 0)
        {
            // With cooldown 3, duration 1 and the 1.5 s warning, Activate runs after startDelay
            // and then every 5.5 s, so each cycle is 1.5 s of warning, 1 s of firing and a 3 s
            // pause.
            InvokeRepeating("Activate", startDelay, cooldown + duration + trailWarnDuration);
        }
        else
        {
            Invoke("Activate", startDelay);
        }
    }

    void Activate()
    {
        ShowTrail();
        // With a cooldown that is not positive, or with the object out of the hierarchy, the
        // repeating invoke is cancelled. With zero cooldown the beam then stays on after firing,
        // because CoCooldown never runs to call Stop.
        if (cooldown > 0 && gameObject.activeInHierarchy)
        {
            StartCoroutine("CoCooldown");
        }
        else
        {
            CancelInvoke("Activate");
        }
    }
    void OnDisable()
    {
        StopCoroutine("CoSetUp");
        CancelInvoke();
        Stop();

        isShooting = false;
        laserTrail.size = new Vector3(0.1f, 0.3f);
        laserTrail.color = new Color(1, 1, 1, 0);
        laserTrail.DOKill();
        if (laserHit.activeSelf)
        {
            laserHit.transform.localPosition = new Vector3(laserLength + 0.04f, 0, 0);
            laserHit.SetActive(false);
        }
    }

    void ShowTrail()
    {
        laserTrail.size = new Vector3(0.1f, 0.3f);
        laserTrail.color = new Color(1, 1, 1, 0);
        laserTrail.gameObject.SetActive(true);
        laserEnergy.SetActive(true);
        // Shooting begins only when the fade finishes. The full range of 10 is restored here
        // because FixedUpdate shortens laserLength to the last hit.
        laserTrail.DOFade(1, trailWarnDuration).OnComplete(() => {
            laserLength = 10;
            laserStart.SetActive(true);
            laserEnergy.SetActive(false);
            isShooting = true;
        });
    }
    IEnumerator CoCooldown()
    {
        yield return new WaitForSeconds(duration + trailWarnDuration);
        Stop();
    }

    void FixedUpdate()
    {
        if (isShooting)
        {
            hit = Physics2D.Raycast(laserTrail.transform.position, direction, laserLength, Physics2D.DefaultRaycastLayers);
            if (hit.collider != null)
            {
                if (hit.collider.gameObject.CompareTag("player"))
                {
                    SoundsManager.instance.Sounds("BOX HIT");
                    Destroy(hit.collider.gameObject);
                    GameManage.instance.eff_dead.transform.position = hit.transform.position;
                    GameManage.instance.eff_dead.GetComponent<ParticleSystem>().Play();
                    GameManage.instance.Reload();
                    SoundsManager.instance.PlayMusic();
                    GameManage.reborn = true;
                    Vibration.Vibrate(100);
                }

                if (!laserHit.activeSelf)
                    laserHit.SetActive(true);
                // The length is recomputed only when the hit object changes, so a moving target
                // keeps its first hit length until it is lost or replaced. The distance is divided
                // by the trail's x scale and trimmed by 0.04, the offset the hit sprite adds back.
                // For example, a hit 4 units away with scale 2 gives 1.96.
                if (hitTarget != hit.collider.transform)
                {
                    laserLength = (hit.point - (Vector2)laserTrail.transform.position).magnitude;
                }
                if (hitTarget != hit.collider.transform)
                {
                    laserLength = laserLength * (1 / laserTrail.transform.localScale.x);
                    laserLength -= 0.04f;
                }

                hitTarget = hit.collider.transform;
            }
            else if (hitTarget != null)
            {
                // When the beam stops hitting anything, it goes back to full range, as when it fires,
                // and the target is cleared.
                laserLength = 10;
                hitTarget = null;
            }
            if (laserHit.activeSelf)
                laserHit.transform.localPosition = new Vector3(laserLength + 0.04f, 0, 0);
            laserTrail.size = new Vector3(laserLength, laserTrail.size.y);
        }
    }

    void Stop()
    {
        laserTrail.transform.DOKill(true);
        laserTrail.gameObject.SetActive(false);
        laserHit.SetActive(false);
        isShooting = false;
        laserStart.SetActive(false);
        hitTarget = null;
        StopLoopSound();
    }

    void StopLoopSound()
    {
        if (loopAudioSource != null)
        {
            loopAudioSource.Stop();
            loopAudioSource = null;
        }
    }

    void Update()
    {
        if (loopAudioSource != null)
        {
            StopLoopSound();
        }
        else if (isShooting)
        {
            if (loopAudioSource == null)
            {
            }
        }
    }
}
