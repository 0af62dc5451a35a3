/*
 * Pooled bonus label that returns itself to the pool a fixed time after each activation.
 */
using UnityEngine;
using System.Collections;
using ExtensionMethods;

public class BonusIndicator : MonoBehaviour {

  #region MonoBehaviours
  /// <summary>
  /// Runs on every activation, so an instance reused from the pool restarts its timer.
  /// </summary>
  private void OnEnable() {
    StartCoroutine(RecycleAfterDelay(_lifeDuration));
  }
  #endregion

  #region Private Methods
  private IEnumerator RecycleAfterDelay(float delay) {
    yield return new WaitForSeconds(delay);
    gameObject.Recycle();
  }
  #endregion

  public float _lifeDuration = 3f;
}
