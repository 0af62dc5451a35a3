/*
 * Clears the trail every time the player teleports, deferring the reset to the end of that frame.
 */
using UnityEngine;

public class PlayerTrail : MonoBehaviour {

	public HMTrail _trail;
	public PlayerController _playerController;

	private void Awake () {
		Check.Null (_trail);
		Check.Null (_playerController);
	}

	private void Start () {
		_playerController.PlayerDidTeleportEvent += delegate() {
			ResetTrail();
		};
	}

	void ResetTrail () {
		StartCoroutine (ResetTrailCoroutine ());
	}

	private System.Collections.IEnumerator ResetTrailCoroutine () {
		// The reset runs at the end of the frame rather than inside the teleport call.
		yield return new WaitForEndOfFrame ();
		_trail.ResetTrail ();
	}
}
