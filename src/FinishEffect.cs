/*
 * Plays the level finish sequence. Over _duration seconds of unscaled time it fades in a white
 * overlay and drives game time scale, camera zoom, camera roll and the finish marker's size from
 * separate curves. It then restores the time scale and calls back. Start fetches the camera, the
 * camera follow and the finish transform from singletons, so Present must come after Start has
 * run.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;

public class FinishEffect : MonoBehaviour {

  #region Public Methods
  public void Present(Action completionAction) {
    _overlayCanvasGO.SetActive(true);

    StartCoroutine(PresentFinishEffectCoroutine(completionAction));
  }
  #endregion

  #region MonoBehaviours
  private void Awake() {
    Check.Null(_overlayImage);
    Check.Null(_overlayCanvasGO);

    _timeManager = TimeManager.Instance;
    Check.Null(_timeManager);
  }

  void Start() {
    _mainCamera = MainGameParts.Instance._mainCamera;
    _gameCameraFollow = MainGameParts.Instance._gameCameraFollow;
    _levelFinishTransform = EnvironmentManager.Instance._levelFinish.transform;
  }
  #endregion

  #region Private Methods
  private IEnumerator PresentFinishEffectCoroutine(Action completionAction) {
    float elapsedTime = 0f;
    float startFOV = _mainCamera.fieldOfView;
    Vector3 startLevelFinishLocalScale = _levelFinishTransform.localScale;

    // Moves the follow offset closer and snaps the camera to it before the animation begins.
    _gameCameraFollow._offset = new Vector3(-0.3f, 0f, -1.3f);
    _gameCameraFollow.ResetCameraPos();

    while (elapsedTime < _duration) {
      float t = elapsedTime / _duration;
      _overlayImage.color = new Color(1f, 1f, 1f, _overlayImageCurve.Evaluate(t));
      _timeManager.GameTimeScale = _timeCurve.Evaluate(t);
      // The zoom curve multiplies the starting field of view, e.g. 0.5 turns a 60 degree view into
      // 30.
      _mainCamera.fieldOfView = startFOV * _cameraZoomCurve.Evaluate(t);
      // The roll curve is in turns: 0.25 gives 90 degrees.
      _mainCamera.transform.localEulerAngles = new Vector3(0f, 0f, _rotationCurve.Evaluate(t) * 360f);
      Vector3 levelFinishLocalScale = startLevelFinishLocalScale * _levelFinishSizeCurve.Evaluate(t);
      // Only x and y follow the curve; depth scale stays 1.
      levelFinishLocalScale.z = 1f;
      _levelFinishTransform.localScale = levelFinishLocalScale;
      // Unscaled delta keeps the effect length fixed while the time curve slows the game.
      elapsedTime += Time.unscaledDeltaTime;
      yield return new WaitForEndOfFrame();
    }
    _timeManager.ResetGameTimeScale();
    _overlayImage.color = Color.white;

    if (completionAction != null) {
      completionAction();
    }
  }
  #endregion

  #region Editor Variables
  [SerializeField]
  private Image _overlayImage;
  [SerializeField]
  private GameObject _overlayCanvasGO;

  [SerializeField]
  private AnimationCurve _timeCurve;
  [SerializeField]
  private AnimationCurve _overlayImageCurve;
  [SerializeField]
  private AnimationCurve _cameraZoomCurve;
  [SerializeField]
  private AnimationCurve _levelFinishSizeCurve;
  [SerializeField]
  private AnimationCurve _rotationCurve;

  [SerializeField]
  private float _duration = 2f;
  #endregion

  #region Private Variables
  private Camera _mainCamera;
  private GameCameraFollow _gameCameraFollow;
  private Transform _levelFinishTransform;

  private TimeManager _timeManager;
  #endregion
}
