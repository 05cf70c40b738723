using UnityEngine;

/// <summary>
/// Component that can be handed out by an ObjectPool and returned to it.
/// </summary>
public class PooledObject : MyCustom.CustomMonoBehaviour
{
	public ObjectPool Pool { get; set; }

	/// <summary>
	/// Called on a template: takes an instance from the template's pool.
	/// </summary>
	public T GetPooledInstance<T> () where T : PooledObject
	{
		return (T)ObjectPool.GetPool (this).GetObject ();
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
