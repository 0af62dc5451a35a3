/*
 * Reloads the MobileDemo scene once four or more touches have been held for over 2 seconds of
 * unscaled time. It does nothing while a scene transition runs or when that scene is already
 * active.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MobileDemoManager : PersistentSingleton<MobileDemoManager> {
  private void Update() {
    if (Input.touchCount >= 4) {
      _fourFingersPressedTime += Time.unscaledDeltaTime;
    } else {
      _fourFingersPressedTime = 0f;
    }

    if (_fourFingersPressedTime > 2f && !GameScenesManager.IsInTransition) {
      if (SceneManager.GetActiveScene().name != "MobileDemo") {
        _fourFingersPressedTime = 0f;
        SceneManager.LoadScene("MobileDemo");
      }
    }
  }

  #region Private Variables
  private float _fourFingersPressedTime;
  #endregion
}
