using UnityEngine;

/// <summary>
/// Scene singleton: Instance is the scene's component, found again whenever the cached one is
/// missing or destroyed (for example after a scene load). Subclasses keep their own Awake.
/// </summary>
public class SingletonMonoBehaviour<T> : MyCustom.CustomMonoBehaviour where T : MonoBehaviour
{
	private static T instance;

	public static T Instance {
		get {
			if (instance == null) {
				instance = FindObjectOfType<T> ();
			}
			return instance;
		}
	}
}
