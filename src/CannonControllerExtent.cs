using General;
using GalaxyDefenseII;
using UnityEngine;

/// <summary>
/// Fires at monsters once the cannon is placed. Each time fireInterval has passed, it shoots the
/// first live monster in range as soon as there is one.
/// </summary>
public class CannonControllerExtent : CannonController
{
	private const float fireInterval = 0.5f;
	private int type;
	private float reloadTime;

	public void OnBuyComplete ()
	{
		type = GetComponent<BuyCannon> ().GetTypeOfCannon ();
		reloadTime = fireInterval;
	}

	private void Update ()
	{
		if (StaticVariables.Instance.GamePause) {
			return;
		}
		reloadTime += Time.deltaTime;
		if (reloadTime < fireInterval) {
			return;
		}
		GameObject monster = FindTarget ();
		if (monster) {
			reloadTime = 0;
			Fire (monster);
		}
	}

	private GameObject FindTarget ()
	{
		float range = Cannon.Instance.GetRange (type - 1);
		foreach (GameObject monster in StaticVariables.Instance.Monsters) {
			// Destroyed monsters of an earlier scene may still be listed.
			if (!monster || !monster.activeInHierarchy || monster.GetComponent<MonsterController> ().GetCurrentHp () <= 0) {
				continue;
			}
			Vector3 d = monster.transform.position - transform.position;
			if (d.x * d.x + d.y * d.y <= range * range) {
				return monster;
			}
		}
		return null;
	}

	/// <summary>
	/// Turns the image and a new bullet about z so that their local -Y points at the monster.
	/// </summary>
	private void Fire (GameObject monster)
	{
		Vector3 d = monster.transform.position - transform.position;
		Vector3 angles = new Vector3 (0, 0, Mathf.Atan2 (d.y, d.x) * Mathf.Rad2Deg + 90);
		image.transform.eulerAngles = angles;
		BulletControl bullet = BulletSpawner.Instance.Spawn (type, level);
		bullet.transform.position = transform.position;
		bullet.transform.eulerAngles = angles;
		// BulletControl.OnEnable clears the target, so the target is set after activation.
		bullet.gameObject.SetActive (true);
		bullet.SetTarget (monster);
	}
}
