/*
 * Plays the click and rocket explosion sources, each only while the sound setting, read from
 * PlayerPrefs on every call, is on.
 */
using General;
using UnityEngine;

public class SoundManager : SingletonMonoBehaviour<SoundManager>
{
	public AudioSource click1;
	public AudioSource rocketExplosion;

	public void PlayClick1 ()
	{
		PlaySound (click1);
	}

	public void PlayRocketExplosion ()
	{
		PlaySound (rocketExplosion);
	}

	private void PlaySound (AudioSource source)
	{
		if (StaticVariables.Instance.GameSound) {
			source.Play ();
		}
	}
}
