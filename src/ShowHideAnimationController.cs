using UnityEngine;

/// <summary>
/// Show drives the "Show" bool of the Animator on the same object.
/// </summary>
[RequireComponent(typeof(Animator))]
public class ShowHideAnimationController : MonoBehaviour
{
	private Animator _animator;

	public bool Show
	{
		set
		{
			_animator.SetBool("Show", value);
		}
	}

	private void Awake()
	{
		_animator = GetComponent<Animator>();
	}
}
