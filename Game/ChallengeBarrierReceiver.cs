/*
 * On trigger entry by a collider tagged ChallengeBarrier, takes one life from the game manager, or
 * all lives when removeAllLives is set, and counts one more expired unit either way.
 */
using UnityEngine;

public class ChallengeBarrierReceiver : MonoBehaviour {

  ChallengeGameManager challengeGameManager;
  public bool removeAllLives;

  // Use this for initialization
  void Start() {
    challengeGameManager = StationInjector.the.InjectInstance<ChallengeGameManager>();
  }

  void OnTriggerEnter(Collider other) {
    if(other.CompareTag("ChallengeBarrier")) {
      if(removeAllLives) {
        challengeGameManager.playerLives = 0;
      } else {
        challengeGameManager.playerLives -= 1;
      }

      challengeGameManager.unitsExpired += 1;
    }
  }
}
