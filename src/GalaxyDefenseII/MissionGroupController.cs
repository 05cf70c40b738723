using System.Collections.Generic;
using UnityEngine;

namespace GalaxyDefenseII
{
	/// <summary>
	/// Editor-only helpers, run from the component's context menu, that collect the child mission
	/// buttons in hierarchy order and number them. Run AddMissionChild first, because the other two
	/// menu items work only on listMission.
	/// </summary>
	public class MissionGroupController : SingletonMonoBehaviour<MissionGroupController>
	{
		public List<MissonButtonController> listMission = new List<MissonButtonController> ();
		
		[ContextMenu("AddMissionChild")]
		private void AddMissionChild ()
		{
			// Clearing first keeps a repeated run from adding the same buttons twice. Children
			// without the component are skipped.
			listMission.Clear ();
			foreach (Transform child in transform) {
				MissonButtonController missionButtonController = child.GetComponent<MissonButtonController> ();
				if (missionButtonController) {
					listMission.Add (missionButtonController);
				}
			}
		}
		
		[ContextMenu("SetChildSprite")]
		private void SetChildSprite ()
		{
			for (int i = 0; i < listMission.Count; i++) {
				// The first child gets "mission1", the second "mission2", and so on.
				listMission [i].GetComponent<UISprite> ().spriteName = "mission" + (i + 1).ToString ();
			}
		}
		
		[ContextMenu("SetChildId")]
		private void SetChildId ()
		{
			for (int i = 0; i < listMission.Count; i++) {
				listMission [i].missionId = i + 1;
			}
		}
	}
}
