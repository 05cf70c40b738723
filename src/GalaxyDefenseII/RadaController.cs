/*
 * Spins the object one degree clockwise around z each frame, independent of elapsed time.
 */
using UnityEngine;

namespace GalaxyDefenseII
{
	public class RadaController : MonoBehaviour
	{
		void Update ()
		{
			transform.Rotate (new Vector3 (0, 0, -1));
		}
	}
}
