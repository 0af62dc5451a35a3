/*
 * Registers itself with TutorialTriggerManager in Start. It raises
 * TutorialTriggerWasHitByPlayerEvent, passing itself, when a 2D collider on a layer in
 * _playerLayerMask enters its trigger.
 */
using System;
using UnityEngine;
using ExtensionMethods;

public class TutorialTrigger : MonoBehaviour
{
	public string _ID;

	public LayerMask _playerLayerMask;

	public event Action<TutorialTrigger> TutorialTriggerWasHitByPlayerEvent;

	private void Awake()
	{
		Check.Null(GetComponent<Collider2D>());
		Check.LayerMask(_playerLayerMask);
	}

	private void Start()
	{
		Singleton<TutorialTriggerManager>.Instance.RegisterTrigger(this);
	}

	private void OnTriggerEnter2D(Collider2D col)
	{
		// The event fires only when the entering layer is in the mask and at least one listener is
		// subscribed.
		if (_playerLayerMask.ContainsLayer(col.gameObject.layer) && TutorialTriggerWasHitByPlayerEvent != null)
		{
			TutorialTriggerWasHitByPlayerEvent(this);
		}
	}
}
