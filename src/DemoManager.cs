/*
 * Persistent demo helper that reloads the Demo scene when Select and Pause are held together or
 * after more than 40 seconds without input. It also moves the music volume in steps of 0.05.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class DemoManager : PersistentSingleton<DemoManager> {
  private void Update() {
    if (Input.anyKey || Input.touchCount > 0 || Mathf.Abs(Input.GetAxisRaw("Vertical")) > 0.1f || Mathf.Abs(Input.GetAxisRaw("Horizontal")) > 0.1f) {
      _nothingPressedTime = 0f;
    } else {
      _nothingPressedTime += Time.unscaledDeltaTime;
    }

    // && binds tighter than ||, so this reads (Select and Pause) or idle over 40 s; the idle timer
    // resets only when a load actually starts.
    if (Input.GetButton("Select") && Input.GetButton("Pause") || _nothingPressedTime > 40f) {
      if (!GameScenesManager.IsInTransition) {
        if (SceneManager.GetActiveScene().name != "Demo") {
          _nothingPressedTime = 0f;
          SceneManager.LoadScene("Demo");
        }
      }
    }

    if (Input.GetButtonDown("MusicVolumeDown")) {
      LocalSettings.MusicVolume -= 0.05f;
    } else if (Input.GetButtonDown("MusicVolumeUp")) {
      LocalSettings.MusicVolume += 0.05f;
    }
  }

  #region Private Variables
  float _nothingPressedTime;
  #endregion
}
