/*
 * Moves a ScrollRect's horizontal normalized position in two exclusive ways. Setting
 * NormalizedTargetPosX starts a per-frame glide in Update that pauses while the user drags, and
 * ScrollToNormalizedPosition runs a timed cubic-eased coroutine that clears the glide flag.
 * Setting a glide target mid-coroutine ends that coroutine early. PosX and
 * NormalizedHorizontalPosForPage convert between pixels and normalized values using content width
 * minus this object's width.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.EventSystems;

[RequireComponent(typeof(RectTransform))]
public class ScrollController : MonoBehaviour, IBeginDragHandler, IEndDragHandler
{

	#region Public members

	public ScrollRect _scrollRect;

	public float Width
	{
		get
		{
			RectTransform rt = transform as RectTransform;
			return rt == null ? 0.0f : rt.rect.size.x;
		}
	}

	public float NormalizedTargetPosX
	{
		get
		{
			return _normalizedTargetPosX;
		}

		set
		{
			// Once set, the glide runs every frame with no end condition; only
			// ScrollToNormalizedPosition clears this flag.
			_movingToTarget = true;
			_normalizedTargetPosX = value;
		}
	}

	public float PosX
	{
		get
		{
			float contentWidth = _scrollRect.content.rect.width;
			float posMax = contentWidth - Width;
			// Example: content 1900 wide, this object 380 wide, normalized x 0.5 gives 0.5 × 1520
			// = 760 pixels.
			return _scrollRect.normalizedPosition.x * posMax;
		}
	}

	#endregion

	#region Private members

	private float _normalizedTargetPosX;

	private bool _dragging = false;
	private bool _movingToTarget = false;

	public float _movingSmoothParam = 8.0F;

	#endregion

	#region UnityEngine overrides

	void Awake()
	{
		Check.Null(_scrollRect);
	}

	private void Update()
	{
		if (_movingToTarget && !_dragging)
		{
			// Each frame closes a fraction deltaTime × _movingSmoothParam of the remaining gap, so
			// motion slows near the target; y is pulled toward 0.
			_scrollRect.normalizedPosition = Vector2.Lerp(_scrollRect.normalizedPosition,
			                                              new Vector2(_normalizedTargetPosX, 0.0f), Time.deltaTime * _movingSmoothParam);
		}
	}

	#endregion

	#region IBeginDragHandler & IEndDragHandler

	public void OnBeginDrag(PointerEventData eventData)
	{
		_dragging = true;
	}

	public void OnEndDrag(PointerEventData eventData)
	{
		_dragging = false;
	}

	#endregion

	#region Public methods

	public void SetNormalizedPosition(Vector2 pos)
	{
		_scrollRect.normalizedPosition = pos;
	}

	public void ScrollToNormalizedPosition(Vector2 pos, float duration, System.Action completion)
	{
		_movingToTarget = false;
		// Cancels any earlier scroll coroutine on this component, and that earlier scroll's
		// completion is then never called.
		StopAllCoroutines();
		StartCoroutine(ScrollToNormalizedPositionCoroutine(pos, duration, completion));
	}

	private IEnumerator ScrollToNormalizedPositionCoroutine(Vector2 pos, float duration, System.Action completion)
	{
		Vector2 startPos = _scrollRect.normalizedPosition;

		// Already within about 0.003 of the target, so completion runs at once with no animation.
		if((startPos - pos).sqrMagnitude < 0.00001f)
		{
			if (completion != null)
			{
				completion();
			}

			yield break;
		}    
        
        float elapsedTime = 0.0f;
        Vector2 change = pos - startPos;
        
        while (elapsedTime < duration)
        {
        	// A glide target set during the animation abandons this scroll, but completion still
        	// runs.
        	if(_movingToTarget)
        	{
				if (completion != null)
				{
					completion();
				}
        		yield break;
			}

			_scrollRect.normalizedPosition = EaseInOutCubic(elapsedTime, startPos, change, duration);
			elapsedTime += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }
        // Snaps exactly to the target, since the last eased step stops short of duration; with
        // duration zero or less the loop is skipped and this jump is the whole scroll.
        _scrollRect.normalizedPosition = pos;
        
        if (completion != null)
        {
        	completion();
        }
    }

    /// <summary>
    /// Circular ease-in-out: returns b at t=0, b + c/2 at t=d/2 and b + c at t=d.
    /// </summary>
    private Vector2 EaseInOutCirc(float t, Vector2 b, Vector2 c, float d)
	{
		t /= d/2;
		if (t < 1) 
		{
			return -c/2 * (Mathf.Sqrt(1 - t*t) - 1) + b;
		}
		t -= 2;
		return c/2 * (Mathf.Sqrt(1 - t*t) + 1) + b;
	}

	/// <summary>
	/// Cubic ease-in-out from b by c over d. Example with d=1: t=0.25 becomes 0.5 and gives b +
	/// 0.0625c; t=0.75 becomes 1.5, then −0.5, and gives b + 0.9375c.
	/// </summary>
	private Vector2 EaseInOutCubic(float t, Vector2 b, Vector2 c, float d) 
	{
		t /= d/2;
		if (t < 1) return c/2*t*t*t + b;
		t -= 2;
		return c/2*(t*t*t + 2) + b;
	}

	public float NormalizedHorizontalPosForPage(int pageNum, float pageWidth)
	{

		float contentWidth = _scrollRect.content.rect.width;
		float posMax = contentWidth - Width;

		// Content no wider than this object cannot scroll; returning 0 avoids dividing by zero or
		// a negative.
		if(posMax <= 0.0f)
		{
			return 0.0f;
		}

		// Example: page 2, width 380, content 1900, this object 380 gives 760 / 1520 = 0.5. The
		// result is not clamped, so pages past the content end give values above 1.
		float pos = pageNum * pageWidth;
		pos /= posMax;		
		return pos;
	}
	#endregion
}
