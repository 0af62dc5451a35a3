/*
 * Each frame places a shadow under the player by raycasting straight down up to 10 units against
 * the platform layers. On a hit the shadow sits above the hit point by a lift that grows with
 * distance; with no hit it sits 0.52 above the player.
 */
using UnityEngine;

public class ShadowProjector : MonoBehaviour {

	[SerializeField] private Transform _playerTransform = null;
	[SerializeField] private LayerMask _platformsLayerMask;

	[SerializeField] private float _minDistanceOffset = 0.6f;
	[SerializeField] private float _maxDistanceOffset = 1.6f;
	[SerializeField] private float _distanceMul = 1f;

	private RaycastHit2D[] _raycastHits;

	//------------------------------------------------//

	private void Awake () {
		Check.LayerMask (_platformsLayerMask);
		Check.Null (_playerTransform);
		_raycastHits = new RaycastHit2D[1];
	}

	private void Update () {
		var startPos = _playerTransform.position;
		var count = Physics2D.RaycastNonAlloc (startPos, new Vector2(0, -1), _raycastHits, 10, _platformsLayerMask);
		if (count > 0) {
			// With the defaults, a distance of 0 lifts 0.6, 0.5 lifts 1.1, and 1 or more lifts
			// 1.6.
			var mul = Mathf.Lerp(_minDistanceOffset, _maxDistanceOffset, Mathf.Clamp01(_raycastHits[0].distance * _distanceMul));
			transform.position = _raycastHits[0].point + new Vector2 (0, mul);
		}
		else {
			transform.position = startPos + new Vector3(0, 0.52f, 0);
		}
	}
}
