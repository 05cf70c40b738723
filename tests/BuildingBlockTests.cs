/*
 * Drives small shared pieces on the test Host: pooling, a two-level dictionary, particle helpers,
 * name-based delayed calls, per-frame movers and a few gamePlay scene helpers. Each test makes
 * only the objects it needs and advances time with Run, for seconds, or Step, for one frame.
 */
using System.Collections.Generic;
using GalaxyDefenseII;
using MyCustom;
using UnityEngine;
using Xunit;

public class BuildingBlockTests : GameTest
{
	/// <summary>
	/// Counts calls to each of its three methods, which the invoke test passes as delegates.
	/// </summary>
	public class Counter : CustomMonoBehaviour
	{
		public int a, b, c;
		public void A () { a++; }
		public void B () { b++; }
		public void C () { c++; }
	}

	public class Holder : MonoBehaviour
	{
		public Images images;
	}

	static float X (GameObject go) { return go.transform.position.x; }

	[Fact]
	public void PoolHandsOutTemplateFirstThenLastReturnedNeverTwice ()
	{
		// The template itself is handed out first, then returned objects come back last-in
		// first-out; returning b twice still lists it once, so after b and a the next call makes a
		// new instance on the same pool. An object never taken from a pool is destroyed by
		// ReturnToPool, so its bool conversion is false.
		PooledObject t = new GameObject ("p").AddComponent<PooledObject> ();
		PooledObject a = t.GetPooledInstance<PooledObject> (), b = t.GetPooledInstance<PooledObject> ();
		Assert.Same (t, a);
		Assert.NotSame (a, b);
		a.ReturnToPool ();
		b.ReturnToPool ();
		b.ReturnToPool ();
		Assert.False (b.gameObject.activeSelf);
		Assert.Same (b, t.GetPooledInstance<PooledObject> ());
		Assert.Same (a, t.GetPooledInstance<PooledObject> ());
		PooledObject c = t.GetPooledInstance<PooledObject> ();
		Assert.NotSame (b, c);
		Assert.Same (a.Pool, c.Pool);
		PooledObject loose = new GameObject ("q").AddComponent<PooledObject> ();
		loose.ReturnToPool ();
		Assert.False (loose);
		Assert.Empty (errors);
	}

	[Fact]
	public void DictionaryLookupsAndEmissionHelpers ()
	{
		var d = new MultiKeyDictionary<int, string, int> ();
		Assert.False (d.ContainsKey (1, "a"));
		Assert.Empty (d);
		d [1] ["a"] = 2;
		Assert.True (d.ContainsKey (1, "a"));
		Assert.False (d.ContainsKey (1, "b"));
		// Reading d[2] creates an empty inner dictionary, so Count, which counts first keys,
		// becomes 2.
		Assert.Empty (d [2]);
		Assert.Equal (2, d.Count);
		ParticleSystem p = new GameObject ("ps").AddComponent<ParticleSystem> ();
		p.EnableEmission (false);
		p.SetEmissionRate (3);
		Assert.False (p.emission.enabled);
		Assert.Equal (3, p.emission.rate.constantMax);
		Assert.Equal (3, p.GetEmissionRate ());
	}

	[Fact]
	public void CustomInvokesRunRepeatAndCancelByName ()
	{
		Counter k = new GameObject ("k").AddComponent<Counter> ();
		k.CustomInvoke (k.A, 0.1f);
		k.CustomInvokeRepeating (k.B, 0.1f, 0.1f);
		StaticMethod.CustomInvoke (k, k.C, 0.5f);
		// By 0.44 s A ran once at 0.1, B ran at 0.1, 0.2, 0.3 and 0.4, and C, due at 0.5, has not
		// run; cancelling B by name leaves C, which fires in the next 0.2 s.
		Host.Run (0.44f);
		Assert.Equal (new[] { 1, 4, 0 }, new[] { k.a, k.b, k.c });
		k.CustomCancelInvoke (k.B);
		Host.Run (0.2f);
		Assert.Equal (new[] { 4, 1 }, new[] { k.b, k.c });
		k.CustomInvoke (k.A, 0.1f);
		k.CustomInvokeRepeating (k.B, 0.1f, 0.1f);
		// Cancelling with no name drops both new calls, so a and b stay at 1 and 4.
		k.CustomCancelInvoke ();
		Host.Run (0.3f);
		Assert.Equal (new[] { 1, 4 }, new[] { k.a, k.b });
		Assert.Empty (errors);
	}

	[Fact]
	public void MoversStripsAndSortLayerEachFrame ()
	{
		GameObject[] s = null;
		Renderer r = null;
		Host.Load ("t", () => {
			s = new[] { Scenes.Make ("s0", null, -12.5f), Scenes.Make ("s1", null, -13), Scenes.Make ("s2", null, 4.2f) };
			Scenes.Make ("black").AddComponent<Black> ().black = s;
			Scenes.Make ("rot").AddComponent<Rotate> ();
			Scenes.Make ("light").AddComponent<LightRotate> ();
			Scenes.Make ("rada").AddComponent<RadaController> ();
			Scenes.Make ("follow").AddComponent<FollowTarget> ().target = Scenes.Make ("target", null, 3, 4);
			GameObject pe = Scenes.Make ("pe");
			pe.AddComponent<ParticleEmitter> ();
			r = pe.AddComponent<Renderer> ();
			pe.AddComponent<ParticleSortLayerScript> ();
		});
		// All values below are after exactly one frame; the light's and radar's small negative z
		// turns read back near 360 because eulerAngles wraps into [0, 360).
		Host.Step ();
		Assert.Equal (21.1f, X (s [0]), 3);
		Assert.Equal (38f, X (s [1]), 3);
		Assert.Equal (4.198f, X (s [2]), 4);
		Assert.Equal (2f, Find ("rot").transform.eulerAngles.y, 3);
		Assert.Equal (360 - 0.018f * Mathf.Rad2Deg, Find ("light").transform.eulerAngles.z, 2);
		Assert.Equal (359f, Find ("rada").transform.eulerAngles.z, 3);
		Assert.Equal (new Vector3 (3, 4, 0), Find ("follow").transform.position);
		Assert.Equal ("Backgrounds", r.sortingLayerName);
		Assert.Equal (95, r.sortingOrder);
		Assert.Empty (errors);
	}

	[Fact]
	public void GamePlayMeshLinesAndLogViewer ()
	{
		Load ("gamePlay");
		MapController.Instance.ShowAvailableMesh ();
		Assert.NotNull (Find ("availableMesh"));
		MapController.Instance.HideAvailableMesh ();
		Assert.Null (Find ("availableMesh"));
		LineManager lines = Find ("lines").GetComponent<LineManager> ();
		Assert.Same (Find ("line1"), lines.GetLine ());
		lines.lines = new List<GameObject> ();
		Assert.Null (lines.GetLine ());
		Debug.Log ("hello");
		Host.Run (0.1f);
		Assert.Single (Output.Split ('\n'), l => l.Contains ("[log viewer] Log: hello"));
		Texture2D tex = new Texture2D ();
		Holder h = new GameObject ("h").AddComponent<Holder> ();
		h.images = new Images { logImage = tex };
		// Instantiate gives the clone its own copy of the serializable Images field but keeps the
		// Texture2D reference, a UnityEngine.Object, shared.
		Holder c = Object.Instantiate (h);
		Assert.NotSame (h.images, c.images);
		Assert.Same (tex, c.images.logImage);
		Assert.Empty (errors);
	}
}
