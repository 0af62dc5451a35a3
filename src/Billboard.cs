/*
 * Turns this object to face the main camera every LateUpdate, and runs only while its renderer is
 * visible by enabling and disabling itself.
 */
using UnityEngine;

public class Billboard : MonoBehaviour {
    private Transform _mainCameraTransform = null;
    private Transform _transform;

    void Start() {
        Check.Null(GetComponent<Renderer>());
        // Cached once, so Camera.main must exist by Start.
        _mainCameraTransform = Camera.main.gameObject.transform;
        _transform = transform;
    }

    void LateUpdate() {
        _transform.LookAt(_mainCameraTransform);
    }

    void OnBecameVisible() {
        enabled = true;
    }

    void OnBecameInvisible() {
        enabled = false;
    }
}
