/*
 * Shows the listed GameObjects only while this object's renderer is seen by a camera. It
 * deactivates them at Awake, then Unity's visibility callbacks switch them on and off.
 */
using UnityEngine;

public class ActivateOnVisible : MonoBehaviour {
    public GameObject[] _gameObjects;

	void Awake () {
        // The visibility callbacks are only sent to objects that have a Renderer.
        Check.Null(GetComponent<Renderer>());
        for (int i = 0; i < _gameObjects.Length; i++) {
            _gameObjects[i].SetActive(false);
        }
    }

    void OnBecameVisible() {
        for (int i = 0; i < _gameObjects.Length; i++) {
            _gameObjects[i].SetActive(true);
        }
    }

    void OnBecameInvisible() {
        for (int i = 0; i < _gameObjects.Length; i++) {
            _gameObjects[i].SetActive(false);
        }
    }
}
