using UnityEngine;
using System.Collections.Generic;

public static class ObjectPoolManager {

	// Every copy made of each prefab; the inactive ones are free for reuse.
	static Dictionary<GameObject, List<GameObject>> pools = new Dictionary<GameObject, List<GameObject>>();

	public static GameObject CreatePooled (GameObject prefab, Vector3 position, Quaternion rotation) {
		List<GameObject> pool;
		if (!pools.TryGetValue(prefab, out pool))
		{
			pool = new List<GameObject>();
			pools[prefab] = pool;
		}
		GameObject instance = pool.Find(copy => !copy.activeSelf);
		bool reused = instance != null;
		if (!reused)
		{
			instance = Object.Instantiate(prefab, position, rotation);
			pool.Add(instance);
		}
		instance.transform.position = position;
		instance.transform.rotation = rotation;
		instance.SetActive(true);
		if (reused)
		{
			// The engine runs Start once only, so a reused copy restarts its timers here.
			instance.SendMessage("Start");
		}
		return instance;
	}

	// Deactivates the object; it stays in its pool for reuse.
	public static void DestroyPooled (GameObject instance) {
		instance.SetActive(false);
	}
}
