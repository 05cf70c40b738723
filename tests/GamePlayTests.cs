/*
 * Plays the gamePlay scene through the Host clock and a simulated mouse to check combat rules:
 * monsters walking, taking tagged hits, freezing, dying, transfiguring and costing lives, cannons
 * dragged onto spots and charged, bullets, the air strike and pooled effects. Helpers spawn and
 * register a monster, touch it with a one-frame trigger of a given tag, drag and drop a fresh
 * cannon, read a renderer's visibility and gather objects sharing a name.
 */
using System.Collections.Generic;
using System.Reflection;
using GalaxyDefenseII;
using UnityEngine;
using Xunit;

public class GamePlayTests : GameTest
{
	/// <summary>
	/// The spawner hands the monster out inactive; Init and AddMonster set it up and register it
	/// with Game before 0.1 s passes.
	/// </summary>
	static MonsterController Monster (int type)
	{
		var m = MonsterSpawner.Instance.Spawn (type);
		Assert.False (m.gameObject.activeSelf);
		m.Init (type);
		Game.AddMonster (m.gameObject);
		Host.Run (0.1f);
		return m;
	}

	static void Hit (string tag, MonsterController m)
	{
		var p = m.transform.position;
		// The trigger sits at the monster's x and y for a single frame, which is enough for the
		// hit to land.
		var g = Scenes.Make ("hit", null, p.x, p.y, tag);
		g.AddComponent<CircleCollider2D> ().isTrigger = true;
		Host.Step ();
		Object.Destroy (g);
	}

	static CannonController Drag (Vector3 at)
	{
		var c = CannonSpawner.Instance.Spawn (1, 1);
		// The mouse goes down 1.5 world units below at, converted to screen space by the main
		// camera, and stays held for 0.1 s.
		Host.SetMouse (Camera.main.WorldToScreenPoint (at - new Vector3 (0, 1.5f, 0)), true);
		Host.Run (0.1f);
		return c;
	}

	static void Drop ()
	{
		Host.SetMouse (Input.mousePosition, false);
		Host.Step ();
	}

	static bool On (string name)
	{
		return Find (name).GetComponent<Renderer> ().enabled;
	}

	// All active objects of that name.
	static List<GameObject> All (string name)
	{
		var l = new List<GameObject> ();
		// Find gives one match at a time, so each found object is renamed to an empty string to
		// expose the next, and every name is restored afterwards.
		for (GameObject g; (g = Find (name)) != null; g.name = "")
			l.Add (g);
		l.ForEach (g => g.name = name);
		return l;
	}

	[Fact]
	public void MonsterWalksTakesHitsAndPaysOnDeath ()
	{
		Load ("gamePlay");
		Game.CurrentMission = 7;
		// Mission 7, type 2: after about 1.1 s it is at y 2 with x near -5.5 and 400 hp.
		var m = Monster (2);
		Host.Run (1);
		var p = m.transform.position;
		Assert.True (m.gameObject.activeSelf);
		Assert.Equal (2, p.y, 3);
		Assert.InRange (p.x, -5.6f, -5.4f);
		Assert.Equal (400, m.GetCurrentHp ());
		var bar = m.transform.Find ("health");
		Assert.Equal (2.3f, bar.position.y, 3);
		Assert.Equal (p.x, bar.position.x, 1);
		var tires = Find ("effects TiresMark");
		var ps = tires.GetComponent<ParticleSystem> ();
		Assert.True (ps.emission.enabled);
		Hit ("bullet31", m);
		p = m.transform.position;
		// One bullet31 hit takes 40 hp and freezes it; the red bar's x scale of 0.9 is 360 / 400.
		Assert.Equal (360, m.GetCurrentHp ());
		Assert.True (m.GetFreeze ());
		Assert.False (ps.emission.enabled);
		Assert.NotNull (Find ("effects BulletExplosion4"));
		Host.Run (0.4f);
		Assert.Equal (p, m.transform.position);
		Assert.Equal (0.9f, bar.Find ("red").localScale.x, 3);
		Hit ("bullet31", m);
		// 0.2 s after the second hit it is still frozen in place; by 0.6 s after it the freeze is
		// over, tire marks emit again and it has moved to larger x.
		Host.Run (0.2f);
		Assert.True (m.GetFreeze ());
		Assert.Equal (p, m.transform.position);
		Host.Run (0.4f);
		Assert.False (m.GetFreeze ());
		Assert.True (ps.emission.enabled);
		Assert.True (m.transform.position.x > p.x);
		Assert.Equal (m.transform.position.x, tires.transform.position.x, 1);
		Hit ("bullet61", m);
		Assert.Equal (230, m.GetCurrentHp ());
		Assert.NotNull (Find ("effects BulletExplosion3"));
		// A cyclebom brings hp to 0 and pays 8 at once; the later deactivation pays nothing more.
		Hit ("cyclebom", m);
		Host.Step ();
		Assert.Equal (0, m.GetCurrentHp ());
		Assert.Equal (8, Game.TotalMoney);
		Assert.Empty (Game.Monsters);
		Assert.NotNull (Find ("effects MonsterExplosion2"));
		Host.Run (0.4f);
		Assert.False (m.gameObject.activeSelf);
		Assert.False (tires.activeSelf);
		Assert.Equal (8, Game.TotalMoney);
		Assert.Empty (errors);
	}

