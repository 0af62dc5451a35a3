using UnityEngine;

/// <summary>
/// Marks an object with a number, such as the index of the prefab it was made from.
/// </summary>
public class NumberTag : MonoBehaviour
{
	public int number;
}
