// Plain stand-in of the engine components the scripts call: Camera, renderers, colliders and
// Physics2D, audio, Animator, particles and asset types. Nothing is drawn or played: each records
// what it is told.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;

		public static Camera main {
			get {
				// This takes the camera of whichever object the tag search finds, enabled or not;
				// Unity's Camera.main looks only at enabled cameras tagged MainCamera.
				GameObject go = GameObject.FindGameObjectWithTag ("MainCamera");
				return go != null ? go.GetComponent<Camera> () : null;
			}
		}

		/// <summary>An orthographic camera: Screen.height pixels span twice orthographicSize.</summary>
		public Vector3 ScreenToWorldPoint (Vector3 position)
		{
			float unit = 2f * orthographicSize / Screen.height;
			Vector3 c = transform.position;
			return new Vector3 (c.x + (position.x - Screen.width / 2f) * unit, c.y + (position.y - Screen.height / 2f) * unit, c.z + position.z);
		}

		public Vector3 WorldToScreenPoint (Vector3 position)
		{
			float unit = 2f * orthographicSize / Screen.height;
			Vector3 c = transform.position;
			return new Vector3 (Screen.width / 2f + (position.x - c.x) / unit, Screen.height / 2f + (position.y - c.y) / unit, position.z - c.z);
		}
	}

	[System.Serializable]
	public class Material
	{
		public Color color = Color.white;
	}

	public class Renderer : Behaviour
	{
		public Material material = new Material ();
		public string sortingLayerName = "Default";
		public int sortingOrder;
	}

	public class Sprite : Object
	{
		public Sprite (string name)
		{
			this.name = name;
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}

	public class Collider : Behaviour
	{
	}

	public abstract class Collider2D : Behaviour
	{
		public bool isTrigger;

		internal Vector2 center { get { return transform.position; } }

		/// <summary>Whether a circle at point touches this shape (scale applied, rotation ignored).</summary>
		internal abstract bool Hits (Vector2 point, float radius);

		internal static bool Overlap (Collider2D a, Collider2D b)
		{
			CircleCollider2D circle = a as CircleCollider2D ?? b as CircleCollider2D;
			if (circle != null) {
				return (circle == a ? b : a).Hits (circle.center, circle.worldRadius);
			}
			Vector2 ha = ((BoxCollider2D)a).half, hb = ((BoxCollider2D)b).half, d = a.center - b.center;
			return Mathf.Abs (d.x) <= ha.x + hb.x && Mathf.Abs (d.y) <= ha.y + hb.y;
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one;

		internal Vector2 half {
			get {
				Vector3 s = transform.lossyScale;
				return new Vector2 (Mathf.Abs (size.x * s.x) / 2, Mathf.Abs (size.y * s.y) / 2);
			}
		}

		internal override bool Hits (Vector2 point, float radius)
		{
			Vector2 c = center, h = half;
			Vector2 nearest = new Vector2 (Mathf.Clamp (point.x, c.x - h.x, c.x + h.x), Mathf.Clamp (point.y, c.y - h.y, c.y + h.y));
			return Vector2.Distance (point, nearest) <= radius;
		}
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;

		internal float worldRadius {
			get {
				Vector3 s = transform.lossyScale;
				return radius * Mathf.Max (Mathf.Abs (s.x), Mathf.Abs (s.y));
			}
		}

		internal override bool Hits (Vector2 point, float radius)
		{
			return Vector2.Distance (point, center) <= worldRadius + radius;
		}
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;

		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	/// <summary>Casts test the shapes at the origin only: the scripts cast with a zero direction.</summary>
	public static class Physics2D
	{
		public static RaycastHit2D CircleCast (Vector2 origin, float radius, Vector2 direction, float distance, int layerMask)
		{
			// This returns the first hit in scene order, or a default hit with a null collider;
			// Unity returns the hit nearest along the cast.
			return CircleCastAll (origin, radius, direction, distance, layerMask).FirstOrDefault ();
		}

		public static RaycastHit2D[] CircleCastAll (Vector2 origin, float radius, Vector2 direction, float distance, int layerMask)
		{
			return Host.Colliders (origin, radius, layerMask).Select (c => new RaycastHit2D { collider = c }).ToArray ();
		}
	}

	public static class LayerMask
	{
		static readonly List<string> names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };

		/// <summary>A name not met before gets the next free layer, so the same name always gives the same index.</summary>
		public static int NameToLayer (string layerName)
		{
			// As in the engine, a MonoBehaviour's constructor or field initializer may not ask for layers.
			if (new System.Diagnostics.StackTrace ().GetFrames ().Any (f => f.GetMethod () is System.Reflection.ConstructorInfo c && typeof(MonoBehaviour).IsAssignableFrom (c.DeclaringType))) {
				throw new System.InvalidOperationException ("NameToLayer can't be called from a MonoBehaviour constructor or field initializer; call it in Awake or Start.");
			}
			// An unknown name becomes a new layer here, whereas Unity gives -1 for a layer name
			// that is not defined.
			if (!names.Contains (layerName)) {
				names.Add (layerName);
			}
			return names.IndexOf (layerName);
		}
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1f;

		public bool isPlaying { get; private set; }

		public void Play ()
		{
			// isPlaying stays true from here on in this stub, since no clip is played; in Unity it
			// turns false when the clip ends or is stopped.
			isPlaying = true;
		}
	}

	public class Animator : Behaviour
	{
		public List<string> triggers = new List<string> ();

		public void SetTrigger (string name)
		{
			triggers.Add (name);
		}
	}

	public class ParticleSystem : Component
	{
		[SerializeField] bool emissionEnabled = true;
		[SerializeField] float emissionRate = 10f;

		public EmissionModule emission { get { return new EmissionModule (this); } }

		public struct EmissionModule
		{
			readonly ParticleSystem system;

			internal EmissionModule (ParticleSystem system)
			{
				this.system = system;
			}

			public bool enabled { get { return system.emissionEnabled; } set { system.emissionEnabled = value; } }

			public MinMaxCurve rate { get { return new MinMaxCurve { constantMax = system.emissionRate }; } set { system.emissionRate = value.constantMax; } }
		}

		public struct MinMaxCurve
		{
			public float constantMax;
		}
	}

	public class ParticleEmitter : Component
	{
	}

	public class Texture2D : Object
	{
	}

	public class GUISkin : ScriptableObject
	{
	}
}
