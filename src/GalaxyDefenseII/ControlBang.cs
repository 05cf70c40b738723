/*
 * Pooled explosion effect that, 0.2 seconds after each enable, may play the rocket explosion sound
 * and spawn a smudge effect at its position.
 */
using UnityEngine;

namespace GalaxyDefenseII
{
	public class ControlBang : EffectController
	{
		public bool isSmoke;
		public bool sound = true;

		void OnEnable(){
			CustomInvoke (Init, 0.2f);
		}

		private void Init(){
			if (sound) {
				SingletonMonoBehaviour<SoundManager>.Instance.PlayRocketExplosion ();
			}
			if (isSmoke) {
				SingletonMonoBehaviour<EffectSpawner>.Instance.Spawn (EffectKey.Smudge1, transform.position, Quaternion.identity);
			}
		}

		/// <summary>
		/// Puts the object back in the effect pool instead of destroying it.
		/// </summary>
		public void DestroyEx(){
			ReturnToPool ();
		}
	}
}
