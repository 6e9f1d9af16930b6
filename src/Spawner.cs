/*
 * Pools prefab instances through one scene-wide Spawner, which is found or created on first use.
 * Spawn takes an inactive instance from the prefab's cache or instantiates a new one, and records
 * cached instances as active. Destroy parks a recorded instance under the spawner and deactivates
 * it so a later Spawn can reuse it, and destroys any other object outright.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class Spawner : MonoBehaviour
{
	static Spawner _spawner;

	static Spawner spawner
	{
		get
		{
			if(_spawner == null)
			{
				_spawner = FindObjectOfType<Spawner>();
				if(_spawner == null)
				{
					_spawner = new GameObject("Spawner").AddComponent<Spawner>();
					// Parked instances sit at local zero under this object, so they end up at y
					// -5000 in world space.
					_spawner.transform.position = new Vector3(0, -5000, 0);
				}
			}
			return _spawner;
		}
	}

	List<ObjectCache> caches = new List<ObjectCache>();

	Hashtable activeCachedObjects = new Hashtable();

	void Awake()
	{

	}

	void OnDestroy()
	{
		caches = null;
		activeCachedObjects = null;
		// Clearing the static field lets the next access find or create a fresh spawner.
		_spawner = null;
	}

	public static GameObject Spawn(GameObject prefab, Vector3 position, Quaternion rotation)
	{
		ObjectCache cache = null;
		bool willRemainInRotation = false;
		if(spawner)
		{
			for (int i = 0; i < spawner.caches.Count; i++)
			{
				if(spawner.caches[i].prefab == prefab)
				{
					cache = spawner.caches[i];
					willRemainInRotation = true;
				}
			}
		}

		GameObject returnObject = null;

		if(cache == null)
		{
			cache = new ObjectCache();
			cache.cacheSize = 10;
			cache.prefab = prefab;
			GameObject newObj = Instantiate(prefab, position, rotation) as GameObject;
			// A new cache starts empty, so this add succeeds and the instance gets recorded.
			willRemainInRotation = cache.AddObject(newObj);
			spawner.caches.Add(cache); 
			returnObject = newObj;
		}
		else
		{
			returnObject = cache.GetObject();
		}

		if(returnObject == null)
		{
			returnObject = Instantiate(prefab, position, rotation) as GameObject;	
			// Once the cache holds 10 instances this returns false, so the extra instance is never
			// recorded and Destroy really destroys it.
			willRemainInRotation = cache.AddObject(returnObject);	
		}

		returnObject.transform.position = position;
		returnObject.transform.rotation = rotation;
		NGUITools.SetActive(returnObject, true);

		if(willRemainInRotation)
		{
			if(spawner.activeCachedObjects.ContainsKey(returnObject))
			{
				spawner.activeCachedObjects[returnObject] = true;
			}
			else{
				spawner.activeCachedObjects.Add(returnObject, true);
			}
		}


		return returnObject;
	}

	public static void Destroy(GameObject objectToDestroy){
		if(objectToDestroy != null)
		{
			if(_spawner && _spawner.activeCachedObjects.ContainsKey(objectToDestroy))
			{
				objectToDestroy.transform.parent = _spawner.transform;
				objectToDestroy.transform.localPosition = Vector3.zero;
				NGUITools.SetActive(objectToDestroy, false);
				_spawner.activeCachedObjects[objectToDestroy] = false;
			}
			else{
				UnityEngine.Object.Destroy(objectToDestroy);
			}
		}

	}
}
