using UnityEngine;

/// <summary>
/// Control panel (tag "control"); shown and hidden through its renderer.
/// </summary>
public class ControlPanel : MonoBehaviour
{
	public void OpenControlPanel ()
	{
		GetComponent<Renderer> ().enabled = true;
	}
}
