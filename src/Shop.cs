using UnityEngine;

/// <summary>
/// Shop bar (tag "shop"). It is found by tag every frame, so it is hidden through its renderer,
/// never by deactivating its GameObject.
/// </summary>
public class Shop : MonoBehaviour
{
	private Vector3 restPosition;

	private void Awake ()
	{
		restPosition = transform.localPosition;
	}

	/// <summary>
	/// Brings the bar back to its rest position and shows it after a cannon is dropped.
	/// </summary>
	public void MovingShop ()
	{
		transform.localPosition = restPosition;
		Show ();
	}

	public void Show ()
	{
		GetComponent<Renderer> ().enabled = true;
	}
}
