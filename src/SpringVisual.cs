/*
 * Draws a spring as rings spread evenly on a line between a fixed start point below this object
 * and an anchor that follows the target. Setup must run before Update: it fixes the start point,
 * stores the anchor in the target's local space, and ties enabled to the visibility event.
 */
using UnityEngine;

public class SpringVisual : MonoBehaviour
{
	public float _length = 0.2f;
	public float _offset = 0.1f;
	public Transform[] _ringsTransforms;

	private Transform _targetTransform;
	private Vector3 _startPos;
	private Vector3 _targetAnchor;

	public void Setup(Transform targetTransform, EnableOnVisible enableOnVisible)
	{
		_targetTransform = targetTransform;

		var p = transform.position;
		_startPos = transform.TransformPoint(Vector3.down * (_length + _offset));
		_targetAnchor = _targetTransform.InverseTransformPoint(p + new Vector3(0, -_offset, 0));

		enableOnVisible.VisibilityChangedEvent += (bool visible) =>
		{
			enabled = visible;
		};
	}

	private void Awake()
	{
		Check.Array(_ringsTransforms, 2, true);
	}

	private void Update()
	{
		var endPos = _targetTransform.TransformPoint(_targetAnchor);

		var count = _ringsTransforms.Length;
		for (int i = 0; i < count; i++)
		{
			// With four rings, i/(count-1) gives 0, 1/3, 2/3 and 1, so the first ring sits on the
			// target anchor and the last on the start point. One ring would divide zero by zero.
			_ringsTransforms[i].position = Vector3.Lerp(endPos, _startPos, i / (count - 1f));
		}
	}
}
