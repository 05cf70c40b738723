/*
 * Sets the panel's clip width from the screen's aspect ratio, keeping the panel's own height.
 */
using UnityEngine;

namespace GalaxyDefenseII
{
	public class MapsScrollViewController : MonoBehaviour
	{
		private UIPanel panel;
		private float scrollViewHeight;
		[SerializeField] void Awake ()
		{
			panel = GetComponent<UIPanel> ();
			scrollViewHeight = panel.height;
			float panelWidth = CalculatorPanelWidth ();
			panel.baseClipRegion = new Vector4 (0, 0, panelWidth, scrollViewHeight);
		}
	
		private int CalculatorPanelWidth ()
		{
			// With a height of 432, a 16:9 screen gives 768 and a 4:3 screen gives 576. Wider or
			// narrower screens are clamped to those bounds.
			int width = Mathf.RoundToInt (((float)Screen.width / Screen.height) * scrollViewHeight);
			if (width < 576) {
				width = 576;
			} else if (width > 768) {
				width = 768;
			}
			return width;
		}
	}
}
