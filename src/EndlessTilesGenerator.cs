/*
 * Keeps a strip of randomly chosen tile prefabs laid out along x around a followed transform.
 * Start fills from _levelStartX up to center plus _range at _separator steps. Each Update then
 * deactivates active tiles outside the window and adds at most one tile: at the far end if the
 * last active tile is short of center plus _range, otherwise at the near end. Inactive tiles are
 * reused before new ones are instantiated, and each tile's prefab scale and rotation are recorded
 * once, so randomization is always applied to those base values.
 */
#region

using System.Collections.Generic;
using UnityEngine;

#endregion

public class EndlessTilesGenerator : MonoBehaviour
{
	public Transform _centerTransform;
	public float _offsetX;
	public float _levelStartX = 10.0f;
	/// <summary>
	/// Distance on either side of center plus _offsetX within which tiles are kept.
	/// </summary>
	public float _range = 40;
	public float _separator = 5;

	public NumberTag[] _tilePrefabs;

	public Vector3 _randomOffset;
	public Vector3 _randomScale = Vector3.one;
	public Vector3 _randomRotation;

	private List<Transform> _tiles;

	/// <summary>
	/// Keyed by tile transform and filled when a tile is instantiated; they are read on every
	/// reposition, so each tile in _tiles needs an entry.
	/// </summary>
	private Dictionary<Transform, Vector3> _originalScales;
	private Dictionary<Transform, Vector3> _originalRotation;

	private float lastTilePosX;
	private float firstTilePosX;

	private void Start()
	{
		_originalScales = new Dictionary<Transform, Vector3>();
		_originalRotation = new Dictionary<Transform, Vector3>();
		_tiles = new List<Transform>();

		var levelEnd = _centerTransform.position.x + _offsetX;
		var currentLevelX = _levelStartX;

		// The next x is the placed tile's randomized x plus _separator, so x jitter accumulates.
		// Example: start 10, separator 5, no jitter, center plus offset 0, range 40 gives tiles at
		// 10, 15, … 35.
		while (currentLevelX < levelEnd + _range)
		{
			var prefabNumber = Random.Range(0, _tilePrefabs.Length);

			var t = CreateTileFromPrefabWithNumber(prefabNumber, currentLevelX);
			_tiles.Add(t);
			lastTilePosX = t.position.x;
			currentLevelX = t.position.x + _separator;
		}
	}

	private void Update()
	{
		var levelEnd = _centerTransform.position.x + _offsetX;

		// Recomputed each frame from the tiles that stay active.
		firstTilePosX = float.MaxValue;
		lastTilePosX = float.MinValue;

		// Iterate all platform to check if any of them should be deactivated and to sabe the first and last platforms
		for (int i = 0; i < _tiles.Count; i++)
		{
			var t = _tiles[i];
			var go = t.gameObject;
			if (!go.activeSelf)
				continue;

			var posX = t.position.x;

			// Deativate it if is out of range
			if (posX > levelEnd + _range + _separator + _randomOffset.x * 0.5f || posX < levelEnd - _range - _separator - _randomOffset.x * 0.5f)
			{
				go.SetActive(false);
			}
			else
			{
				// Save if first or last platform position
				if (posX < firstTilePosX)
					firstTilePosX = posX;
				if (posX > lastTilePosX)
					lastTilePosX = posX;
			}
		}

		// Spawn a new tile at the end of the platform
		if (levelEnd + _range > lastTilePosX)
		{
			var newLastTilePosX = lastTilePosX + _separator;
			SpawnTileAtPos(newLastTilePosX);
			lastTilePosX = newLastTilePosX;
		}
		else if (levelEnd - _range < firstTilePosX)
		{
			// Spawn a new tile at the beginning of the platform
			var newFirstTilePosX = firstTilePosX - _separator;
			SpawnTileAtPos(newFirstTilePosX);
			firstTilePosX = newFirstTilePosX;
		}
	}

