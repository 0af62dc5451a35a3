/*
 * Pooled debris piece: on each activation it resets its mesh, waits _lifeTime seconds, sinks the
 * mesh to world y -0.2 with smoothing over _dissapearTime, then returns itself to the pool.
 */
using UnityEngine;
using System.Collections;
using ExtensionMethods;

public class GroundHitDebris : MonoBehaviour {

  #region MonoBehaviours
  private void OnEnable() {
    // Clears the offset left by the previous sink when the piece is reused from the pool.
    _meshTransform.localPosition = Vector3.zero;
    this.StartUniqueCoroutine(Dissapear);
  }
  #endregion

  #region Coroutines
  private IEnumerator Dissapear() {
    yield return new WaitForSeconds(_lifeTime);

    float elapsedTime = 0f;
    Vector3 startPos = _meshTransform.position;
    while (elapsedTime < _dissapearTime) {
      Vector3 pos = _meshTransform.position;
      pos.y = Mathf.SmoothStep(startPos.y, -0.2f, elapsedTime / _dissapearTime);
      _meshTransform.position = pos;

      yield return new WaitForEndOfFrame();
      // Scaled time, so slowed game time stretches the sink along with the wait.
      elapsedTime += Time.deltaTime;
    }

    gameObject.Recycle();
  }
  #endregion

  #region Editor Variables
  [SerializeField]
  private Transform _meshTransform;
  [SerializeField]
  private float _lifeTime = 1f;
  [SerializeField]
  private float _dissapearTime = 0.5f;
  #endregion
}
