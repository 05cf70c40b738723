using UnityEngine;

/// <summary>
/// A pooled cannon. Its type comes from BuyCannon; its level is set on each cannon prefab.
/// </summary>
public class CannonController : PooledObject
{
	/// <summary>The child that turns toward the target.</summary>
	public GameObject image;
	public int level = 1;
}
