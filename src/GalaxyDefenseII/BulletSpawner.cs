/*
 * Supplies pooled bullet instances, loading each type and level prefab from Resources once and
 * caching it in a 6-by-5 grid that Start fills with nulls.
 */
using System.Collections.Generic;
using UnityEngine;

namespace GalaxyDefenseII
{
	public class BulletSpawner : SingletonMonoBehaviour<BulletSpawner> {

		List<List<BulletControl>> listPrefabs = new List<List<BulletControl>>();

		/// <summary>
		/// Running total of spawns, used only to give each bullet a distinct name.
		/// </summary>
		int count;

		void Start(){

			for (int i = 0; i < 6; i++) {
				List<BulletControl> bulletControls = new List<BulletControl> ();
				for (int j = 0; j < 5; j++) {
					bulletControls.Add (null);
				}
				listPrefabs.Add (bulletControls);
			}
		}

		public BulletControl Spawn(int type, int level){
			BulletControl prefab = null; 

			if (null == listPrefabs [type - 1] [level - 1]) {
				string path = "bullets/bullet" + type.ToString () + level.ToString();
				prefab = (Instantiate(Resources.Load(path)) as GameObject).GetComponent<BulletControl> ();
				prefab.gameObject.name = "bullet" + type.ToString () + level.ToString ();
				listPrefabs [type - 1] [level - 1] = prefab;
			} else {

				prefab = listPrefabs [type - 1] [level - 1];
			}

			BulletControl bullet_control = prefab.GetPooledInstance<BulletControl> ();
			// The pre-increment means the seventh spawn of type 2, level 1 is named
			// "Bullet_[2.1]_7". Unlike cannons, the instance is not set active here.
			bullet_control.gameObject.name = "Bullet_[" + type +"." + level +"]_" + (++count);
			return bullet_control;
		}
	}
}
