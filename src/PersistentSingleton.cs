using UnityEngine;

/// <summary>
/// Like Singleton, but the instance's object is kept across scene loads.
/// </summary>
public class PersistentSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T _instance;

	public static T Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType<T>();

				if (_instance == null)
				{
					_instance = new GameObject(typeof(T).Name).AddComponent<T>();
				}

				DontDestroyOnLoad(_instance.gameObject);
			}

			return _instance;
		}
	}

	/// <summary>
	/// True while an instance exists, so callers can reach it without creating one, for example
	/// from OnDestroy.
	/// </summary>
	public static bool IsSingletonAvailable
	{
		get
		{
			return _instance != null;
		}
	}

	/// <summary>
	/// Finds or creates the instance now, so it runs before anything asks for it.
	/// </summary>
	public static void TouchInstance()
	{
		T instance = Instance;
	}

	public virtual void OnDestroy()
	{
		if (ReferenceEquals(_instance, this))
		{
			_instance = null;
		}
	}
}
