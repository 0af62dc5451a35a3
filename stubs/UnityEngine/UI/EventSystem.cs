// Stand-in for Unity's EventSystem: holds the selected object. current is the last enabled EventSystem (kept while
// it is disabled, so a host can see input is off), or one made on first use when there is none.
namespace UnityEngine.EventSystems
{
    public class EventSystem : UIBehaviour
    {
        static EventSystem _current;

        public static EventSystem current
        {
            get
            {
                if (_current == null) _current = new GameObject("EventSystem").AddComponent<EventSystem>();
                return _current;
            }
        }

        public GameObject currentSelectedGameObject { get; private set; }

        public void SetSelectedGameObject(GameObject selected) => currentSelectedGameObject = selected;

        void OnEnable() => _current = this;
    }
}
