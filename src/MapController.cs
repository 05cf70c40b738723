/*
 * Shows or hides a serialized mesh object, which must be assigned in the inspector.
 */
using UnityEngine;

public class MapController : SingletonMonoBehaviour<MapController> {

	[SerializeField] GameObject mesh;
	#region PublicMethod
	public void ShowAvailableMesh(){
		mesh.gameObject.SetActive (true);
	}

	public void HideAvailableMesh(){
		mesh.gameObject.SetActive (false);
	}
	#endregion
}
