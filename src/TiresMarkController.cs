using UnityEngine;

/// <summary>
/// Tire marks left behind a car monster: the effect follows the monster and emits in proportion
/// to its speed (a fraction of normal speed, 1 = normal).
/// </summary>
public class TiresMarkController : MonoBehaviour
{
	/// <summary>Emission rate at normal speed.</summary>
	public float emissionRate = 30f;
	private Transform target;

	public void Init (Transform target, float speed)
	{
		this.target = target;
		transform.position = target.position;
		SetSpeed (speed);
	}

	private void Update ()
	{
		if (target) {
			transform.position = target.position;
		}
	}

	public void SetSpeed (float speed)
	{
		ParticleSystem particles = GetComponent<ParticleSystem> ();
		particles.EnableEmission (speed > 0);
		particles.SetEmissionRate (emissionRate * speed);
	}

	public void Stop ()
	{
		GetComponent<ParticleSystem> ().EnableEmission (false);
		target = null;
		GetComponent<EffectController> ().ReturnToPool ();
	}
}
