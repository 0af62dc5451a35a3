/*
 * Each physics step, finds up to ten colliders on the affector layers within a circle around this
 * object, ORs their area-type flags into one mask and stores it. It raises the change event only
 * when the new mask differs from the previous step's.
 */
using UnityEngine;
using System;

[RequireComponent(typeof(Collider2D))]
public class AreaDetector : MonoBehaviour
{
	public event Action<AreaAffector.AreaTypeEnum> AreaTypeMaskDidChangeEvent;

	public LayerMask _areaAffectorLayerMask;
	public float _radius = 0.12f;
	public AreaAffector.AreaTypeEnum AreaTypeMask
	{
		get
		{
			return _areaTypeMask;
		}
	}

	private AreaAffector.AreaTypeEnum _areaTypeMask;
	private Collider2D[] _overlapColliders;
	private Transform _transform;

	private void Awake()
	{
		_transform = transform;
		// OverlapCircleNonAlloc fills at most this many slots, so any overlaps beyond ten are not
		// counted in the mask.
		_overlapColliders = new Collider2D[10];
	}

	private void FixedUpdate()
	{
		var areaTypeMask = AreaAffector.AreaTypeEnum.Undefined;

		var count = Physics2D.OverlapCircleNonAlloc(_transform.position, _radius, _overlapColliders, _areaAffectorLayerMask);

		for (int i = 0; i < count; i++)
		{
			var affector = _overlapColliders[i].GetComponent<AreaAffector>();
			areaTypeMask |= affector._areaTypeMask;
		}

		// Compared before storing, so subscribers receive the new mask.
		var changed = _areaTypeMask != areaTypeMask;

		_areaTypeMask = areaTypeMask;

		if (changed)
		{
			if (AreaTypeMaskDidChangeEvent != null)
			{
				AreaTypeMaskDidChangeEvent(_areaTypeMask);
			}
		}
	}
}
