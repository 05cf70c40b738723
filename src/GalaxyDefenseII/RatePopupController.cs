using UnityEngine;

namespace GalaxyDefenseII
{
	public class RatePopupController : MyCustom.CustomMonoBehaviour
	{
		public void OnClickYesButton ()
		{
			SingletonMonoBehaviour<SoundManager>.Instance.PlayClick1 ();
			PlayerPrefs.SetInt ("KEY_NO_RATE", 1);
			#if UNITY_ANDROID
			Application.OpenURL ("market://details?id=com.pelvetro.towerdefense.civilwar");
			#else
			Application.OpenURL ("https://itunes.apple.com/app/id573148655");
			#endif
			CustomInvoke (Close, 0.2f);
		}

		public void OnClickNoButton ()
		{
			SingletonMonoBehaviour<SoundManager>.Instance.PlayClick1 ();
			CustomInvoke (Close, 0.2f);
		}

		public void OnClickNeverButton ()
		{
			SingletonMonoBehaviour<SoundManager>.Instance.PlayClick1 ();
			PlayerPrefs.SetInt ("KEY_NO_RATE", 1);
			CustomInvoke (Close, 0.2f);
		}

		private void Close ()
		{
			Destroy (gameObject);
		}
	}
}
