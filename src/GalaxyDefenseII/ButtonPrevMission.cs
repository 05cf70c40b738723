using UnityEngine;

namespace GalaxyDefenseII
{
	public class ButtonPrevMission : MonoBehaviour
	{
		GameObject mission;
	
		// Use this for initialization
		void Start ()
		{
			mission = GameObject.Find ("mission");
		}
	
		// Update is called once per frame
		void Update ()
		{
	
		}
	
		void OnClick ()
		{
			// Each click shifts the map 5 units left, stopping at x -100, and advances the current
			// mission with it.
			if (mission.transform.position.x > -100) {
				mission.transform.position -= new Vector3 (5, 0, 0);
				General.StaticVariables.Instance.CurrentMission++;
			}
		}
	}
}
