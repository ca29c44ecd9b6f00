/*
 * Drives one challenge enemy: moves it along negative X at a speed from its data, keeps body and
 * shield health scaled by dificulty, and pauses with a hit animation when struck. Arrow receivers
 * call Hit or ShieldHit; HitKnockback stops movement for a set time and Update resumes running
 * once it elapses. Death plays the die trigger, removes colliders and the health bar, raises the
 * game manager's expired count and destroys the object after deathDestroyTime. enemyData must be
 * assigned before Start.
 */
using UnityEngine;

public class ChallengeEnemyBehaviour : MonoBehaviour {

  [Header("Enemy Data")]
  public ChallengeEnemyData enemyData;
  [HideInInspector] public Faction faction;
  public ChallengeEnemyLevel enemyLevel;
  public float dificulty = 1;
  public float deathDestroyTime = 1;

  [Header("Colliders")]
  public Collider[] bodyColliders;
  public Collider shieldCollider;

  [Header("UI")]
  public GameObject healthBar;
  Vector3 healthBarInitialScale;
  bool alive { get { return currentHealth > 0; } }
  /// <summary>
  /// Stays true while the last trigger is ShieldBroken, so during the shield-break pause the unit
  /// still counts as shielded until Update clears lastTriggerName on resuming.
  /// </summary>
  bool hasShield { get { return shieldHealth > 0 || lastTriggerName == ANIMATOR_SHIELD_BROKEN; } }
  public float maxHealth { get { return enemyData.maxHealth * dificulty; } }
  float shieldMaxHealth { get { return enemyData.shieldMaxHealth * dificulty; } }
  /// <summary>
  /// With speed 2 and shieldSpeedModifier 0.5, a shielded unit moves at 1 unit per second.
  /// </summary>
  float speed { get { return enemyData.speed * (hasShield ? enemyData.shieldSpeedModifier : 1); } }

  [Header("Animations")]
  public Animator animator;
  public Animator horseAnimator;
  public Animator shieldAnimator;
  float deathCounter;
  public float normalStopTime;
  public float longStopTime;
  /// <summary>
  /// Remembers the last trigger so it can be reset on death and so hasShield can detect the
  /// shield-break pause.
  /// </summary>
  string lastTriggerName = string.Empty;

  [Header("SFX")]
  public SoundPool sfxDeath;

  [HideInInspector] public float deathDelay;

  bool moving;
  float currentHealth;
  float shieldHealth;
  float stopCounter;
  float stopTime;

  const string ANIMATOR_DIE = "Die";
  const string ANIMATOR_HAS_SHIELD = "HasShield";
  const string ANIMATOR_RUN = "Run";
  const string ANIMATOR_CHEST_HIT = "ChestHit";
  const string ANIMATOR_FEET_HIT = "FeetHit";
  const string ANIMATOR_HEAD_HIT = "HeadHit";
  const string ANIMATOR_HEADSHOT = "HeadShot";
  const string ANIMATOR_SHIELD_BROKEN = "ShieldBroken";
  const string ANIMATOR_SHIELD_ITALIAN = "Italian";
  const string ANIMATOR_SHIELD_GALLIC = "Gallic";
  const string ANIMATOR_SHIELD_IBERIAN = "Iberian";
  const string ANIMATOR_SHIELD_CARTHAGINIAN = "Carthaginian";
  const string ANIMATOR_SHIELD_ADVANCED = "Advanced";
  const string ANIMATOR_STATE_SHIELD_BROKEN = "GaulSoldierShieldBreak";

  Transform transform;
  AudioSource audioSource;
  ChallengeGameManager challengeGameManager;
  
  void Awake() {
    transform = GetComponent<Transform>();
    audioSource = GetComponent<AudioSource>();
  }

  void Start() {
    animator.runtimeAnimatorController = enemyData.animatorController;
    if(shieldAnimator != null) shieldAnimator.runtimeAnimatorController = enemyData.aditionalAnimatorController;

    currentHealth = maxHealth;
    shieldHealth = shieldMaxHealth;
    // starting = true means a unit with no shield health loses its shield collider without the
    // break effect or pause.
    CheckShieldHealth(true);
    TrySetShieldSize();

    moving = true;
    stopCounter = 0;
    stopTime = 0;

    SetAnimationTrigger(ANIMATOR_RUN);

    // Full-health scale; Hit shrinks only X relative to this.
    healthBarInitialScale = healthBar.transform.localScale;

    challengeGameManager = StationInjector.the.InjectInstance<ChallengeGameManager>();
  }

  void SetAnimationTrigger(string triggerId) {
    lastTriggerName = triggerId;

    animator.SetTrigger(triggerId);
    if(horseAnimator != null) horseAnimator.SetTrigger(triggerId);
  }

  void ResetLastAnimationTrigger() {
    animator.ResetTrigger(lastTriggerName);
    if(horseAnimator != null) horseAnimator.ResetTrigger(lastTriggerName);
  }

  void FixedUpdate() {
    if(alive && moving) transform.position -= Vector3.right * speed * Time.fixedDeltaTime;
  }

