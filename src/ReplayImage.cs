/*
 * Its Start and Update bodies are empty, so the component has no runtime behavior.
 */
using UnityEngine;
using UnityEngine.UI;

public class ReplayImage : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}
}
