/*
 * Poses the main-menu chameleon at start by setting grounded skating parameters and triggering
 * skating. A zero-step animator update applies these at once, and then the chameleon is coloured
 * red.
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class MainMenuCharacterController : MonoBehaviour {
	public PlayerColor _playerColor;	
	private Animator _animator;

	// Use this for initialization
	void Awake () 
	{
		_animator = GetComponent<Animator>();
		
		_animator.SetBool("FloorGrounded", true);	
		_animator.SetFloat("SkateAngle", 0.5f);
		
		_animator.SetTrigger("SwitchToSkating");
		_animator.Update(0.0f);
		
		// Make the chameleon red
		_playerColor.SetColor(ChameleonColor.Red);	}
}
