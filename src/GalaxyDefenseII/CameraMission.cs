using UnityEngine;

namespace GalaxyDefenseII
{
	public class CameraMission : MonoBehaviour
	{
		private Vector3 m_MouseOffset;
		float minWidth;
		float maxWidth;
		Vector3 screenPosMin;
		Vector3 screenPosMax;
		float minX, maxX;
		float minY, maxY;
		// Use this for initialization
		void Start ()
		{
			General.StaticVariables.Instance.GameOver = false;
			// Scroll range depends on the width ratio; at RatioWidth 2, min is 1.96 and max is
			// 24.4.
			minWidth = 2.88f * General.StaticVariables.Instance.RatioWidth - 3.8f;
			maxWidth = 30.16f - 2.88f * General.StaticVariables.Instance.RatioWidth;
			
			Vector3 posCam = Camera.main.transform.position;
			posCam.x = minWidth;
			Camera.main.transform.position = posCam;
			
		
		}
	
		// Update is called once per frame
		void Update ()
		{
			// An open shop panel freezes both panning and bound updates.
			if (null != SingletonMonoBehaviour<Mision>.Instance.purchasePanel) {
				return;
			}
			// Zooming below size 5.12 widens the bounds, with x slack being y slack / 1.61; at
			// size 4.12, y may move ±1 and x ±0.62.
			minX = minWidth - (5.12f - Camera.main.orthographicSize) / 1.61f;
			maxX = maxWidth + (5.12f - Camera.main.orthographicSize) / 1.61f;
			maxY = 0 + (5.12f - Camera.main.orthographicSize);
			minY = 0 - (5.12f - Camera.main.orthographicSize);
			
			if (General.StaticVariables.Instance.GamePause == true) {
				return;
			}
			//get the Input from Mouse	
			if (Input.GetMouseButtonDown (0)) {
				//Get the Screen position of the mouse when the left mouse is clicked
				m_MouseOffset = Camera.main.ScreenToWorldPoint (Input.mousePosition);
				
			}
			
			//Get the distance of the camera and the objects
			Vector3 distance = (Camera.main.ScreenToWorldPoint (Input.mousePosition) - m_MouseOffset);
			
			
			//intified the drag function when mouse are down
			if (Input.GetMouseButton (0)) {
				
				// Panning stays in the plane, so the camera keeps its depth.
				distance.z = 0;
				
				Camera.main.transform.position -= distance;

				//update the position for the next frame update
				m_MouseOffset = Camera.main.ScreenToWorldPoint (Input.mousePosition);
				
				
			}
			
			// Clamping runs every unpaused frame, so zoom changes are pulled back even without a
			// drag.
			Vector3 posTemp = Camera.main.transform.position;
			if (posTemp.x < minX) {
				posTemp.x = minX;
			} else if (posTemp.x > maxX) {
				posTemp.x = maxX;
			}
			
			
			if (posTemp.y < minY) {
				posTemp.y = minY;
			} else if (posTemp.y > maxY) {
				posTemp.y = maxY;
			}
			
			
			Camera.main.transform.position = posTemp;
			
		}
	}
}
