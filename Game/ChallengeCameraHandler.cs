/*
 * Sets the field of view once at start by interpolating between two configured values according to
 * where the camera's aspect falls between 4:3 and 18:9.
 */
using UnityEngine;

public class ChallengeCameraHandler : MonoBehaviour {

  new Camera camera;

  const float ratio43 = 4 / 3f;
  const float ratio189 = 18 / 9f;

  public float fov18_9 = 10;
  public float fov4_3 = 7;

  // Use this for initialization
  void Start() {
    camera = GetComponent<Camera>();

    SetCameraFOV();
  }

  void SetCameraFOV() {
    float currentAspectRatio = camera.aspect;
    float range = ratio189 - ratio43;
    // For 16:9 (about 1.778) this gives (1.778 - 1.333) / 0.667, about 0.667, and Lerp(10, 7,
    // 0.667) is 8; Mathf.Lerp clamps, so aspects outside the range get an end value.
    float currentAspect = (currentAspectRatio - ratio43) / range;
    camera.fieldOfView = Mathf.Lerp(fov18_9, fov4_3, currentAspect);
  }

  // Update is called once per frame
  void Update() {

  }
}
