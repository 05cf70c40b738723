using System.Collections.Generic;
using UnityEngine;

namespace GalaxyDefenseII
{
	/// <summary>
	/// Mission-map button that decides whether its mission is locked and shows the matching look,
	/// star count and target arrow. A tap either starts the mission or is ignored. Start must run
	/// CheckMissionStatus before View and ViewStar, because both read the status and star count
	/// that it sets. The door, target arrow and sound come from the MissionManager and SoundManager
	/// singletons.
	/// </summary>
	public class MissonButtonController : MyCustom.CustomMonoBehaviour
	{
		[SerializeField, Header ("Component")] UISprite unlockSprite;
		[SerializeField]GameObject starGroup;
		[SerializeField]UISprite bgIndex;
		[SerializeField]UILabel lbIndex;
		public Status missionStatus;
		public int numberOfStars;
		[SerializeField]List<UISprite> stars = new List<UISprite> ();
		[Header ("Config")]
		public int missionId = 1;
		
		private void Start ()
		{
			CheckMissionStatus ();
			View ();

			// The arrow goes to the button whose id equals PassedMission, which is the last
			// mission passed.
			if (missionId == General.StaticVariables.Instance.PassedMission) {
				ShowTargetArrow ();
			}

			// A UICenterOnChild component is added for 0.1 seconds to scroll the map to this
			// button. Mission 14 is centered once PassedMission reaches 14. Mission 12 is centered
			// when PassedMission is from 11 to 13.
			if (missionId == 14) {
				if (General.StaticVariables.Instance.PassedMission >= 14) {
					gameObject.AddComponent<UICenterOnChild> ();
					CustomInvoke (DisableCenterOnChild, 0.1f);
				}
			} else if (missionId == 12 &&
			           General.StaticVariables.Instance.PassedMission >= 11 &&
			           General.StaticVariables.Instance.PassedMission <= 13) {
				gameObject.AddComponent<UICenterOnChild> ();
				CustomInvoke (DisableCenterOnChild, 0.1f);
			}

			ViewStar ();
		}

		private void DisableCenterOnChild ()
		{
			Destroy (gameObject.GetComponent<UICenterOnChild> ());
		}

		public void OnClickButton ()
		{
			switch (missionStatus) {
			case Status.Lock:
				// The mission right after the passed ones is still Lock, so a click on it must go
				// through ClickWhenLock to start.
				ClickWhenLock ();
				break;
			case Status.Unlock:
				ClickWhenUnlock ();
				break;
			}
		}

		private void ClickWhenLock ()
		{
			// Only the next mission after the passed ones may start; the others stay locked.
			if (missionId != General.StaticVariables.Instance.PassedMission + 1)
				return;
			General.StaticVariables.Instance.CurrentMission = missionId;
			if (GameObject.Find ("target") != null && GameObject.Find ("door") != null) {
				GameObject.Find ("door").GetComponent<DoorControl> ().CloseTheDoor ("gamePlay");
				GameObject.Find ("target").SetActive (false);
			}
		}

		private void ClickWhenUnlock ()
		{
			SingletonMonoBehaviour<SoundManager>.Instance.PlayClick1 ();
			General.StaticVariables.Instance.CurrentMission = missionId;
			SingletonMonoBehaviour<MissionManager>.Instance.door.CloseTheDoor ("gamePlay");
			SingletonMonoBehaviour<MissionManager>.Instance.targetArrow.SetActive (false);
		}

		[ContextMenu("View")]
		private void View ()
		{
			switch (missionStatus) {
			case Status.Lock:
				ViewLock ();
				break;
			case Status.Unlock:
				ViewUnlock ();
				break;
			}
		}

		private void ViewLock ()
		{
			unlockSprite.enabled = false;
			bgIndex.color = new Color(1,1,1,0.7f);
			lbIndex.color = new Color(1,1,1,0.7f);
		}

		private void ViewUnlock ()
		{
			unlockSprite.enabled = true;
			bgIndex.color = new Color(1,1,1,1f);
			lbIndex.color = new Color(1,1,1,1f);
		}

		private void AnimationUnlock ()
		{
		}

		[ContextMenu("ViewStar")]
		private void ViewStar ()
		{
			// With numberOfStars 2 and three star sprites, the first two are shown and the third
			// is hidden. A count of 0 hides the whole group.
			if (numberOfStars > 0) {
				starGroup.SetActive (true);
				for (int i = 0; i < stars.Count; i++) {
					if (i < numberOfStars) {
						stars [i].gameObject.SetActive (true);
					} else {
						stars [i].gameObject.SetActive (false);
					}
				}
			} else {
				starGroup.SetActive (false);
			}
		}

		private void AnimationViewStar ()
		{
		}

		private void CheckMissionStatus ()
		{
			int passedMission = General.StaticVariables.Instance.PassedMission;
			// A test setting treats 21 missions as passed, so every button with an id up to 21
			// unlocks. This does not change PassedMission itself.
			if (Singleton<TestConfig>.Instance.UnlockAllMaps) {
				passedMission = 21;
			}
			if (missionId <= passedMission) {
				missionStatus = Status.Unlock;
				numberOfStars = General.StaticVariables.Instance.GetStarMission (missionId);
			} else {
				// For a locked button numberOfStars is not reset, so ViewStar uses its serialized
				// value.
				missionStatus = Status.Lock;
			}
		}

		private void ShowTargetArrow ()
		{
			SingletonMonoBehaviour<MissionManager>.Instance.targetArrow.SetActive (true);
			SingletonMonoBehaviour<MissionManager>.Instance.targetArrow.transform.position = transform.position;
		}

		public enum Status{Lock, Unlock}
	}
}
