/*
 * Returns a random entry from the assigned lines list, and Awake publishes this instance as
 * Current.
 */
using UnityEngine;
using System.Collections.Generic;

namespace GalaxyDefenseII
{
	public class LineManager : SingletonMonoBehaviour<LineManager>
	{
		public List<GameObject> lines;

		#region  Properties
		public static LineManager Current { get; set; }
		#endregion

		#region MonoBehaviour
		void Awake(){
			Current = this;
		}
		#endregion

		#region PublicMethod

		public GameObject GetLine(){
			if (lines.Count > 0) {
				// Integer Random.Range excludes the maximum, so any index from 0 to Count-1 may be
				// picked.
				int random = Random.Range (0, lines.Count) ;
				return lines [random];
			}
			return null;
		}

		#endregion

		#region PrivateMethod

		#endregion
		
		
	}

}
