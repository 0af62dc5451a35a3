using UnityEngine;

/// <summary>
/// Like Singleton, but the instance's object is kept across scene loads.
/// </summary>
public class PersistentSingleton<T> : Singleton<T> where T : MonoBehaviour
{
	public static new T Instance
	{
		get
		{
			T instance = Singleton<T>.Instance;
			DontDestroyOnLoad(instance.gameObject);
			return instance;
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
