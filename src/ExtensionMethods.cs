using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using UnityEngine;
using Object = UnityEngine.Object;

namespace ExtensionMethods
{
	/// <summary>
	/// A pool of copies: Spawn reuses an inactive copy of the prefab that Recycle gave back, or
	/// makes a new one with Instantiate.
	/// </summary>
	public static class GameObjectExtensions
	{
		// Keyed by reference, since destroyed objects compare equal to each other.
		private static Dictionary<GameObject, List<GameObject>> _recycledCopies = new Dictionary<GameObject, List<GameObject>>(ReferenceEqualityComparer.Instance);
		private static Dictionary<GameObject, GameObject> _prefabOfCopy = new Dictionary<GameObject, GameObject>(ReferenceEqualityComparer.Instance);

		public static GameObject Spawn(this GameObject prefab)
		{
			GameObject copy = TakeCopy(prefab);
			copy.SetActive(true);
			return copy;
		}

		/// <summary>
		/// pos is a world position.
		/// </summary>
		public static GameObject Spawn(this GameObject prefab, Transform parent, Vector3 pos)
		{
			GameObject copy = TakeCopy(prefab);
			copy.transform.SetParent(parent);
			copy.transform.position = pos;
			copy.SetActive(true);
			return copy;
		}

		/// <summary>
		/// Deactivates a copy that Spawn made and keeps it for reuse. Any other object is destroyed.
		/// </summary>
		public static void Recycle(this GameObject obj)
		{
			GameObject prefab;
			if (!_prefabOfCopy.TryGetValue(obj, out prefab))
			{
				Object.Destroy(obj);
				return;
			}

			obj.SetActive(false);
			_recycledCopies[prefab].Add(obj);
		}

		private static GameObject TakeCopy(GameObject prefab)
		{
			List<GameObject> copies;
			if (!_recycledCopies.TryGetValue(prefab, out copies))
			{
				copies = new List<GameObject>();
				_recycledCopies[prefab] = copies;
			}

			while (copies.Count > 0)
			{
				GameObject copy = copies[copies.Count - 1];
				copies.RemoveAt(copies.Count - 1);

				// Copies destroyed with their scene are dropped.
				if (copy != null)
					return copy;

				_prefabOfCopy.Remove(copy);
			}

			GameObject newCopy = Object.Instantiate(prefab);
			_prefabOfCopy[newCopy] = prefab;
			return newCopy;
		}
	}

	public static class MonoBehaviourExtensions
	{
		// The last run of each method started this way, per behaviour.
		private static ConditionalWeakTable<MonoBehaviour, Dictionary<MethodInfo, Coroutine>> _runningCoroutines = new ConditionalWeakTable<MonoBehaviour, Dictionary<MethodInfo, Coroutine>>();

		/// <summary>
		/// Stops the earlier run of the same method on this behaviour, then starts it again.
		/// </summary>
		public static Coroutine StartUniqueCoroutine(this MonoBehaviour behaviour, Func<IEnumerator> method)
		{
			return StartUnique(behaviour, method.Method, method());
		}

		public static Coroutine StartUniqueCoroutine<T>(this MonoBehaviour behaviour, Func<T, IEnumerator> method, T arg)
		{
			return StartUnique(behaviour, method.Method, method(arg));
		}

		private static Coroutine StartUnique(MonoBehaviour behaviour, MethodInfo method, IEnumerator routine)
		{
			Dictionary<MethodInfo, Coroutine> coroutines = _runningCoroutines.GetOrCreateValue(behaviour);

			Coroutine earlier;
			if (coroutines.TryGetValue(method, out earlier))
			{
				behaviour.StopCoroutine(earlier);
			}

			Coroutine coroutine = behaviour.StartCoroutine(routine);
			coroutines[method] = coroutine;
			return coroutine;
		}
	}

	public static class ColorExtensions
	{
		public static Color ColorWithAlpha(this Color color, float alpha)
		{
			return new Color(color.r, color.g, color.b, alpha);
		}

		/// <summary>
		/// The same hue and saturation with the HSV value (brightness) set; alpha is kept.
		/// </summary>
		public static Color ColorWithValue(this Color color, float value)
		{
			float h, s, v;
			Color.RGBToHSV(color, out h, out s, out v);
			Color result = Color.HSVToRGB(h, s, value);
			result.a = color.a;
			return result;
		}
	}

	public static class LayerMaskExtensions
	{
		public static bool ContainsLayer(this LayerMask layerMask, int layer)
		{
			return (layerMask.value & (1 << layer)) != 0;
		}
	}

	public static class StringBuilderExtensions
	{
		/// <summary>
		/// Appends the number's decimal digits; the builder formats them in place, making no string.
		/// </summary>
		public static StringBuilder AppendNumber(this StringBuilder stringBuilder, int number)
		{
			return stringBuilder.Append(number);
		}
	}
}
