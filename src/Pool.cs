/*
 * Reuses objects by prefab name. spawn takes a parked instance made from that name, or else
 * instantiates the prefab with that name, then parents, places and activates it. despawn
 * deactivates an instance and parks it under the pool.
 */
using UnityEngine;
using System.Collections.Generic;

public class Pool : MonoBehaviour
{
	public GameObject[] prefabs;

	Dictionary<PoolObject, string> spawnedFrom = new Dictionary<PoolObject, string>();
	List<PoolObject> despawned = new List<PoolObject>();

	public PoolObject spawn (string name, Vector3 position, Transform parent, bool worldPosition = true, Vector3 rotation = default(Vector3), System.Action<PoolObject> onSpawn = null)
	{
		PoolObject instance = despawned.Find(p => spawnedFrom[p] == name);
		if (instance != null)
		{
			despawned.Remove(instance);
		}
		else
		{
			GameObject prefab = System.Array.Find(prefabs, p => p.name == name);
			instance = Instantiate(prefab).GetComponent<PoolObject>();
			spawnedFrom[instance] = name;
		}

		Transform instanceTransform = instance.transform;
		instanceTransform.parent = parent;
		if (worldPosition)
		{
			instanceTransform.position = position;
		}
		else
		{
			instanceTransform.localPosition = position;
		}
		// Rotation is always set, with a default of zero, so a reused instance does not keep an
		// earlier rotation.
		instanceTransform.localEulerAngles = rotation;
		instance.gameObject.SetActive(true);

		if (onSpawn != null)
		{
			onSpawn(instance);
		}
		return instance;
	}

	public void despawn (Transform instanceTransform)
	{
		instanceTransform.gameObject.SetActive(false);
		instanceTransform.parent = transform;
		PoolObject instance = instanceTransform.GetComponent<PoolObject>();
		// A second despawn of the same instance does not park it twice.
		if (instance != null && !despawned.Contains(instance))
		{
			despawned.Add(instance);
		}
	}
}
