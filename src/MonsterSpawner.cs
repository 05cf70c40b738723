/*
 * Supplies pooled monster instances by 1-based id, loading "monsters/monster<id>" once into one of
 * the 25 slots that Start fills with nulls.
 */
using System.Collections.Generic;
using GalaxyDefenseII;
using UnityEngine;
using DG.Tweening;

public class MonsterSpawner : SingletonMonoBehaviour<MonsterSpawner> {
	List<MonsterController> listPrefabs = new List<MonsterController>();
	int count = 1;

	void Start(){

		for (int i = 0; i < 25; i++) {
			listPrefabs.Add (null);
		}
	}

	public MonsterController Spawn(int id){
		try {
			MonsterController prefab = listPrefabs [id - 1];
			if (null == prefab) {
				string monster = "monsters/monster" + id.ToString ();
				prefab = (Instantiate (Resources.Load (monster)) as GameObject).GetComponent<MonsterController> ();
				prefab.gameObject.name = "monster" + id.ToString ();
				listPrefabs [id - 1] = prefab;
			}

			MonsterController monster_control = prefab.GetPooledInstance<MonsterController> ();
			// The instance is returned inactive, with any DOTween tweens on its transform killed,
			// so a reused instance carries no old motion.
			monster_control.gameObject.SetActive (false);

			monster_control.transform.DOKill ();
			// count starts at 1, so the very first spawn, say id 3, is named "Monster3_1".
			monster_control.name = "Monster" + id + "_" + (count++);
			return monster_control;
		} catch (System.Exception) {
			Debug.Log (id);
			throw;
		}
	}
}
