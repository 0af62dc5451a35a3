// Stand-in for Unity's ScrollRect: holds the normalized scroll position (0..1 across the content's overflow of
// this rect) and content; a drag moves the position with the pointer and sets velocity until the drag ends.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class ScrollRect : UIBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        public RectTransform content;
        public Vector2 normalizedPosition;
        public Vector2 velocity;
        Vector2 _dragPosition;

        public float verticalNormalizedPosition => normalizedPosition.y;

        public void OnBeginDrag(PointerEventData eventData) => _dragPosition = eventData.position;

        public void OnDrag(PointerEventData eventData)
        {
            Vector2 delta = eventData.position - _dragPosition;
            _dragPosition = eventData.position;
            Vector2 view = ((RectTransform)transform).rect.size, size = content.rect.size;
            if (size.x > view.x) normalizedPosition.x -= delta.x / (size.x - view.x);
            if (size.y > view.y) normalizedPosition.y -= delta.y / (size.y - view.y);
            velocity = delta / Engine.FrameTime;
        }

        public void OnEndDrag(PointerEventData eventData) => velocity = Vector2.zero;
    }
}
