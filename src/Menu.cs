using UnityEngine;

public class Menu : MonoBehaviour
{
	public GameObject[] buttons;

	/// <summary>
	/// Turns the buttons' colliders on or off, so they take clicks or not.
	/// </summary>
	public void SetEnableButtons (bool enable)
	{
		foreach (GameObject button in buttons) {
			button.GetComponent<Collider> ().enabled = enable;
		}
	}
}
