/*
 * Waits until the end of the first frame, then fires the animator's FadeIn trigger.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StartEffect : MonoBehaviour {
    [SerializeField]
    private Animator _animator;

	/// <summary>
	/// Unity runs an IEnumerator Start as a coroutine.
	/// </summary>
	private IEnumerator Start () {
        Check.Null(_animator);
        yield return new WaitForEndOfFrame();
        _animator.SetTrigger("FadeIn");
    }
}
