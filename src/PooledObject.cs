using UnityEngine;

/// <summary>
/// Component that can be handed out by an ObjectPool and returned to it.
/// </summary>
public class PooledObject : MyCustom.CustomMonoBehaviour
{
	public ObjectPool Pool { get; set; }
	// Kept on the template, since spawners rename the template that the pool hands out first and
	// GetPool finds a pool by the template's name.
	[System.NonSerialized] private ObjectPool poolForPrefab;

	/// <summary>
	/// Called on a template: takes an instance from the template's pool.
	/// </summary>
	public T GetPooledInstance<T> () where T : PooledObject
	{
		if (!poolForPrefab) {
			poolForPrefab = ObjectPool.GetPool (this);
		}
		return (T)poolForPrefab.GetObject ();
	}

	/// <summary>
	/// Deactivates the object into its pool, or destroys it when it has none.
	/// </summary>
	public void ReturnToPool ()
	{
		if (Pool) {
			Pool.AddObject (this);
		} else {
			Destroy (gameObject);
		}
	}
}
