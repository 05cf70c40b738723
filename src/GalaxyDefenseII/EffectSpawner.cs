/*
 * Supplies pooled effect instances by EffectKey. A prefab is loaded from "effects/<key>" the first
 * time a key is requested, and later calls find it by a linear search of the cached prefabs.
 */
using System.Collections.Generic;
using GalaxyDefenseII;
using UnityEngine;

namespace GalaxyDefenseII
{
	public class EffectSpawner : SingletonMonoBehaviour<EffectSpawner> {

		List<EffectController> listPrefabs = new List<EffectController> ();

		public EffectController Spawn(EffectKey effectKey){
			try {
				EffectController prefab = GetPrefab (effectKey);
				if (null == prefab) {

					string path = "effects/" + effectKey.ToString ();
					prefab = (Instantiate (Resources.Load (path)) as GameObject).GetComponent<EffectController> ();
					prefab.gameObject.name = "effects " + effectKey;
					listPrefabs.Add (prefab);
				}

				EffectController effect_control = prefab.GetPooledInstance<EffectController> ();
				effect_control.gameObject.SetActive (true);
				return effect_control;
			
			} catch (System.Exception) {
		
				// Logs the failing key, then rethrows so the caller still sees the original
				// exception.
				Debug.LogError ("Error" + effectKey);
				throw;
			}
		}

		/// <summary>
		/// The default rotation is new Quaternion(), with all four components zero, not
		/// Quaternion.identity.
		/// </summary>
		public EffectController Spawn(EffectKey effectKey, Vector3 position, Quaternion rotation = new Quaternion()){
			 
			EffectController fx = Spawn(effectKey);
			fx.transform.position = position;
			fx.transform.rotation = rotation;
			return fx;
		}

		private EffectController GetPrefab(EffectKey effectKey){
			for (int i = 0; i < listPrefabs.Count; i++) {
				// Matches on the effectKey field of each loaded prefab rather than on its object
				// name.
				if (listPrefabs [i].effectKey.Equals (effectKey)) {
					return listPrefabs[i];
				}
			}
			return null;
		}
	
	}
}
