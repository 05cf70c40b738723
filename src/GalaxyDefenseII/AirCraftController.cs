/*
 * Launches a four-rocket strike at a world position. The aircraft is placed on a circle of radius
 * 9 around the origin, in the quadrant opposite the target. A coroutine then fires two rockets
 * side by side, waits 0.8 seconds and fires two more. Each rocket is created as a child so its
 * offset follows the aircraft's orientation, then detached and given the target.
 */
using UnityEngine;
using System.Collections;

namespace GalaxyDefenseII {
	
	public class AirCraftController : MonoBehaviour {
		private Vector3 targetPosition;

		private Vector3 startingPosition;

		public void AttackWithPosition(Vector3 position)
		{
			float xPos;
			if (0f > position.x)
			{
				xPos = Random.Range(0f,9f);
			}
			else
			{
				xPos = -Random.Range(0f,9f);
			}
			// x is picked on the side opposite the target and y comes from x² + y² = 81; e.g. for
			// target (2, -1), x = -5.4 gives y = +7.2.
			float ySquared = 81 - xPos*xPos;
			float yPos;
			if (0f > position.y)
			{
				yPos = Mathf.Sqrt(ySquared);
			}
			else
			{
				yPos = -Mathf.Sqrt(ySquared);
			}
			this.startingPosition = new Vector3(xPos,yPos , 0);

			this.transform.position = this.startingPosition;
			this.targetPosition = position;

			StartCoroutine(Fire());
		}
		IEnumerator Fire()
		{
			GameObject rocket1 = LoadARocket(new Vector3(-0.7f,0.2f,0));
			rocket1.transform .parent = null ;
			rocket1.GetComponent<AircraftRocket>().AttackWithPosition(this.targetPosition);
			GameObject rocket2 = LoadARocket(new Vector3(0.7f,0.2f,0));
			rocket2.transform .parent = null ;
			rocket2.GetComponent<AircraftRocket>().AttackWithPosition(this.targetPosition);
			yield return new WaitForSeconds(0.8f);
			GameObject rocket3 = LoadARocket(new Vector3(-0.7f,0.2f,0));
			rocket3.transform .parent = null ;
			rocket3.GetComponent<AircraftRocket>().AttackWithPosition(this.targetPosition);
			GameObject rocket4 = LoadARocket(new Vector3(0.7f,0.2f,0));
			rocket4.transform .parent = null ;
			rocket4.GetComponent<AircraftRocket>().AttackWithPosition(this.targetPosition);
		}

		GameObject LoadARocket(Vector3 localPos)
		{
			GameObject rocket = Instantiate(Resources.Load("rocket/rocket"), this.transform.position, this.transform.rotation) as GameObject;
			rocket.transform.parent = this.transform;
			rocket.transform.localPosition = localPos;
			return rocket;
		}
	}


}
