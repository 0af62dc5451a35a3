using UnityEngine;

/// <summary>
/// Instance is the scene's object of T, or a new object with T when the scene has none. It is not
/// kept across scene loads: a destroyed instance compares equal to null, so the next scene finds or
/// makes its own.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	protected static T _instance;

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
			}

			return _instance;
		}
	}
}
