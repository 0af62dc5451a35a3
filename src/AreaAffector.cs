using UnityEngine;
using System;

/// <summary>
/// Sits on a trigger collider on an affector layer; AreaDetector combines its flags with those of
/// the other areas it overlaps.
/// </summary>
public class AreaAffector : MonoBehaviour
{
	[Flags]
	public enum AreaTypeEnum
	{
		Undefined = 0,
		NoFriction = 1,
		NoAcceleration = 2,
		NoGravity = 4
	}

	[EnumFlag]
	public AreaTypeEnum _areaTypeMask;
}
