/*
 * Simulates a fired arrow in the X/Y plane: every physics step it recomputes a ballistic position
 * from total flight time, turns to face the step, and raycasts along it to find hits. Whoever
 * creates the arrow must fill initialPosition, velocity, gravity, damage and maxOffsetZ before
 * Start, which plays the launch sound and places and orients the arrow from them. A hit on a
 * tagged collider plays a sound, spawns a particle for shields and heads, and hands damage to the
 * receiver. The arrow then either sticks to that collider, counting down timeToDestroy, or is
 * destroyed.
 */
using UnityEngine;

public class ChallengeArrowBehaviour : MonoBehaviour {

  // flying arrow vars
  float arrowFlyingTime;

  /// <summary>
  /// Launch origin; each step's position is this plus the offset from CalculateArrowPosition, so it
  /// must not change after launch.
  /// </summary>
  [HideInInspector] public Vector3 initialPosition;
  [HideInInspector] public Vector2 velocity;
  [HideInInspector] public float gravity;
  [HideInInspector] public float damage;
  /// <summary>
  /// Extra Z drift per second of flight, added linearly on top of the computed Z offset.
  /// </summary>
  [HideInInspector] public float maxOffsetZ;

  bool _isStucked = false;
  public bool isStucked {
    get { return _isStucked; }
  }

  // trail
  [Header("Trail")]
  public LineRenderer trailLineRenderer;
  public int trailPoints = 4;
  public float trailUpdateTime = 0.05f;

  /// <summary>
  /// Ring buffer of sampled past positions; trailIndex is the next slot to overwrite, so the newest
  /// sample sits at trailIndex - 1.
  /// </summary>
  public Vector3[] trailPositions;
  float trailUpdateCounter;
  int trailIndex;

  // collision
  [Header("Collision")]
  public LayerMask hitLayerMask;

  // SFX
  [Header("SFX")]
  public SoundPool sfxArrowFire;
  public SoundPool sfxHitWood;
  public SoundPool sfxHitFlesh;
  public SoundPool sfxHitSomething;

  public const string particleHitShieldPath = "Challenge/Particles/ShieldHitParticle";
  public const string particleHitHeadPath = "Challenge/Particles/HeadHitParticle";

  // destroy
  [Header("Destroy")]
  public float timeToDestroy;

  // components ref
  Transform transform;

  BoxCollider hitCollider;
  Rigidbody rigidbody;
  GlobalSFX globalSFX;

  void Awake() {
    transform = gameObject.GetComponent<Transform>();

    hitCollider = gameObject.GetComponent<BoxCollider>();
    rigidbody = gameObject.GetComponent<Rigidbody>();
  }

  void Start() {
    globalSFX = StationInjector.the.InjectInstance<GlobalSFX>();
    globalSFX.PlaySoundClip(
      sfxArrowFire.GetRandomSound(),
      transform.position,
      sfxArrowFire.volumeModifier * AudioPrefsController.volumeBattle * AudioPrefsController.volumeMaster
    );

    // Vector2.Angle is unsigned (0 to 180); a velocity pointing straight right gives 90, so the Z
    // rotation becomes 270.
    transform.eulerAngles = new Vector3(0.0f, 0.0f, Vector2.Angle(Vector2.down, velocity) + 180);
    transform.position = initialPosition;

    // config trail
    trailLineRenderer.positionCount = trailPoints;
    // Filling every slot with the start position makes the trail begin collapsed at the launch
    // point rather than stretching to the world origin.
    trailPositions = new Vector3[trailPoints];
    for(int i = 0; i < trailPoints; i++) {
      trailPositions[i] = transform.position;
    }
  }

  void FixedUpdate() {
    if(!_isStucked) {
      // true physics
      arrowFlyingTime += Time.fixedDeltaTime;
      // Position comes from total elapsed time, not from stepping the previous position.
      Vector3 newPos = ChallengeArcherBehaviour.CalculateArrowPosition(velocity, gravity, arrowFlyingTime);
      Vector2 phisPosition = new Vector2(initialPosition.x + newPos.x, initialPosition.y + newPos.y);

      // rotation
      Vector2 direction = phisPosition - new Vector2(transform.position.x, transform.position.y);
      transform.eulerAngles = new Vector3(0.0f, 0.0f, Vector2.Angle(Vector2.down, direction) + 180);

      // raycast destination
      RaycastHit hit;
      if(Physics.Raycast(new Ray(transform.position, direction), out hit, direction.magnitude, hitLayerMask)) {
        // Snapping to the hit point first means a stuck arrow rests on the surface it struck.
        transform.position = hit.point;
        OnCollision(hit.collider, hit.point);
      } else {
        // move
        transform.position = new Vector3(phisPosition.x, phisPosition.y, initialPosition.z + newPos.z + maxOffsetZ * arrowFlyingTime);
      }
    } else {
      // Inside FixedUpdate, Unity reports the fixed step through Time.deltaTime.
      timeToDestroy -= Time.deltaTime;
      if(timeToDestroy <= 0) {
        DestroyArrow();
      }
    }
  }

