// Stand-in for Unity's EventSystem: holds the selected object. current is the last enabled EventSystem (kept while
// it is disabled, so a host can see input is off); null when the scene has none.
namespace UnityEngine.EventSystems
{
    public class EventSystem : UIBehaviour
    {
        static EventSystem _current;

        public static EventSystem current => _current;

        public GameObject currentSelectedGameObject { get; private set; }

        public void SetSelectedGameObject(GameObject selected) => currentSelectedGameObject = selected;

        void OnEnable() => _current = this;
    }
}
