/*
 * Drives a touch-controlled archer in challenge mode. Each frame, Update maps the first touch's
 * vertical screen position to a clamped torso angle. While the touch is held and the reload
 * animation has finished, it charges arrow power, and it fires when the touch is released. Angle,
 * power and fire speed give one launch velocity, which both the trajectory preview and the spawned
 * arrow follow through CalculateArrowPosition. Holding at full power shakes the aim and power bar
 * harder over time and finally fires on its own; a release during reload is queued until the bow
 * is ready or a new touch starts.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChallengeArcherBehaviour : MonoBehaviour
{
    public float minRotationZ = -40;
    public float maxRotationZ = 15;
    public float angleOffset = 70f;

    [Header("Firing angle")]
    private float _archerAngle;
    [Header("Input")]
    public float startingAngle = 15;
    public float inputSensibility = 1.0f;

    public float arrowZOffset = 0;
    Vector2 arrowVelocity;
    [Header("Arrow")]
    public float arrowFireSpeed = 10;
    public Transform arrowSpawnPosition;
    public GameObject arrowPrefab;
    public GameObject arrowHolder;
    public float arrowGravity = 9.81f;
    public float arrowPowerMultiplier = 1.0f;
    public float arrowMinPower = 0.1f;
    public float arrowMinDamage = 0.3f;

    public float arrowHoldMaxTime = 5;
    public float arrowHoldShakeIntensity = 4;

    public GameObject torsoObject;

    float arrowPower;


    [Header("Arrow Trayectory")]
    public LineRenderer trayectoryLineRenderer;
    public int trayectoryPoints = 10;
    public float trayectoryTimeDelta = 0.1f;
    public Transform arrowTrayectoryCutoff;
    public Material lineMaterial;

    [Header("UI")]
    public Image arrowPowerImage;
    public RectTransform powerBarTransform;
    public float powerBarShakeItensityMultiplier = 3;

    [Header("Animations")]
    public Animator archerTorsoAnimator;
    public AnimationClip archerReloadAnimation;
    /// <summary>
    /// Set when a release arrives before the bow can fire; CheckArrowFiring retries every frame
    /// while it is true.
    /// </summary>
    bool arrowShotQueued = false;
    public float bowLoadMultiplier = 1;
    public float arrowReloadMultiplier = 1;
    /// <summary>
    /// Reload progress from 0 to 1, advanced by GetAnimationTime and reset by FireArrow.
    /// </summary>
    float normalizedAnimationTime = 0;
    /// <summary>
    /// Seconds held at full power; scales both shakes and triggers the automatic shot; zero means
    /// full power has not been reached yet.
    /// </summary>
    float arrowHoldCounter = 0;
    /// <summary>
    /// Perlin sample offset picked on the first full-power frame, so each hold shakes differently.
    /// </summary>
    float arrowHoldNoiseOffset;

    [Header("SFX")]
    public SoundPool sfxBowReload;
    public SoundPool sfxBowFireStart;
    /// <summary>
    /// Makes onBowStart and the draw sound happen once per shot; FireArrow clears it.
    /// </summary>
    private bool arrowLoadSFXFlag = false;

    // Tutorial stuff
    [HideInInspector] public bool tutorialAutofireOff = false;
    bool arrowFiredLastInputDown = false;
    [HideInInspector] public bool tutorialPowerOff = false;

    // Cards stuff
    public StationSignal onBowStart = new StationSignal();
    public StationTypedSignal<bool> onBowFired = new StationTypedSignal<bool>();

    // Sound stuff
    private AudioSource audioSource;
    /// <summary>
    /// Starts true, so the first shot also waits for the reload animation.
    /// </summary>
    private bool reloading = true;

    // Challenge mode:
    private ChallengeGameManager challengeGameManager;

    // Access to _archerAngle with range gizmos information
    float archerAngle
    {
        get
        {
            return _archerAngle;
        }
        set
        {
            _archerAngle = Mathf.Clamp(value, minRotationZ, maxRotationZ);
        }
    }

    float rotationMagnitude
    {
        get
        {
            // With the defaults, 15 - (-40) = 55 degrees of travel.
            return maxRotationZ - minRotationZ;
        }
    }

    public bool arrowFullPower
    {
        get
        {
            return arrowPower >= 1;
        }
    }

    // Returns true when the arrow animation has finished (the bow can be fired)
    bool arrowNotched
    {
        get
        {
            return !reloading;
        }
    }

    // Even though, this basically works as a prestart method
    private void Start()
    {
        audioSource = GetComponent<AudioSource>();
        challengeGameManager = StationInjector.the.InjectInstance<ChallengeGameManager>();
    }

    private void Update()
    {
        if (Time.timeScale <= 0 || challengeGameManager.waveFinished) return;

        // Runs before CheckArrowFiring, so a new touch drops a queued shot before it can be
        // retried this frame.
        CancelArrowQueue();
        RotateArcher();
        TryShakePowerBar();
        if (!reloading)
        {
            SetArrowPower();
        }
        SetArcherTorsoFrame();
        RefreshArcherUI();
        CalculateArrowVelocity();
        CalculatePointsTrayectory();
        SetLineMaterialColor();
        CheckArrowFiring();
    }

    private void CancelArrowQueue()
    {
        if (Input.touchCount > 0 && Input.touches[0].phase == TouchPhase.Began)
        {
            arrowShotQueued = false;
        }
    }

    private void TryShakePowerBar()
    {
        // Each Perlin sample minus 0.5 lies in about -0.5..0.5; multiplying by arrowHoldCounter
        // keeps the bar still until full power is held, then shakes it harder the longer the hold
        // lasts.
        powerBarTransform.anchoredPosition = new Vector2(
                Mathf.PerlinNoise(arrowHoldCounter * 10.0f, arrowHoldNoiseOffset) - 0.5f,
                Mathf.PerlinNoise(arrowHoldNoiseOffset, arrowHoldCounter * 10.0f) - 0.5f) *
                arrowHoldShakeIntensity * arrowHoldCounter * powerBarShakeItensityMultiplier;
    }

    private void RotateArcher()
    {
        InputRotateScreenRelative();
        torsoObject.transform.rotation = Quaternion.Euler(0, 0, archerAngle);
    }

    private void InputRotateScreenRelative()
    {
        if (Input.touchCount > 0)
        {
            RotateArcherScreenRelative(Input.touches[0].position);
        }
    }

    private void RotateArcherScreenRelative(Vector3 inputPosition)
    {
        float y = ChallengeGameManager.invertInput ? Camera.main.pixelHeight - inputPosition.y : inputPosition.y;
        // Maps y from 0..pixelHeight to r in -1..1.
        float r = (y / Camera.main.pixelHeight) * 2 - 1;
        float m = rotationMagnitude;
        float hm = m * 0.5f;
        // Defaults m = 55, hm = 27.5: bottom r = -1 gives -27.5 - 12.5 = -40, top gives 15, middle
        // gives -12.5; a sensibility above 1 reaches the limits sooner and the setter clamps the
        // rest.
        archerAngle = r * inputSensibility * hm + (maxRotationZ - hm);
        // Same noise as the bar's x shake, added through the setter so the clamp applies again.
        archerAngle += (Mathf.PerlinNoise(arrowHoldCounter * 10.0f, arrowHoldNoiseOffset) - 0.5f) * arrowHoldShakeIntensity * arrowHoldCounter;
    }

    private void SetArrowPower()
    {
        SetArrowPowerLoadStrength();

        // Runs on the first charging frame of a shot.
        if (arrowPower > 0.0 && !arrowLoadSFXFlag)
        {
            // Set card's bow Perk resetable value
            onBowStart.Dispatch();

            if (PlayerPrefsController.isSfx)
            {
                sfxBowFireStart.PlayRandomSound(audioSource, AudioPrefsController.volumeBattle * AudioPrefsController.volumeMaster);
            }
            arrowLoadSFXFlag = true;
        }

        // Power is at least arrowMinPower after charging, so this cap keeps it below full: no
        // shake, no auto-fire and, at the default minimum, no preview.
        if (tutorialPowerOff)
            arrowPower = Mathf.Min(arrowPower, 0.01f);

        if (arrowFullPower)
        {
            // First frame at full power: play the sound once and choose the noise offset.
            if (arrowHoldCounter == 0.0f)
            {
                if (PlayerPrefsController.isSfx)
                {
                    sfxBowReload.PlayRandomSound(audioSource, AudioPrefsController.volumeBattle * AudioPrefsController.volumeMaster);
                }
                arrowHoldNoiseOffset = Random.Range(0f, 100f);
            }

            arrowHoldCounter += Time.deltaTime;
            // The threshold is redrawn each frame between 75% and 100% of arrowHoldMaxTime, e.g.
            // 3.75 to 5 s at the default; the shot counts as accidental.
            if (arrowHoldCounter >= (arrowHoldMaxTime - Random.Range(0, arrowHoldMaxTime * 0.25f)))
                FireArrow(true);
        }
    }

    private void SetArrowPowerLoadStrength()
    {
        if (Input.touchCount > 0)
        {
            if (Input.touches[0].phase == TouchPhase.Began)
            {
                arrowFiredLastInputDown = false;
                // Zeroing here restarts the charge, but the clamp below lifts it straight to
                // arrowMinPower, so a held touch never has zero power.
                arrowPower = 0;
            }

            // With multiplier 1, power rises from 0.1 to full in about 0.9 s.
            arrowPower = Mathf.Clamp(arrowPower + Time.deltaTime * arrowPowerMultiplier, arrowMinPower, 1);
        }
    }

    private void SetArcherTorsoFrame()
    {
        if (reloading)
        {
            // With multiplier 1 the reload takes one second of game time.
            normalizedAnimationTime = GetAnimationTime(archerReloadAnimation, arrowReloadMultiplier);
            // Playing at a normalized time scrubs the clip by hand instead of letting it run.
            archerTorsoAnimator.Play(archerReloadAnimation.name, 0, normalizedAnimationTime);

            if (normalizedAnimationTime >= 1.0f)
            {
                reloading = false;
                normalizedAnimationTime = 0.0f;
            }
        }
    }

    private float GetAnimationTime(AnimationClip clip, float multiplier)
    {
        return Mathf.Min(normalizedAnimationTime + Time.deltaTime * multiplier, 1.0f);
    }

    private void RefreshArcherUI()
    {
        arrowPowerImage.fillAmount = arrowPower / 1.0f;
    }

    private void CalculateArrowVelocity()
    {
        // Degrees to radians with the angle negated and offset; sin gives x and cos gives y, so
        // direction is measured from straight up, e.g. angle 15 gives 55 degrees, about (0.82,
        // 0.57).
        var rads = Mathf.PI / 180 * (-archerAngle + angleOffset);
        arrowVelocity = new Vector2(Mathf.Sin(rads), Mathf.Cos(rads)) * arrowFireSpeed;
        Debug.DrawLine(arrowSpawnPosition.position, arrowSpawnPosition.position + new Vector3(arrowVelocity.x, arrowVelocity.y));
    }

    private void CalculatePointsTrayectory()
    {
        // The preview shows only once the bow is notched and power has charged past the floor it
        // is clamped to.
        var trayectoryVisible = arrowNotched && arrowPower > arrowMinPower;
        if (trayectoryLineRenderer.gameObject.activeSelf != trayectoryVisible)
        {
            trayectoryLineRenderer.gameObject.SetActive(trayectoryVisible);
        }
        // Points below are offsets from the spawn point, to match the renderer moved onto it.
        trayectoryLineRenderer.transform.position = arrowSpawnPosition.transform.position;
        var points = new Vector3[trayectoryPoints];
        points[0] = new Vector3(0, 0, 0);
        Vector2 trayectoryPosition;
        for (int i = 1; i < points.Length; ++i)
        {
            trayectoryPosition = CalculateArrowPosition(arrowVelocity * arrowPower, arrowGravity, trayectoryTimeDelta * i);
            // Below the cutoff height the previous point repeats, so the line ends there while the
            // point count stays fixed.
            if (arrowSpawnPosition.position.y + trayectoryPosition.y > arrowTrayectoryCutoff.position.y)
            {
                points[i] = new Vector3(trayectoryPosition.x, trayectoryPosition.y, 0);
            }
            else
            {
                points[i] = points[i - 1];
            }
        }
        trayectoryLineRenderer.positionCount = trayectoryPoints;
        trayectoryLineRenderer.SetPositions(points);
    }

    private void SetLineMaterialColor()
    {
        // Red at zero power to yellow at full, both at alpha 0.62; this changes the shared
        // lineMaterial asset.
        lineMaterial.color = Color.Lerp(new Color(1, 0, 0, 0.62f), new Color(1, 1, 0, 0.62f), arrowPower / 1.0f);
    }

    private void CheckArrowFiring()
    {
        var fireButtonPressed = Input.touchCount > 0 && Input.touches[0].phase == TouchPhase.Ended;
        if (fireButtonPressed || arrowShotQueued)
        {
            TryOrQueueFireArrow();
        }
    }

    private bool CanFireArrow()
    {
        // FireArrow zeroes power, so a later release cannot fire again without a new charge.
        return arrowPower > 0 && arrowNotched;
    }
    

    private void TryOrQueueFireArrow()
    {
        if (CanFireArrow())
        {
            FireArrow();
        }
        else
        {
            arrowShotQueued = true;
        }
    }

    private void FireArrow(bool accidentalArrow = false)
    {
        GameObject arrowObject = Instantiate(arrowPrefab);
        arrowObject.transform.SetParent(arrowHolder.transform);

        ChallengeArrowBehaviour abScript = arrowObject.GetComponent<ChallengeArrowBehaviour>();
        abScript.initialPosition = arrowSpawnPosition.position;
        // Same scaled velocity the preview drew.
        abScript.velocity = arrowVelocity * arrowPower;
        abScript.gravity = arrowGravity;
        // Weak shots still deal arrowMinDamage, e.g. power 0.1 gives 0.3.
        abScript.damage = Mathf.Max(arrowPower, arrowMinDamage);

        abScript.maxOffsetZ = Random.Range(-arrowZOffset, arrowZOffset);

        onBowFired.Dispatch(accidentalArrow);

        // Reset for the next shot; reloading = true restarts the reload animation from 0.
        arrowPower = 0;
        arrowHoldCounter = 0;
        normalizedAnimationTime = 0;

        arrowShotQueued = false;
        arrowLoadSFXFlag = false;
        reloading = true;
        arrowFiredLastInputDown = true;

        audioSource.Stop();
    }

    public static Vector2 CalculateArrowPosition(Vector2 velocity, float gravity, float time)
    {
        // x = vx·t with negative time clamped to 0, y = vy·t - g·t²/2; e.g. v = (5, 5), g = 9.81,
        // t = 0.5 gives (2.5, 1.27).
        return new Vector2(Mathf.Max(time, 0) * velocity.x, velocity.y * time - gravity * time * time / 2);
    }
}
