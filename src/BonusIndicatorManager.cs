/*
 * Spawns a pooled bonus label under this object, sets its first colour and its text, and tilts it
 * slightly, switching sides on each call.
 */
using UnityEngine;
using ExtensionMethods;

public class BonusIndicatorManager : MonoBehaviour {
  #region Public Methods
  public void ShowBonus(string text, Color color) {
    GameObject bonusIndicator = _bonusIndicatorPrefab.Spawn();
    // False keeps the prefab's local position and scale relative to this parent.
    bonusIndicator.transform.SetParent(transform, false);
    DoubleColorText doubleColorText = bonusIndicator.GetComponent<DoubleColorText>();
    doubleColorText._color0 = color;
    doubleColorText.Text = text;
    // The first call tilts 0 to 4 degrees, the next -4 to 0, and so on.
    bonusIndicator.transform.localEulerAngles = new Vector3(0f, 0f, _sideSwitch ? Random.Range(-4f, 0f) : Random.Range(0f, 4f));

    _sideSwitch = !_sideSwitch;
  }
  #endregion

  #region MonoBehaviours
  private void Awake() {
    Check.Null(_bonusIndicatorPrefab);
  }
  #endregion

  #region Public Variables
  public GameObject _bonusIndicatorPrefab;
  #endregion

  #region Private Variables
  private bool _sideSwitch;
  #endregion
}
