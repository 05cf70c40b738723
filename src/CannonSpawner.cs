/*
 * Hands out pooled cannon instances, loading each type and level prefab from Resources once and
 * caching it in a 6-by-5 grid.
 */
using System.Collections.Generic;
using GalaxyDefenseII;
using UnityEngine;

public class CannonSpawner : SingletonMonoBehaviour<CannonSpawner> {

	List<List<CannonController>> listPrefabs = new List<List<CannonController>>();
	void Start(){

		for (int i = 0; i < 6; i++) {
			List<CannonController> cannonControls = new List<CannonController> ();
			for (int j = 0; j < 5; j++) {
				cannonControls.Add (null);
			}
			listPrefabs.Add (cannonControls);
		}
	}

	/// <summary>
	/// type and level are 1-based, type 1 to 6 and level 1 to 5; for example, type 2 and level 3
	/// loads "cannons/cannon23" into slot [1][2]. Start must run first, or the grid is empty and
	/// indexing fails.
	/// </summary>
	public CannonController Spawn(int type, int level, Vector3 euleAngle = new Vector3()){

		CannonController prefab = null; 

		if (null == listPrefabs [type - 1] [level - 1]) {
			string path = "cannons/cannon" + type.ToString () + level.ToString();
			prefab = (Instantiate(Resources.Load(path)) as GameObject).GetComponent<CannonController> ();
			prefab.gameObject.name = "cannon" + type.ToString () + level.ToString ();
			listPrefabs [type - 1] [level - 1] = prefab;
		} else {
			prefab = listPrefabs [type - 1] [level - 1];
		}

		CannonController cannon_control = prefab.GetPooledInstance<CannonController> ();

		// Re-enables BuyCannon on any instance that has one, including reused pooled instances.
		if(cannon_control.GetComponent<BuyCannon> ()){
			cannon_control.GetComponent<BuyCannon> ().enabled = true;
		}

		cannon_control.gameObject.SetActive (true);
		cannon_control.image.transform.eulerAngles = euleAngle;
		return cannon_control;
	}
	
}
