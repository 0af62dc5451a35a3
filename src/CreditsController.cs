/*
 * Auto-scrolls a credits ScrollRect back and forth between its two ends, and pauses while the user
 * touches it or while the ScrollRect is still moving from a fling. Positions are tracked in pixels
 * of scrollable distance and converted to normalized positions. After a touch, scrolling resumes
 * in the direction the user moved it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

[RequireComponent(typeof(RectTransform))]
[RequireComponent(typeof(ScrollRect))]
public class CreditsController : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    private ScrollRect _scrollRect;
    private RectTransform _rectTransform;

    [SerializeField]
    private float _maxVelocity = 40;
    [SerializeField]
    private float _elasticity = 10;

    private float _velocity;
    private float _targetYPos;
    private float _scrollHeight;
    private bool _pointerDown;
    private float _pointerDownYPos;

    void Awake()
    {
        _scrollRect = GetComponent<ScrollRect>();
        Check.Null(_scrollRect);

        _rectTransform = transform as RectTransform;
        Check.Null(_rectTransform);

        float contentHeight = _scrollRect.content.rect.height;
        // The scrollable distance in pixels is measured only once, here, so content resized later
        // keeps the old range; it is clamped to 0 when the content fits.
        _scrollHeight = (contentHeight - _rectTransform.rect.size.y);
        if (_scrollHeight < 0)
            _scrollHeight = 0;
    }

    void OnEnable()
    {
        _targetYPos = 0;
        _velocity = 0;
        _scrollRect.normalizedPosition = new Vector2(0, 1);
    }

    void Update()
    {
        // Control goes to the user or to the ScrollRect's own inertia; the auto-scroll speed
        // restarts from 0 once both have stopped.
        if (_pointerDown || Mathf.Abs(_scrollRect.velocity.y) >= 0.5f)
        {
            _velocity = 0;
            return;
        }

        float currentYPos = _scrollRect.verticalNormalizedPosition * _scrollHeight;
        // At the top end (normalized 1) it aims for the bottom, and at the bottom it aims for the
        // top, so it ping-pongs.
        if (currentYPos >= _scrollHeight)
            _targetYPos = 0;
        else if (currentYPos <= 0)
            _targetYPos = _scrollHeight;

        // Speed changes toward the target at _elasticity per second. For example, with elasticity
        // 10 and max 40, speed reaches 40 px/s after 4 s and takes 8 s to reverse fully.
        if (_targetYPos > _scrollHeight * 0.5f)
            _velocity += Time.deltaTime * _elasticity;
        else
            _velocity -= Time.deltaTime * _elasticity;


        _velocity = Mathf.Clamp(_velocity, -_maxVelocity, _maxVelocity);

        currentYPos = currentYPos + _velocity * Time.deltaTime;
        _scrollRect.normalizedPosition = new Vector2(0, NormalizedYPosForPos(currentYPos));
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        _pointerDown = true;
        _pointerDownYPos = _scrollRect.verticalNormalizedPosition * _scrollHeight;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        _pointerDown = false;

        if ((_scrollRect.verticalNormalizedPosition * _scrollHeight) > _pointerDownYPos)
            _targetYPos = _scrollHeight;
        else
            _targetYPos = 0;
    }

    private float NormalizedYPosForPos(float posY)
    {
        // Returns 0 when the range is 1 px or less, which also avoids dividing by zero.
        return _scrollHeight <= 1 ? 0 : (posY / _scrollHeight);
    }
}