	[Fact]
	public void TransfiguredMonsterGoesOnAlongTheRestAndTheEndCostsALife ()
	{
		Load ("gamePlay");
		Game.CountLives = 20;
		var m = Monster (13);
		// After about 7.1 s monster 13 is at x 0; five cyclebom hits kill it, and within 0.2 s a
		// type 22 replaces it at the same x and a lower y, with no money paid and no life lost.
		Host.Run (7);
		Assert.Equal (0, m.transform.position.x, 3);
		for (int i = 0; i < 5; i++)
			Hit ("cyclebom", m);
		var p = m.transform.position;
		Host.Run (0.2f);
		Assert.False (m.gameObject.activeSelf);
		var n = Assert.Single (Game.Monsters).GetComponent<MonsterController> ();
		Assert.Equal (22, n.typeOfMonster);
		Assert.True (n.gameObject.activeSelf);
		Assert.Equal (0, n.transform.position.x, 3);
		Assert.True (n.transform.position.y < p.y);
		Assert.Equal (20, Game.CountLives);
		Assert.Equal (0, Game.TotalMoney);
		// At the end of the path it is parked at (-100, -100), deactivated, and one life is taken.
		Host.Run (12);
		Assert.Equal (new Vector3 (-100, -100, 0), n.transform.position);
		Assert.False (n.gameObject.activeSelf);
		Assert.Equal (19, Game.CountLives);
		Assert.Empty (Game.Monsters);
		Assert.Empty (errors);
	}

	[Fact]
	public void SetSlowKeepsTheStrongerSlow ()
	{
		Load ("gamePlay");
		var m = Monster (1);
		string Slow () => typeof(MonsterController).GetField ("slowPercent", BindingFlags.NonPublic | BindingFlags.Instance).GetValue (m)
			+ "/" + typeof(MonsterController).GetField ("slowTime", BindingFlags.NonPublic | BindingFlags.Instance).GetValue (m);
		// The fields show the first argument lands in slowTime and the second in slowPercent: at
		// equal percent 0 the time 2 stays over 1, and after (1, -5) the call (3, 0), with a
		// higher percent, changes neither field.
		m.SetSlow (2, 0);
		m.SetSlow (1, 0);
		Assert.Equal ("0/2", Slow ());
		m.SetSlow (1, -5);
		m.SetSlow (3, 0);
		Assert.Equal ("-5/1", Slow ());
	}

	[Fact]
	public void SpawnersHandOutAnotherObjectWhileTheFirstIsInUse ()
	{
		Load ("gamePlay");
		var a = Monster (1);
		Assert.NotSame (a, Monster (1));
		Assert.True (a.gameObject.activeSelf);
		var b = BulletSpawner.Instance.Spawn (1, 1);
		b.gameObject.SetActive (true);
		Assert.NotSame (b, BulletSpawner.Instance.Spawn (1, 1));
		Assert.True (b.gameObject.activeSelf);
		Assert.Empty (errors);
	}

