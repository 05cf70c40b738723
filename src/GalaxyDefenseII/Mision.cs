using PlatformPackage;
using UnityEngine;

namespace GalaxyDefenseII
{
	/// <summary>
	/// Mission-screen singleton that, on start, unpauses the game, shows the bottom banner and
	/// starts music after one second. It also holds the open purchase panel that other mission
	/// scripts check before taking input.
	/// </summary>
	public class Mision : SingletonMonoBehaviour<Mision>
	{
		private Vector3 m_MouseOffset;
		float limit;
		[HideInInspector]public GameObject purchasePanel;
		
		// Use this for initialization
		void Start ()
		{
			General.StaticVariables.Instance.GamePause = false;
			Singleton<PlatformPackage.PlatformEvent>.Instance.showBannerAdsBot.Invoke();
			// The string must match the PlayAudio method name for the delayed call to run.
			Invoke ("PlayAudio", 1f);
		}

		private void PlayAudio ()
		{
			BackgroundMusic.Instance.Play ();
		}

		void Update ()
		{
			UpdateKeyBack ();		
		}
	
		private void UpdateKeyBack ()
		{
			if (Input.GetKeyUp (KeyCode.Escape)) {
				// Escape closes an open purchase panel first. Only when no panel is open does it
				// leave for the menu.
				if (null != purchasePanel && purchasePanel.activeSelf) {
					Destroy (purchasePanel);
					return;
				}
				Singleton<PlatformPackage.PlatformEvent>.Instance.destroyBannerAds.Invoke();
				GameObject.Find ("door").GetComponent<DoorControl> ().CloseTheDoor ("menu");
			}
		}
	}
}
