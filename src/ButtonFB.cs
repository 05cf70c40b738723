/*
 * On click, plays a sound and tries the Facebook app page first, then opens the web page only if
 * the app never lost focus.
 */
using UnityEngine;
using MyCustom;

public class ButtonFB : CustomMonoBehaviour {

	#region PublicMethod
	bool isLeaveApp = false;
	public void OnClick(){
		SingletonMonoBehaviour<SoundManager>.Instance.PlayClick1 ();
		CustomInvoke (OpenFacebookPage, 0.2f);
	}

	void OpenFacebookPage(){
		isLeaveApp = false;
		Application.OpenURL ("fb://page/100000000000001");
		// The half-second wait lets the app link take focus; losing focus sets isLeaveApp, which
		// stops the browser fallback.
		CustomInvoke (OpenURLBrowzer, 0.5f);
	}
	#endregion

	#region PrivateMethod

	#endregion

	#region MonoBehaviour
	public void OnApplicationFocus(bool focus){
		if (!focus) {
			isLeaveApp = true;
		}
	}
	#endregion

	void OpenURLBrowzer(){
		if (!isLeaveApp) {
			Application.OpenURL ("http://facebook.com/100000000000001");
		}
	}

}
