/*
 * Closes the options panel: after a click sound and a 0.2-second delay, re-enables the menu's
 * buttons and destroys this button's parent object.
 */
using UnityEngine;
using MyCustom;

namespace GalaxyDefenseII{
	public class ButtonCloseOption : CustomMonoBehaviour {

		#region MonoBehaviour
		void OnClick()
		{
			SingletonMonoBehaviour<SoundManager>.Instance.PlayClick1 ();
			CustomInvoke (Action, 0.2f);
		}
		#endregion

		#region PublicMethod

		#endregion

		#region PrivateMethod

		void Action(){
			GameObject.Find("menu").GetComponent<Menu>().SetEnableButtons(true);
			Destroy (this.transform.parent.gameObject);
		}
		#endregion
	}
}