  void Update() {

    if(alive) {
      if(!moving) {
        stopCounter += Time.deltaTime;
        if(stopCounter > stopTime) {
          // Cleared before refreshing HasShield so a shield broken during the pause now reads as
          // gone.
          lastTriggerName = string.Empty;
          moving = true;
          TryRefreshAnimatorHasShield();
          if(shieldCollider) shieldCollider.gameObject.SetActive(true);
          SetAnimationTrigger(ANIMATOR_RUN);
        }
      }
    } else {
      deathCounter += Time.deltaTime;
      if(deathCounter > deathDestroyTime) {
        Destroy(this.gameObject);
      }
    }
  }

  public void Hit(float damage, ChallengeEnemyPart bodyPart) {
    currentHealth = Mathf.Clamp(currentHealth - damage, 0, maxHealth);

    // With maxHealth 10 and 4 health left, the bar's X scale becomes 40% of its initial width.
    float healthBarRate = currentHealth / maxHealth;
    healthBar.transform.localScale = new Vector3(
        healthBarInitialScale.x * healthBarRate,
        healthBarInitialScale.y,
        healthBarInitialScale.z
      );

    if(currentHealth <= 0) {
      if(PlayerPrefsController.isSfx && sfxDeath != null) {
        LeanTween.delayedCall(deathDelay, PlayDeathSound);
      }

      // Clears any pending trigger so it does not fire after Die.
      ResetLastAnimationTrigger();
      // The stop time is irrelevant here because Update's resume branch only runs while alive.
      HitKnockback(0, ANIMATOR_DIE);
      Destroy(healthBar);
      DestroyBodyColliders();
      DestroyShieldCollider();

      // A headshot sets its trigger after Die, so both are pending on the animator.
      if(bodyPart == ChallengeEnemyPart.Head) HitKnockback(0, ANIMATOR_HEADSHOT);

      challengeGameManager.unitsExpired += 1;
    }
    else {
      if(bodyPart == ChallengeEnemyPart.Head)
        HitKnockback(normalStopTime, ANIMATOR_HEAD_HIT);

      if(bodyPart == ChallengeEnemyPart.Body)
        HitKnockback(normalStopTime, ANIMATOR_CHEST_HIT);

      // Leg hits pause for longStopTime, other hits for normalStopTime.
      if(bodyPart == ChallengeEnemyPart.Legs)
        HitKnockback(longStopTime, ANIMATOR_FEET_HIT);
    }
  }

  void PlayDeathSound() {
    if(PlayerPrefsController.isSfx) {
      sfxDeath.PlayRandomSound(audioSource, AudioPrefsController.volumeBattle * AudioPrefsController.volumeMaster);
    }
  }

  void HitKnockback(float time, string boolName) {
    moving = false;
    stopCounter = 0;
    stopTime = time;
    SetAnimationTrigger(boolName);
    // The shield collider is hidden during every knockback and reactivated by Update when running
    // resumes.
    if(shieldCollider != null) shieldCollider.gameObject.SetActive(false);
  }

  public void ShieldHit(float damage) {
    // Damage is clamped into 0 to shieldMaxHealth before checking for a break.
    shieldHealth = Mathf.Clamp(shieldHealth - damage, 0, shieldMaxHealth);

    CheckShieldHealth();
  }

  void CheckShieldHealth(bool starting = false) {
    if(shieldHealth <= 0) {
      if(!starting) {
        CreateBrokenShield();
        HitKnockback(normalStopTime, ANIMATOR_SHIELD_BROKEN);
      }
      DestroyShieldCollider();
    }

    TryRefreshAnimatorHasShield();
  }

  void TrySetShieldSize() {
    if(shieldCollider != null) {
      // The cast requires the shield collider to be a BoxCollider; only X and Y come from data, Z
      // is kept.
      BoxCollider boxCollider = (BoxCollider)shieldCollider;
      Vector2 size = enemyData.shieldSize;
      boxCollider.size = new Vector3(size.x, size.y, boxCollider.size.z);
    }
  }

  void CreateBrokenShield() {
    GameObject shield = shieldAnimator.gameObject;
    shield.SetActive(true);
    // Detaching with world position kept lets the break animation play where the shield was while
    // the unit moves on.
    shield.transform.SetParent(null, true);
    shieldAnimator.SetTrigger(GetFactionTriggerId());
    shieldAnimator.SetBool(ANIMATOR_SHIELD_ADVANCED, CheckAdvancedUnit());
  }

  string GetFactionTriggerId() {
    switch(faction) {
      case Faction.Italian:
        return ANIMATOR_SHIELD_ITALIAN;
      case Faction.Gallic:
        return ANIMATOR_SHIELD_GALLIC;
      case Faction.Iberian:
        return ANIMATOR_SHIELD_IBERIAN;
      case Faction.Carthaginian:
        return ANIMATOR_SHIELD_CARTHAGINIAN;
      default:
        return string.Empty;
    }
  }

  bool CheckAdvancedUnit() {
    return enemyLevel == ChallengeEnemyLevel.Advanced;
  }

  void TryRefreshAnimatorHasShield() {
    // Units whose data has no shield never get HasShield set.
    if(shieldMaxHealth > 0) {
      animator.SetBool(ANIMATOR_HAS_SHIELD, hasShield);
    }
  }

  void DestroyBodyColliders() {
    for(int i = 0; i < bodyColliders.Length; i++) {
      // Removes each collider's whole game object, not just the component.
      Destroy(bodyColliders[i].gameObject);
    }
  }

  void DestroyShieldCollider() {
    if(shieldCollider != null) {
      Destroy(shieldCollider.gameObject);
    }
  }

}
