/*
 * Holds up to cacheSize distinct instances of one prefab. GetObject scans the whole list and
 * returns the last non-null inactive entry, or null if there is none.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[Serializable]
public class ObjectCache
{
	public GameObject prefab;
	public int cacheSize = 10;

	List<GameObject> objects = new List<GameObject>();

	public GameObject GetObject()
	{
		GameObject returnGameObject = null;
		foreach(GameObject cachedObject in objects)
		{
			if(cachedObject != null && !cachedObject.activeSelf)
			{
				returnGameObject = cachedObject;
			}
		}

		return returnGameObject;
	}

	public bool AddObject(GameObject obj)
	{
		// Null, an object already in the list, or any addition past cacheSize is refused with
		// false.
		if(obj != null && objects.Count < cacheSize && !objects.Contains(obj))
		{
			objects.Add(obj);
			return true;
		}

		return false;
	}
}
