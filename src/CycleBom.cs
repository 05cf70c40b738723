using UnityEngine;

/// <summary>
/// Air strike circle (tag "cyclebom"); its trigger collider damages monsters while enabled.
/// </summary>
public class CycleBom : MonoBehaviour
{
	public void HideCycle ()
	{
		GetComponent<Renderer> ().enabled = false;
		GetComponent<Collider2D> ().enabled = false;
	}
}
