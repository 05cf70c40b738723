/*
 * Check box whose select sprite mirrors the global GameSound flag. Clicking the box flips the
 * flag.
 */
using UnityEngine;

namespace GalaxyDefenseII
{
	public class SoundCheckBox : MonoBehaviour
	{
		public Transform select;
		UISprite sprSelect;
	
		// Use this for initialization
		void Start ()
		{
			// Without a select transform or its sprite, the flag still toggles but nothing is
			// drawn.
			if (select) {
				sprSelect = select.GetComponent<UISprite> ();
			}
		
			if (sprSelect) {
				if (General.StaticVariables.Instance.GameSound) {
					sprSelect.enabled = true;
				} else {
					sprSelect.enabled = false;
				}
			}
		}
	
		void OnClick ()
		{
			General.StaticVariables.Instance.GameSound = !General.StaticVariables.Instance.GameSound;
			if (sprSelect)
				sprSelect.enabled = General.StaticVariables.Instance.GameSound;
		}
	}
}