	[Fact]
	public void CannonIsDraggedAndPlacedOnlyOnAFreeSpot ()
	{
		Load ("gamePlay");
		Game.TotalMoney = 200;
		// x 2 is off the cannon spot: the mark reads reject, cycle shows at scale 2.2 with the
		// available mesh, and dropping there deactivates the cannon without charging.
		var c = Drag (new Vector3 (2, 0, 0));
		var buy = c.GetComponent<BuyCannon> ();
		var mark = c.transform.Find ("accept").GetComponent<SpriteRenderer> ();
		Assert.True (buy.enabled);
		Assert.False (c.enabled);
		Assert.Equal ("reject", mark.sprite.name);
		Assert.True (On ("cycle"));
		Assert.Equal (2.2f, Find ("cycle").transform.localScale.x);
		Assert.NotNull (Find ("availableMesh"));
		Drop ();
		Assert.False (c.gameObject.activeSelf);
		Assert.Equal (200, Game.TotalMoney);
		Assert.False (On ("cycle"));
		Assert.Null (Find ("availableMesh"));

		Assert.Same (c, Drag (Scenes.CannonSpot));
		Assert.Equal ("accept", mark.sprite.name);
		Find ("shop").GetComponent<Renderer> ().enabled = false;
		Find ("control").GetComponent<Renderer> ().enabled = false;
		// On the spot the drop charges 50 of the 200, switches from BuyCannon to the cannon
		// controller and shows shop and control again.
		Drop ();
		Assert.Equal (150, Game.TotalMoney);
		Assert.True (c.enabled);
		Assert.False (buy.enabled);
		Assert.True (On ("shop") && On ("control"));
		Assert.False (On ("cycle"));
		Assert.Null (Find ("availableMesh"));
		Assert.NotNull (Find ("buildCannon(Clone)"));
		// One frame after the build the camera has left (0, 0, -10); the pother clone exists at
		// 0.5 s and is gone by 0.56 s.
		Host.Step ();
		Assert.NotEqual (new Vector3 (0, 0, -10), Camera.main.transform.position);
		Host.Run (0.5f);
		Assert.NotNull (Find ("pother(Clone)"));
		Host.Run (0.06f);
		Assert.Null (Find ("pother(Clone)"));

		var d = Drag (Scenes.CannonSpot + new Vector3 (0.3f, 0, 0));
		Assert.Equal ("reject", d.transform.Find ("accept").GetComponent<SpriteRenderer> ().sprite.name);
		Drop ();
		Assert.False (d.gameObject.activeSelf);
		Host.Run (0.5f);
		Assert.Equal (150, Game.TotalMoney);
		Assert.Empty (errors);
	}

	[Fact]
	public void PlacedCannonFiresAtMonstersInRange ()
	{
		Load ("gamePlay");
		Drag (Scenes.CannonSpot);
		Drop ();
		var m = Monster (1);
		Host.Run (5);
		Assert.Null (Find ("bullet11 Pool"));
		Host.Run (2);
		Assert.True (m.GetCurrentHp () < 200);
		Assert.Empty (errors);
	}

	[Fact]
	public void BulletsFlyReturnPastRangeAndAfterAHit ()
	{
		Load ("gamePlay");
		var b = BulletSpawner.Instance.Spawn (1, 1);
		b.transform.eulerAngles = new Vector3 (0, 0, 90);
		b.gameObject.SetActive (true);
		Game.GamePause = true;
		// Paused, the bullet stays at the origin; unpaused it moves 0.8 in 0.1 s, so it is still
		// active at 0.26 s of flight (2.08) and inactive at 0.30 s (2.4).
		Host.Run (0.1f);
		Assert.Equal (Vector3.zero, b.transform.position);
		Game.GamePause = false;
		Host.Run (0.1f);
		Assert.Equal (0.8f, b.transform.position.x, 3);
		Host.Run (0.16f);
		Assert.True (b.gameObject.activeSelf);
		Host.Run (0.04f);
		Assert.False (b.gameObject.activeSelf);

		var s = BulletSpawner.Instance.Spawn (2, 1);
		s.gameObject.SetActive (true);
		Host.Run (0.1f);
		Assert.Equal (-0.4f, s.transform.position.y, 3);

		// Two monsters hit at once by a bullet whose target is unset.
		for (int i = 0; i < 2; i++)
			Scenes.Make ("m", null, 3, 0, "monster").AddComponent<CircleCollider2D> ();
		// The returned bullet is reused; hitting two monsters in one frame makes one explosion and
		// no clone, and the bullet goes inactive on the frame after 0.04 s.
		Assert.Same (b, BulletSpawner.Instance.Spawn (1, 1));
		b.transform.position = new Vector3 (2.7f, 0, 0);
		b.gameObject.SetActive (true);
		Host.Step ();
		Assert.NotNull (Find ("effects BulletExplosion1"));
		Assert.Null (Find ("effects BulletExplosion1(Clone)"));
		Host.Run (0.04f);
		Assert.True (b.gameObject.activeSelf);
		Host.Step ();
		Assert.False (b.gameObject.activeSelf);
		Assert.Empty (errors);
	}

