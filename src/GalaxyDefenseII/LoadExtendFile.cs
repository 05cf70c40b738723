/*
 * Immediately loads the scene named "menu" when this component's Awake runs.
 */
using UnityEngine;


namespace GalaxyDefenseII{
public class LoadExtendFile : MonoBehaviour {

	#region MonoBehaviour
	void Awake(){
		Application.LoadLevel ("menu");
	}

	#endregion

	#region PublicMethod

	#endregion

	#region PrivateMethod

	#endregion
	void Update(){}
}
}
