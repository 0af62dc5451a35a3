/*
 * Enables the listed Behaviours only while this object's renderer is visible, disabling them at
 * Awake, and reports each change through VisibilityChangedEvent.
 */
using UnityEngine;

public class EnableOnVisible : MonoBehaviour {
    public Behaviour[] _components;

    public event System.Action<bool> VisibilityChangedEvent;

	void Awake () {
        Check.Null(GetComponent<Renderer>());
        for (int i = 0; i < _components.Length; i++) {
            _components[i].enabled = false;
        }
    }

    void OnBecameVisible() {
        for (int i = 0; i < _components.Length; i++) {
            _components[i].enabled = true;
        }
        // Raised after the components are toggled, with true for visible and false for invisible;
        // it is skipped when there are no subscribers.
        VisibilityChangedEvent?.Invoke(true);
    }

    void OnBecameInvisible() {
        for (int i = 0; i < _components.Length; i++) {
            _components[i].enabled = false;
        }
        VisibilityChangedEvent?.Invoke(false);
    }
}
