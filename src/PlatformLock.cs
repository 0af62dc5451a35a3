/*
 * In Awake, puts a platform in its locked state by swapping in the locked material and tag after
 * saving the originals. In Start it registers with the lock manager. Unlock restores the saved
 * material and tag once, then deactivates this lock object; repeat calls return early.
 */
using UnityEngine;

public class PlatformLock : MonoBehaviour
{
	//
	// References for setting them in the editor:
	//
	public GameObject _platformGO;
	public MeshRenderer _platformMeshRenderer;
	public Material _lockedMaterial;
	[TagProperty]
	public string _lockedTag;

	private bool _unlocked;

	private Material _unlockedMaterial;
	private string _unlockedTag;

	private void Awake()
	{
		Check.Null(_platformGO);
		Check.Null(_platformMeshRenderer);
		Check.Null(_lockedMaterial);
		Check.String(_lockedTag);

		_unlockedMaterial = _platformMeshRenderer.sharedMaterial;
		_unlockedTag = _platformGO.tag;

		_platformMeshRenderer.sharedMaterial = _lockedMaterial;
		_platformGO.tag = _lockedTag;
	}

	private void Start()
	{
		Singleton<PlatformLockManager>.Instance.RegisterUnlockablePlatform(this);
	}

	public void Unlock()
	{
		if (_unlocked)
			return;

		_unlocked = true;

		_platformGO.tag = _unlockedTag;
		_platformMeshRenderer.sharedMaterial = _unlockedMaterial;

		gameObject.SetActive(false);
	}
}
