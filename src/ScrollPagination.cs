/*
 * Snaps a ScrollController to whole pages of fixed pixel width. Each frame, Update derives the
 * current page from the pixel offset, raises CurrentPageDidChangeEvent when it changes and tracks
 * a smoothed drag velocity. OnEndDrag picks a target page from drag direction, distance into the
 * page and that velocity, then gives the ScrollController a normalized glide target. Left and
 * right move events step one page, and submit reports the current page.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

[RequireComponent(typeof(ScrollController))]
public class ScrollPagination : UIBehaviour, IMoveHandler, ISubmitHandler, IBeginDragHandler, IEndDragHandler
{

	#region Public members

	public event Action<int> CurrentPageDidChangeEvent;
	public event Action<int> SubmitButtonRecognizedEvent;

	public int NumberOfPages
	{
		get
		{
			return _numberOfPages;
		}
		set
		{
			_numberOfPages = value;
		}
	}

	public int CurrentPage
	{
		get
		{
			return _currentPage;
		}
	}
	#endregion

	#region Private members

	[SerializeField]
	private int _numberOfPages = 5;
	[SerializeField]
	private float _pageWidth = 380.0f;
	[SerializeField]
	private float _minDelta = 5.0f;
	/// <summary>
	/// Turns drag speed in pixels per second into a pixel bonus for the distance tests in
	/// OnEndDrag.
	/// </summary>
	[SerializeField]
	private float _velocityTestMul = 0.2f;

	private ScrollController _scrollController;
	
	private Vector2 _beginDragPos;

	/// <summary>
	/// Starts at −1 so the first Update sees a change and raises the event, as long as at least one
	/// page exists.
	/// </summary>
	private int _currentPage = -1;

	private float _velocityX = 0.0f;

	private float _prevPosX = 0.0f;

	private bool _dragging = false;

	#endregion

	#region UnityEngine overrides

	protected override void Awake()
	{
		_scrollController = GetComponent<ScrollController>();
	}

	private void Update()
	{
		// Example: offset 600 / width 380 = 1.58, which rounds to page 2, then is clamped to
		// 0..NumberOfPages−1.
		int currentPage = Mathf.Clamp(Mathf.RoundToInt(_scrollController.PosX / _pageWidth), 0, _numberOfPages - 1);
		
		if (currentPage != _currentPage)
		{
			_currentPage = currentPage;
			if(CurrentPageDidChangeEvent != null)
			{
				CurrentPageDidChangeEvent(_currentPage);
			}
		}

		if(_dragging)
		{
			float velocity = (_scrollController.PosX - _prevPosX) / Time.deltaTime;
			// The weight is 0.9 while speed rises and 0.2 while it falls, so the estimate climbs
			// quickly and decays slowly, keeping a flick's peak until release.
			_velocityX = Mathf.Lerp(_velocityX, velocity, Mathf.Abs(_velocityX) < Mathf.Abs(velocity) ? 0.9f : 0.2f);
		}
		else
		{
			// Velocity is zeroed outside drags, so the release bonus reflects only the drag that
			// just ended.
			_velocityX = 0.0f;
		}

		// Recorded every frame so the first dragging frame measures from the previous frame's
		// offset.
		_prevPosX = _scrollController.PosX;
	}

	#endregion

	#region Public methods

	/// <summary>
	/// Changes page count and width without recomputing CurrentPage; the next Update does that.
	/// </summary>
	public void Setup(int numberOfPages, float pageWidth)
	{
		_numberOfPages = numberOfPages;
		_pageWidth = pageWidth;
	}

	public void ScrollToNextPage()
	{
		// Uses CurrentPage from the last Update, so two calls in one frame target the same page.
		int nextPage = CurrentPage + 1;

		if(nextPage > NumberOfPages - 1)
		{
			nextPage = NumberOfPages - 1;
		}
		float nextPos = _scrollController.NormalizedHorizontalPosForPage(nextPage, _pageWidth);
		_scrollController.NormalizedTargetPosX = nextPos;
	}

	public void ScrollToPreviousPage()
	{
		int prevPage = CurrentPage - 1;

		if(prevPage < 0)
		{
			prevPage = 0;
		}
		float prevPos = _scrollController.NormalizedHorizontalPosForPage(prevPage, _pageWidth);
		_scrollController.NormalizedTargetPosX = prevPos;
	}

	#endregion

	#region IBeginDragHandler & IEndDragHandler

	public void OnBeginDrag(PointerEventData eventData)
	{
		_dragging = true;
		_beginDragPos = eventData.position;
	}

	public void OnEndDrag(PointerEventData eventData)
	{
		_dragging = false;
		Vector2 pos = eventData.position;
		// A rightward drag beyond _minDelta screen pixels targets a lower page.
		if(pos.x - _beginDragPos.x > _minDelta)
		{
			int page = Mathf.CeilToInt(_scrollController.PosX / _pageWidth);

			// Example: offset 500, width 380 gives page 2 and a gap of 260; if 260 +
			// 0.2×|velocity| exceeds 380 (speed over 600 px/s), it targets page 0, otherwise page
			// 1.
			if(page * _pageWidth - _scrollController.PosX + Mathf.Abs(_velocityX) * _velocityTestMul > _pageWidth)
			{
				_scrollController.NormalizedTargetPosX = _scrollController
					.NormalizedHorizontalPosForPage(Mathf.Clamp(page - 2, 0, _numberOfPages - 1), _pageWidth);
			}
			else
			{
				_scrollController.NormalizedTargetPosX = _scrollController
					.NormalizedHorizontalPosForPage(Mathf.Clamp(page - 1, 0, _numberOfPages - 1), _pageWidth);
			}
		}
		else if (pos.x - _beginDragPos.x < -_minDelta)
		{
			int page = Mathf.FloorToInt(_scrollController.PosX / _pageWidth);

			// Example: offset 500 gives floor page 1 and 120 pixels in; speed over 1300 px/s
			// targets page 3, otherwise page 2, clamped to the last page.
			if(_scrollController.PosX - page * _pageWidth + Mathf.Abs(_velocityX) * _velocityTestMul > _pageWidth)
			{
				_scrollController.NormalizedTargetPosX = _scrollController
					.NormalizedHorizontalPosForPage(Mathf.Clamp(page + 2, 0, _numberOfPages - 1), _pageWidth);
			}
			else
			{
				_scrollController.NormalizedTargetPosX = _scrollController
					.NormalizedHorizontalPosForPage(Mathf.Clamp(page + 1, 0, _numberOfPages - 1), _pageWidth);
			}
		}
		else
		{
			// A drag within ±_minDelta settles on the nearest page.
			int page = Mathf.RoundToInt(_scrollController.PosX / _pageWidth);
			_scrollController.NormalizedTargetPosX = _scrollController
				.NormalizedHorizontalPosForPage(Mathf.Clamp(page, 0, _numberOfPages - 1), _pageWidth);
		}
	}

	#endregion

	/// <summary>
	/// Left and right step one page; other directions are ignored.
	/// </summary>
	public void OnMove(AxisEventData eventData)
	{
		if(eventData.moveDir == MoveDirection.Left)
		{
			ScrollToPreviousPage();
		}
		else if(eventData.moveDir == MoveDirection.Right)
		{
			ScrollToNextPage();
		}
	}

	/// <summary>
	/// Reports CurrentPage as last computed in Update.
	/// </summary>
	public void OnSubmit(BaseEventData eventData)
	{
		if(SubmitButtonRecognizedEvent != null)
		{
			SubmitButtonRecognizedEvent(CurrentPage);
		}
	}
}
