/*
 * Both public foot callbacks raise the same event, so subscribers cannot tell which foot touched
 * the ground.
 */
using System;
using UnityEngine;

public class CharacterAnimEvents : MonoBehaviour
{
	public event Action CharacterFootDidTouchGroundEvent;

	public void LeftFootDidTouchTheGround()
	{
		if (CharacterFootDidTouchGroundEvent != null)
		{
			CharacterFootDidTouchGroundEvent();
		}
	}

	public void RightFootDidTouchTheGround()
	{
		if (CharacterFootDidTouchGroundEvent != null)
		{
			CharacterFootDidTouchGroundEvent();
		}
	}
}
