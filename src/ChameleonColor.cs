/*
 * Declares two creative-callback delegate types and a colour enum whose default is Undefined.
 */
using UnityEngine;

public delegate void WillShowCreative(bool shouldMuteAudio);

public delegate void DidDismissCreative(bool positiveActionTaken);

public enum ChameleonColor
{
	Undefined,
	Red,
	Blue
}