  void Update() {
    if(!_isStucked && trailLineRenderer != null) {
      // Point 0 is the live position; points 1 to n-1 walk back from newest to oldest. With
      // trailPoints 4 and trailIndex 1, i = 1, 2, 3 read slots 0, 3, 2.
      trailLineRenderer.SetPosition(0, transform.position);
      for(int i = 1; i < trailPoints; i++) {
        trailLineRenderer.SetPosition(i, trailPositions[(trailIndex - i + trailPoints) % trailPoints]);
      }

      // With trailUpdateTime 0.05 and 4 points, the stored samples span about 0.15 s of flight
      // behind the live point.
      trailUpdateCounter += Time.deltaTime;
      if(trailUpdateCounter > trailUpdateTime) {
        trailPositions[trailIndex] = transform.position;
        trailIndex = (trailIndex + 1) % trailPoints;
        trailUpdateCounter = 0;
      }
    }
  }

  void OnCollision(Collider col, Vector3 hitPoint) {
    // Other colliders in the mask cause no reaction: the arrow has already moved to the hit point
    // and keeps flying from there.
    if(col.CompareTag("ArrowReceiver") || col.CompareTag("Floor")) {
      // Floor colliders may lack this component, so reciever can be null; ArrowReceiver-tagged
      // colliders must carry it because that branch uses it directly.
      ChallengeArrowReciever reciever = col.GetComponent<ChallengeArrowReciever>();
      TryPlayHitSFX(reciever);

      if(col.CompareTag("ArrowReceiver")) {
        CreateHitParticle(reciever, hitPoint);
        reciever.ArrowHit(damage);

        if(reciever.arrowCanStuck) {
          StuckArrow(col.transform);
        } else {
          DestroyArrow();
        }
      }
      else {
        StuckArrow(col.transform);
      }
    }
  }

  void TryPlayHitSFX(ChallengeArrowReciever reciever) {
    // sfxHitSomething must be set for any hit sound to play, since it is the fallback for floors
    // and unlisted body parts.
    if(PlayerPrefsController.isSfx && sfxHitSomething != null) {
      SoundPool sfxToPlay = null;

      if(reciever != null) {
        if(reciever.bodyPart == ChallengeEnemyPart.Shield ||
          reciever.bodyPart == ChallengeEnemyPart.CriticalHitpoint) {
          sfxToPlay = sfxHitWood;
        }
        else if(reciever.bodyPart == ChallengeEnemyPart.Body ||
          reciever.bodyPart == ChallengeEnemyPart.Head ||
          reciever.bodyPart == ChallengeEnemyPart.Legs) {
          sfxToPlay = sfxHitFlesh;
        }
      }

      if(sfxToPlay == null) {
        sfxToPlay = sfxHitSomething;
      }

      globalSFX.PlaySoundClip(
        sfxToPlay.GetRandomSound(),
        transform.position,
        sfxToPlay.volumeModifier * AudioPrefsController.volumeBattle * AudioPrefsController.volumeMaster
      );
    }
  }

  /// <summary>
  /// Only shield and head hits get a particle; the shield one copies the arrow's rotation and is
  /// tipped 90 degrees about X.
  /// </summary>
  void CreateHitParticle(ChallengeArrowReciever reciever, Vector3 hitPoint) {
    GameObject particlePrefab = null;

    switch(reciever.bodyPart) {
      case ChallengeEnemyPart.Shield:
        particlePrefab = Instantiate(Resources.Load<GameObject>(particleHitShieldPath));
        particlePrefab.transform.rotation = this.transform.rotation;
        particlePrefab.transform.Rotate(90, 0, 0);
        break;
      case ChallengeEnemyPart.Head:
        particlePrefab = Instantiate(Resources.Load<GameObject>(particleHitHeadPath));
        break;
    }

    if(particlePrefab != null) {
      particlePrefab.transform.position = hitPoint;
    }
  }

  void StuckArrow(Transform colTransform) {
    // Setting the flag stops the flight simulation and trail; parenting makes the arrow follow
    // whatever it hit.
    _isStucked = true;
    this.transform.SetParent(colTransform);
    DestroyExtraComponents();
  }

  /// <summary>
  /// Removing these stops a stuck arrow from colliding, simulating physics or drawing a trail.
  /// </summary>
  void DestroyExtraComponents() {
    Destroy(hitCollider);
    Destroy(rigidbody);
    Destroy(trailLineRenderer);
  }

  void DestroyArrow() {
    Destroy(this.gameObject);
  }
}
