/*
 * Destroys its own game object the first time the game manager raises onUnitExpired, unsubscribing
 * first so the event keeps no callback to a destroyed object.
 */
using UnityEngine;

public class ChallengeDestroyOnUnitDeath : MonoBehaviour {

  ChallengeGameManager challengeGameManager;

  // Use this for initialization
  void Start () {
    challengeGameManager = StationInjector.the.InjectInstance<ChallengeGameManager>();
    if(challengeGameManager != null) challengeGameManager.onUnitExpired.AddCallback(OnUnitExpired);
  }

  void OnUnitExpired() {
    if(challengeGameManager != null) challengeGameManager.onUnitExpired.RemoveCallback(OnUnitExpired);
    Destroy(this.gameObject);
  }
}
