using UnityEngine;

/// <summary>
/// Range circle (tag "cycle") shown while a cannon is dragged. The circle art has radius 1 at
/// scale 1. Hidden through its renderer.
/// </summary>
public class Cycle : MonoBehaviour
{
	public void ShowCycle (Vector3 pos, float radius, bool ok)
	{
		transform.position = pos;
		transform.localScale = new Vector3 (radius, radius, 1f);
		Renderer circle = GetComponent<Renderer> ();
		circle.material.color = ok ? Color.white : Color.red;
		circle.enabled = true;
	}

	public void HideCycle ()
	{
		GetComponent<Renderer> ().enabled = false;
	}
}
