/*
 * Turns an arrow's damage into a hit on the owning enemy according to which body part this
 * collider stands for, scaled by hitDamageMultiplier.
 */
using UnityEngine;

public class ChallengeArrowReciever : MonoBehaviour {

  public ChallengeEnemyBehaviour challengeEnemyBehaviour;
  public ChallengeEnemyPart bodyPart;
  public bool arrowCanStuck;
  public float hitDamageMultiplier = 1;

  public void ArrowHit(float damage) {
    float calculatedDamage = damage * hitDamageMultiplier;

    if(bodyPart == ChallengeEnemyPart.Shield) {
      challengeEnemyBehaviour.ShieldHit(calculatedDamage);
    } else if(bodyPart == ChallengeEnemyPart.CriticalHitpoint) {
      // Critical points ignore the arrow's damage and deal maxHealth times the multiplier, so a
      // multiplier of 1 kills from full health; the point's renderer and capsule collider are then
      // removed.
      challengeEnemyBehaviour.Hit(challengeEnemyBehaviour.maxHealth * hitDamageMultiplier, bodyPart);
      Destroy(GetComponent<MeshRenderer>());
      Destroy(GetComponent<CapsuleCollider>());
    } else {
      challengeEnemyBehaviour.Hit(calculatedDamage, bodyPart);
    }
  }

}
