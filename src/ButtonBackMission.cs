/*
 * Back button that removes banner ads, plays its click sound when game sound is on, and closes the
 * door toward "menu".
 */
using UnityEngine;

public class ButtonBackMission : MonoBehaviour
{
	void OnClick ()
	{
		Singleton<PlatformPackage.PlatformEvent>.Instance.destroyBannerAds.Invoke();
		if (General.StaticVariables.Instance.GameSound) {
			GetComponent<AudioSource> ().Play ();
		}
		GameObject.Find ("door").GetComponent<DoorControl> ().CloseTheDoor ("menu");
	}
}
