using System.Collections;
using UnityEngine;

/// <summary>
/// Sets the game's time scale directly or eases it to a target. The easing runs on unscaled time,
/// so it takes as long whatever the scale it starts from.
/// </summary>
public class TimeManager : Singleton<TimeManager>
{
	private const float kTweenDuration = 0.3f;

	private Coroutine _tweenCoroutine;
	private float _tweenTimeScale;

	/// <summary>
	/// While easing, the scale it eases to. Setting it stops any easing in progress.
	/// </summary>
	public float GameTimeScale
	{
		get
		{
			return _tweenCoroutine != null ? _tweenTimeScale : Time.timeScale;
		}
		set
		{
			StopTween();
			Time.timeScale = value;
		}
	}

	public void ResetGameTimeScale()
	{
		GameTimeScale = 1f;
	}

	/// <summary>
	/// A new call replaces the easing in progress and starts from the current scale.
	/// </summary>
	public void TweenToTimeScale(float timeScale)
	{
		StopTween();
		_tweenTimeScale = timeScale;
		_tweenCoroutine = StartCoroutine(TweenToTimeScaleCoroutine(timeScale));
	}

	private void StopTween()
	{
		if (_tweenCoroutine != null)
		{
			StopCoroutine(_tweenCoroutine);
			_tweenCoroutine = null;
		}
	}

	private IEnumerator TweenToTimeScaleCoroutine(float timeScale)
	{
		float startTimeScale = Time.timeScale;
		float elapsedTime = 0f;

		while (elapsedTime < kTweenDuration)
		{
			Time.timeScale = Mathf.SmoothStep(startTimeScale, timeScale, elapsedTime / kTweenDuration);
			yield return null;
			elapsedTime += Time.unscaledDeltaTime;
		}

		Time.timeScale = timeScale;
		_tweenCoroutine = null;
	}
}
