/*
 * Starts the music source only while the music setting is on.
 */
using General;
using UnityEngine;

public class BackgroundMusic : SingletonMonoBehaviour<BackgroundMusic>
{
	public AudioSource music;

	public void Play ()
	{
		if (StaticVariables.Instance.GameMusic) {
			music.Play ();
		}
	}
}