	[Fact]
	public void AirStrikeFiresTwoPairsOfRocketsThatExplodeAtTheTarget ()
	{
		Load ("gamePlay");
		var target = new Vector3 (1, 1, 0);
		var a = Find ("aircraft");
		Find ("cycleBom").GetComponent<Renderer> ().enabled = true;
		var bomb = Find ("cycleBom").GetComponent<Collider2D> ();
		bomb.enabled = true;
		a.GetComponent<AirCraftController> ().AttackWithPosition (target);
		var p = a.transform.position;
		// The aircraft starts 9 units from the origin, where x and y are not positive.
		Assert.Equal (9, p.magnitude, 3);
		Assert.True (p.x <= 0 && p.y <= 0);
		var r = All ("rocket(Clone)");
		Assert.Equal (2, r.Count);
		// Two rockets leave at once and two more between 0.78 s and 0.82 s.
		Host.Run (0.78f);
		Assert.Equal (2, All ("rocket(Clone)").Count);
		Host.Run (0.04f);
		r = All ("rocket(Clone)");
		Assert.Equal (4, r.Count);
		float min = 1;
		// Steps at most 500 frames until every rocket is destroyed, tracking the smallest x scale
		// seen.
		for (int i = 0; i < 500 && r.Exists (g => g); i++) {
			Host.Step ();
			r.ForEach (g => min = g ? Mathf.Min (min, g.transform.localScale.x) : min);
		}
		Assert.False (r.Exists (g => g));
		Assert.True (min < 0.9f);
		// The original explosion plus three clones make four, each within 0.6 of the target.
		var fx = All ("effects RocketExplosion(Clone)");
		fx.Add (Find ("effects RocketExplosion"));
		Assert.Equal (4, fx.Count);
		fx.ForEach (e => Assert.True ((e.transform.position - target).magnitude < 0.6f));
		Assert.False (On ("cycleBom") || bomb.enabled);
		Assert.NotEqual (new Vector3 (0, 0, -10), Camera.main.transform.position);
		Assert.Empty (errors);
	}

	[Fact]
	public void EffectsArePooledByKeyAndTimedOut ()
	{
		Load ("gamePlay");
		var fx = EffectSpawner.Instance;
		var a = (ControlBang)fx.Spawn (EffectKey.RocketExplosion);
		Assert.NotSame (a, fx.Spawn (EffectKey.RocketExplosion));
		a.isSmoke = true;
		Assert.Equal (EffectKey.MonsterExplosion1, fx.Spawn (EffectKey.MonsterExplosion1).effectKey);
		var sound = SoundManager.Instance.rocketExplosion;
		// The sound starts between 0.18 s and 0.20 s, when the smoke enabled by isSmoke appears;
		// the smoke lasts 0.7 s to 0.9 s.
		Host.Run (0.18f);
		Assert.False (sound.isPlaying);
		Assert.Null (Find ("effects Smudge1"));
		Host.Run (0.02f);
		Assert.True (sound.isPlaying);
		var smoke = Find ("effects Smudge1");
		Host.Run (0.7f);
		Assert.True (smoke.activeSelf);
		Host.Run (0.2f);
		Assert.False (smoke.activeSelf);
		// DestroyEx returns the effect to its pool, so the next spawn gives it back and its smoke
		// shows again 0.2 s later.
		a.DestroyEx ();
		Assert.False (a.gameObject.activeSelf);
		Assert.Same (a, fx.Spawn (EffectKey.RocketExplosion));
		Host.Run (0.2f);
		Assert.True (smoke.activeSelf);

		var hole = Scenes.Make ("hole");
		var look = hole.AddComponent<SpriteRenderer> ();
		hole.AddComponent<HoleBang> ();
		// The hole stays opaque at 3.9 s, is about half faded at 4.9 s and is destroyed by 6.02 s.
		Host.Run (3.9f);
		Assert.Equal (1f, look.material.color.a);
		Host.Run (1);
		Assert.InRange (look.material.color.a, 0.4f, 0.6f);
		Host.Run (1.12f);
		Assert.Null (Find ("hole"));
		Assert.Empty (errors);
	}
}
