using UnityEngine;
using System;

/// <summary>
/// The two game controls: the right half of the screen or the Jump button jumps, the left half or
/// the Switch button switches colour. While disabled it reports neither.
/// </summary>
public class GameControlsManager : Singleton<GameControlsManager>
{
	public event Action SwitchButtonWasPressedEvent;

	/// <summary>
	/// True in the frame the control goes down.
	/// </summary>
	public bool JumpButtonWasPressed
	{
		get
		{
			return enabled && (Input.GetButtonDown("Jump") || TouchBegan(true));
		}
	}

	public bool JumpButtonIsHeld
	{
		get
		{
			if (!enabled)
				return false;

			if (Input.GetButton("Jump"))
				return true;

			for (int i = 0; i < Input.touchCount; i++)
			{
				Touch touch = Input.GetTouch(i);
				if (touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled && IsOnRightHalf(touch))
					return true;
			}

			return false;
		}
	}

	private void Update()
	{
		if (Input.GetButtonDown("Switch") || TouchBegan(false))
		{
			if (SwitchButtonWasPressedEvent != null)
			{
				SwitchButtonWasPressedEvent();
			}
		}
	}

	private static bool TouchBegan(bool onRightHalf)
	{
		foreach (Touch touch in Input.touches)
		{
			if (touch.phase == TouchPhase.Began && IsOnRightHalf(touch) == onRightHalf)
				return true;
		}

		return false;
	}

	private static bool IsOnRightHalf(Touch touch)
	{
		return touch.position.x >= Screen.width / 2f;
	}
}
