/*
 * Keeps one pool object per prefab, named "<prefab> Pool" and placed under a shared "Pooling"
 * object. Instances are taken from the end of its available list and returned deactivated.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObjectPool : MonoBehaviour {

	[SerializeField]
	private PooledObject prefab;
	[SerializeField]
	private List<PooledObject> availableObjects = 
			new List<PooledObject>();

	/// <summary>
	/// The pool is found by name, so prefabs with the same name share one pool. When the pool is
	/// created, the passed prefab itself is reparented and becomes the first available object.
	/// </summary>
	public static ObjectPool GetPool(PooledObject prefab){
		
		GameObject pool = null; 
		ObjectPool op = null;
		pool = GameObject.Find(prefab.name + " Pool");
		if (null == pool) {
			pool = new GameObject (prefab.name + " Pool");
			op = pool.AddComponent<ObjectPool> ();
			op.prefab = prefab;
			GameObject pooling = GameObject.Find ("Pooling");
			if (null == pooling) {
				pooling = new GameObject ("Pooling");
			}

			pool.transform.parent = pooling.transform;

			prefab.transform.SetParent (pool.transform, false);
			prefab.Pool = op;
			op.availableObjects.Add (prefab);
		} else {
			op = pool.GetComponent<ObjectPool>();
		}
		return op; 
	}

	public PooledObject GetObject() {
		PooledObject instance;
		int lastAvailableIndex = availableObjects.Count - 1;
		if (lastAvailableIndex >= 0) {
			instance = availableObjects [lastAvailableIndex];
			availableObjects.RemoveAt (lastAvailableIndex);

		} else {
			// When the list is empty, a new copy is made under the pool and bound to it.
			instance = Instantiate<PooledObject>(prefab);
			instance.transform.SetParent (transform, false);
			instance.Pool = this;
		}
		return instance;
	}

	public void AddObject(PooledObject obj) { 

		// The Contains check stops an object from being added twice, which would hand it out
		// twice.
		if (!availableObjects.Contains (obj)) {
			obj.gameObject.SetActive (false);
			availableObjects.Add (obj);
		}
	
	}
}
