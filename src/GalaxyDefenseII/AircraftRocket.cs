/*
 * Steers a rocket toward a fixed target. It flies along its local up axis at 5 units per second
 * and starts turning toward the target after 1.5 units of travel. It shrinks once within 2.5 units
 * and schedules its explosion within 0.5 units. Nothing moves until AttackWithPosition is called.
 */
using UnityEngine;

namespace GalaxyDefenseII {
	public class AircraftRocket : BulletControl {

		private Vector3 targetPosition;

		private bool isAttacking;

		private float speed = 5f;
		private float distance;

		void Start() {
			Init ();
		}

		void Init()
		{
			if(General.StaticVariables .Instance.GameSound )
			{
				GetComponent<AudioSource>().Play();
			}
		}

		public void AttackWithPosition(Vector3 position)
		{
			this.targetPosition = position;
			this.isAttacking = true;
		}

		protected override void Update() {

			if (this.isAttacking )
			{
				transform.Translate (Vector3.up * Time.deltaTime * speed);	
				distance += Time.deltaTime * speed;
				if(distance > 1.5f)
				{
					LookAtPos(this.targetPosition);
				}

				if (0.5f > Vector3.Distance(transform.position , targetPosition ))
				{
					this.Invoke("RocketEx",0.12f);
				}
				else if (2.5f > Vector3.Distance(transform.position , targetPosition ))
				{
					if (transform.localScale.x > 0)
					{
						transform.localScale -= Vector3.one * Time.deltaTime;
					}
				}
			}

		}
		void RocketEx()
		{
			GameObject.FindGameObjectWithTag ("cyclebom").GetComponent<CycleBom>().HideCycle();

			Quaternion currentRotate = this.transform.rotation;
			// Overwrites the quaternion's raw z component with a random value from 0 to 2 to vary
			// the explosion's rotation.
			currentRotate.z = UnityEngine.Random.Range(0f,2f);

			Camera.main.GetComponent<CameraController>().StartShakeEx();
			SingletonMonoBehaviour<EffectSpawner>.Instance.Spawn(EffectKey.RocketExplosion , this.transform.position , currentRotate);
			Destroy(gameObject);

			this.isAttacking = false;
		}

		void LookAtPos(Vector3 posToLook)
		{
			Vector3 newVector = posToLook - transform.position;
			// Atan2 gives the target direction's angle from +x; adding 270 (i.e. subtracting 90)
			// makes local up, the flight axis, face it, e.g. a target straight to the right gives
			// 270°.
			float angle = Mathf.Atan2 (newVector.y , newVector.x)* 180/Mathf.PI + 270;
			Quaternion rotation = Quaternion.AngleAxis(angle , Vector3.forward);

			transform.rotation = Quaternion.Slerp(transform.rotation,rotation, Time.deltaTime * 2);
		}
	}

}
