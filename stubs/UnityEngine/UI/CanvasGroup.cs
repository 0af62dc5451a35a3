// Stand-in for Unity's CanvasGroup: holds alpha, interactable and blocksRaycasts (Selectable.IsInteractable reads interactable).
namespace UnityEngine
{
    public sealed class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
        public bool interactable = true;
        public bool blocksRaycasts = true;
    }
}
