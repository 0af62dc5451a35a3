/*
 * In Awake, spawns the spring visual prefab as a sibling with this object's local position,
 * rotation and scale, then passes it the target and the visibility source through Setup.
 */
using UnityEngine;

public class InstantiateSpringVisual : MonoBehaviour
{
	public GameObject _springVisualPrefab;
	public Transform _targetTransform;
	public EnableOnVisible _enableOnVisible;

	private void Awake()
	{
		Check.Null(_targetTransform);
		Check.Null(_enableOnVisible);
		Check.Null(_springVisualPrefab);

		var go = (GameObject)Instantiate(_springVisualPrefab);
		var sv = go.GetComponent<SpringVisual>();

		var goT = go.transform;
		var thisT = transform;

		// Parent is assigned first so the copied local values apply in the shared parent's space.
		goT.parent = thisT.parent;
		goT.localPosition = thisT.localPosition;
		goT.localRotation = thisT.localRotation;
		goT.localScale = thisT.localScale;

		sv.Setup(_targetTransform, _enableOnVisible);
	}
}
