/*
 * Plays a death transition: it fades a black overlay in along a curve, optionally shakes the
 * camera and slows game time along a second curve, then runs a callback. Present turns the overlay
 * on and starts the coroutine. Awake takes the time manager and camera shake from singletons, so
 * those must exist before this object wakes.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;

public class DeathEffect : MonoBehaviour {
  #region Public Methods
  public void Present(float duration, bool changeTimeScale, Action completionAction) {
    _overlayCanvasGO.SetActive(true);
    _overlayImage.color = Color.clear;

    StartCoroutine(PresentDeathEffectCoroutine(duration, changeTimeScale, completionAction));
  }
  #endregion

  #region MonoBehaviours
  private void Awake() {
    _mainCameraScreenshake = MainGameParts.Instance._mainCameraScreenshake;

    _timeManager = TimeManager.Instance;
    Check.Null(_timeManager);
    Check.Null(_overlayImage);
    Check.Null(_overlayCanvasGO);
  }
  #endregion

  #region Private Methods
  private IEnumerator PresentDeathEffectCoroutine(float duration, bool changeTimeScale, Action completionAction) {
    if (changeTimeScale) {
      _mainCameraScreenshake.Shake(0.2f, 0.08f, 75f);
    }

    // Unscaled time keeps the fade length fixed while the game time scale is lowered; t runs from
    // 0 to just under 1.
    float startTime = Time.unscaledTime;
    while (Time.unscaledTime - startTime < duration) {
      float t = (Time.unscaledTime - startTime) / duration;
      _overlayImage.color = new Color(0f, 0f, 0f, _overlayImageCurve.Evaluate(t));
      if (changeTimeScale) {
        _timeManager.GameTimeScale = _timeCurve.Evaluate(t);
      }
      yield return new WaitForEndOfFrame();
    }
    // Runs even when changeTimeScale is false, so any earlier time scale change is cleared as
    // well.
    _timeManager.ResetGameTimeScale();
    _overlayImage.color = Color.black;
    // One more frame lets the fully black overlay render before the callback runs.
    yield return new WaitForEndOfFrame();

    if (completionAction != null) {
      completionAction();
    }
  }
  #endregion

  #region Public Variables
  public Image _overlayImage;
  public GameObject _overlayCanvasGO;

  public AnimationCurve _timeCurve;
  public AnimationCurve _overlayImageCurve;
  #endregion

  #region Private Variables
  private TimeManager _timeManager;
  private Screenshake _mainCameraScreenshake;
  #endregion
}
