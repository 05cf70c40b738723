/*
 * Mission-map sprite button that shows a mission's star rating or lock state from PassedMission
 * and starts the mission on a tap. Start picks one of three looks. If PassedMission is at least
 * the mission number, the button shows stars and hides the padlock. If the mission is the next
 * one, it plays the close animation and hides the number, stars and padlock. Otherwise it does the
 * same but keeps the padlock. Press, drag and release are all ignored while Mision holds a
 * purchase panel.
 */
using UnityEngine;

namespace GalaxyDefenseII
{
	public class ButtonChooseMission : MonoBehaviour
	{
		Vector3 mouseOffSet;
		bool isDrag;
		public int mission;
		public Sprite[] starSprite = new Sprite[3];
		// Use this for initialization
		void Start ()
		{
			var star = transform.FindChild ("star");
			var padlock = transform.FindChild ("lock");
			var num = transform.FindChild ("number");
		
			if (Singleton<TestConfig>.Instance.UnlockAllMaps) {
				General.StaticVariables.Instance.PassedMission = 21;
			}
			if (General.StaticVariables.Instance.PassedMission >= mission) {
				int index = General.StaticVariables.Instance.GetStarMission (mission);
				// Star counts from 1 upward map to starSprite[0] onward, so a count of 0 or above
				// 3 falls outside the array.
				star.GetComponent<SpriteRenderer> ().sprite = starSprite [index - 1];
				padlock.gameObject.SetActive (false);
			} else if (General.StaticVariables.Instance.PassedMission == mission - 1) {
				GetComponent<Animator> ().SetTrigger ("close");
				num.gameObject.SetActive (false);
				star.gameObject.SetActive (false);
				padlock.gameObject.SetActive (false);
			} else {
				GetComponent<Animator> ().SetTrigger ("close");
				num.gameObject.SetActive (false);
				star.gameObject.SetActive (false);
			}
		}
	
		// Update is called once per frame
		void Update ()
		{
			if (null != SingletonMonoBehaviour<Mision>.Instance.purchasePanel) {
				return;
			}
			// Moving more than 10 pixels from the press position turns the gesture into a drag, so
			// releasing it does not start a mission.
			if (Input.GetMouseButton (0) && Vector3.Distance (mouseOffSet, Input.mousePosition) > 10f) {
				isDrag = true;
			}
		}
	
		void OnMouseDown ()
		{
			if (null != SingletonMonoBehaviour<Mision>.Instance.purchasePanel) {
				return;
			}
			// Dims the button to 60% opacity while it is held, and OnMouseUp restores full
			// opacity.
			Color newColor = transform.GetComponent<Renderer> ().material.color;
			newColor.a = 0.6f;
			transform.GetComponent<Renderer> ().material.color = newColor;
		
			mouseOffSet = Input.mousePosition;
			isDrag = false;
		}
	
		void OnMouseUp ()
		{
			if (null != SingletonMonoBehaviour<Mision>.Instance.purchasePanel) {
				return;
			}
			Color newColor = transform.GetComponent<Renderer> ().material.color;
			newColor.a = 1f;
			transform.GetComponent<Renderer> ().material.color = newColor;
		
			if (isDrag == true) {
				Debug.Log ("Drag");
			} else {
				// Only missions up to PassedMission + 1 can start. For example, with PassedMission
				// 5, missions 1 to 6 open and mission 7 returns here.
				if (General.StaticVariables.Instance.PassedMission + 1 < mission) { 
					return;
				}
				General.StaticVariables.Instance.CurrentMission = mission;
				if (GameObject.Find ("target") != null && GameObject.Find ("door") != null) {
					// Both "target" and "door" must exist, or the click sets CurrentMission and
					// does nothing more.
					GameObject.Find ("door").GetComponent<DoorControl> ().CloseTheDoor ("gamePlay");
					GameObject.Find ("target").SetActive (false);
				
				}
			
			}
		}
	}
}
