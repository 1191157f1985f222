// Stand-in for the ObjectPool script: pools of inactive clones, keyed by prefab, that Spawn reuses and Recycle refills.
using System.Collections.Generic;
using UnityEngine;

public static class ObjectPool
{
	// Keyed by reference: a destroyed object equals every other destroyed one under Unity's ==.
	static readonly Dictionary<GameObject, List<GameObject>> pools = new Dictionary<GameObject, List<GameObject>>(ReferenceEqualityComparer.Instance);
	static readonly Dictionary<GameObject, GameObject> prefabOf = new Dictionary<GameObject, GameObject>(ReferenceEqualityComparer.Instance);

	public static void CreatePool<T>(T prefab) where T : Component
	{
		if (prefab != null && !pools.ContainsKey(prefab.gameObject)) pools[prefab.gameObject] = new List<GameObject>();
	}

	public static T Spawn<T>(T prefab, Vector3 position) where T : Component
	{
		return Spawn(prefab, position, Quaternion.identity);
	}

	public static T Spawn<T>(T prefab, Vector3 position, Quaternion rotation) where T : Component
	{
		List<GameObject> free;
		if (pools.TryGetValue(prefab.gameObject, out free))
		{
			while (free.Count > 0)
			{
				GameObject go = free[free.Count - 1];
				free.RemoveAt(free.Count - 1);
				if (go == null) continue;	// destroyed while pooled, e.g. by a scene load
				go.transform.parent = null;
				go.transform.position = position;
				go.transform.rotation = rotation;
				go.SetActive(true);
				return go.GetComponent<T>();
			}
		}
		T obj = Object.Instantiate(prefab, position, rotation);
		obj.gameObject.SetActive(true);
		prefabOf[obj.gameObject] = prefab.gameObject;
		return obj;
	}

	public static void Recycle<T>(T obj) where T : Component
	{
		if (obj == null) return;
		GameObject go = obj.gameObject;
		GameObject prefab;
		List<GameObject> free;
		if (!prefabOf.TryGetValue(go, out prefab) || !pools.TryGetValue(prefab, out free))
		{
			prefabOf.Remove(go);
			Object.Destroy(go);
			return;
		}
		if (free.Contains(go)) return;
		go.SetActive(false);
		// OnDisable may have recycled it already.
		if (!free.Contains(go)) free.Add(go);
	}

	internal static void reset()
	{
		pools.Clear();
		prefabOf.Clear();
	}
}

public static class ObjectPoolExtensions
{
	public static void CreatePool<T>(this T prefab) where T : Component { ObjectPool.CreatePool(prefab); }

	public static void Recycle<T>(this T obj) where T : Component { ObjectPool.Recycle(obj); }
}