	/// <summary>
	/// Takes the first inactive tile in list order. It keeps the prefab it was made from, so a
	/// reused tile does not get a new random prefab.
	/// </summary>
	private void SpawnTileAtPos(float tilePosX)
	{
		Transform freePlatform = null;

		// Search for a free platform GO
		foreach (Transform t in _tiles)
		{
			var go = t.gameObject;
			if (!go.activeSelf)
			{
				go.SetActive(true);
				freePlatform = t;
				break;
			}
		}

		if (freePlatform == null)
		{
			var prefabNumber = Random.Range(0, _tilePrefabs.Length);
			
			// There is no any instantiated free platform GO, create a new one
			freePlatform = CreateTileFromPrefabWithNumber(prefabNumber, tilePosX);
			_tiles.Add(freePlatform);
		}
		else
		{
			// Configure the platform position, offset, rotation and scale
			ConfigureTilesTransform(freePlatform, tilePosX);
		}
	}

	private void ConfigureTilesTransform(Transform tileTransform, float posX)
	{
		// Position is rebuilt from this generator's y and z plus jitter, and scale and rotation
		// from the stored originals, so repeated reuse never compounds the randomization.
		tileTransform.position = new Vector3(posX, transform.position.y, transform.position.z) + RandomOffset();
		tileTransform.localScale = Vector3.Scale(_originalScales[tileTransform], RandomScale());
		tileTransform.localEulerAngles = _originalRotation[tileTransform] + RandomRotation();
		// Assigning parent keeps the world position, so the tile stays where it was just placed.
		tileTransform.parent = transform;
	}

	private Transform CreateTileFromPrefabWithNumber(int prefabNum, float posX)
	{
		if (prefabNum < 0 || prefabNum > _tilePrefabs.Length)
		{
			Debug.LogWarning("Trying to create tile with invalid number.");
			return null;
		}

		var go = ((NumberTag)Instantiate(_tilePrefabs[prefabNum])).gameObject;

		var tileTransform = go.transform;
		// Save the original gameobject values
		_originalScales[tileTransform] = tileTransform.localScale;
		_originalRotation[tileTransform] = tileTransform.localEulerAngles;

		// Randomize the tile transform
		ConfigureTilesTransform(tileTransform, posX);

		var numberTag = go.GetComponent<NumberTag>();
		// Records which prefab index this tile came from.
		numberTag.number = prefabNum;
		

		return tileTransform;
	}

	/// <summary>
	/// Each axis is uniform within plus or minus half the given span; for example, _randomOffset.x
	/// 4 gives -2 to 2. RandomRotation works the same way.
	/// </summary>
	private Vector3 RandomOffset()
	{
		return new Vector3(
			Random.Range(-_randomOffset.x * 0.5f, _randomOffset.x * 0.5f),
			Random.Range(-_randomOffset.y * 0.5f, _randomOffset.y * 0.5f),
			Random.Range(-_randomOffset.z * 0.5f, _randomOffset.z * 0.5f)
		);
	}

	/// <summary>
	/// Each axis factor is drawn between the reciprocal and the value, so 2 gives 0.5 to 2 and the
	/// default of one leaves the scale unchanged.
	/// </summary>
	private Vector3 RandomScale()
	{
		return new Vector3(
			Random.Range(1.0f / _randomScale.x, _randomScale.x),
			Random.Range(1.0f / _randomScale.y, _randomScale.y),
			Random.Range(1.0f / _randomScale.z, _randomScale.z)
		);
	}

	private Vector3 RandomRotation()
	{
		return new Vector3(
			Random.Range(-_randomRotation.x * 0.5f, _randomRotation.x * 0.5f),
			Random.Range(-_randomRotation.y * 0.5f, _randomRotation.y * 0.5f),
			Random.Range(-_randomRotation.z * 0.5f, _randomRotation.z * 0.5f)
		);
	}
}
