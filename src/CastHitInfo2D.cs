/*
 * Holds the result of one 2D cast hit: normal, point, collider tag and object.
 */
using UnityEngine;

public class CastHitInfo2D
{
	public Vector2 normal;
	public Vector2 pos;
	public string colliderTag;
	public GameObject gameObject;
}
