using General;
using UnityEngine;

public class Lose : MonoBehaviour
{

	private void Start()
	{
		// Silences this screen's audio when game music is off.
		if (!StaticVariables.Instance.GameMusic)
		{
			GetComponent<AudioSource>().volume = 0;
		}
	}

	// Update is called once per frame
	void Update()
	{

	}
}
