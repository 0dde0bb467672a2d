// Stand-in for Unity 4's built-in components: sprites, renderers, 2D colliders and raycasts, an orthographic camera,
// sound sources, animators and particle systems. Bookkeeping only: nothing is drawn or heard. Not Unity.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	// A blank placeholder with a name, a size in world units and a pivot (0..1, the centre by default).
	public class Sprite : Object
	{
		public readonly Bounds bounds;
		public Sprite(string name, float width, float height, float pivotX = 0.5f, float pivotY = 0.5f)
		{
			this.name = name;
			bounds = new Bounds(new Vector3((0.5f - pivotX) * width, (0.5f - pivotY) * height, 0), new Vector3(width, height, 0));
		}
	}

	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
		public int sortingOrder;
		public string sortingLayerName = "Default";
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;

		// The sprite's world box; rotation is ignored.
		public Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				return new Bounds(transform.position + Vector3.Scale(s, sprite.bounds.center), Vector3.Scale(s, sprite.bounds.size));
			}
		}
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
		public Vector2 size = new Vector2(1, 1), offset;

		// The world box from the transform, the collider's size and the world scale; rotation is ignored.
		public Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				return new Bounds(transform.position + Vector3.Scale(s, offset), new Vector3(Math.Abs(s.x * size.x), Math.Abs(s.y * size.y), 0));
			}
		}

		internal bool Overlaps(Collider2D other)
		{
			Bounds a = bounds, b = other.bounds;
			return a.min.x < b.max.x && b.min.x < a.max.x && a.min.y < b.max.y && b.min.y < a.max.y;
		}
	}

	// Its size is taken from the object's sprite, else 1 x 1.
	public class BoxCollider2D : Collider2D
	{
		internal override void OnAdded()
		{
			SpriteRenderer sr = GetComponent<SpriteRenderer>();
			if (sr != null && sr.sprite != null)
			{
				size = sr.sprite.bounds.size;
				offset = sr.sprite.bounds.center;
			}
		}
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
	}

	public static class Physics2D
	{
		// The hits are the colliders that hold the origin.
		public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance)
		{
			return Host.Colliders().Where(c => c.bounds.Contains(origin)).Select(c => new RaycastHit2D { collider = c }).ToArray();
		}
	}

	// Orthographic: screen pixels map to the world through the camera's position, size and the screen size.
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public float aspect = (float)Host.ScreenWidth / Host.ScreenHeight;

		public static Camera main
		{
			get { return Host.Live().Where(g => g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
		}

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x / Host.ScreenWidth * 2 - 1) * orthographicSize * aspect,
				c.y + (p.y / Host.ScreenHeight * 2 - 1) * orthographicSize, c.z + p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(((p.x - c.x) / (orthographicSize * aspect) + 1) / 2 * Host.ScreenWidth,
				((p.y - c.y) / orthographicSize + 1) / 2 * Host.ScreenHeight, p.z - c.z);
		}
	}

	public class AudioClip : Object
	{
		public readonly float length;
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	// Plays nothing: it is playing from Play until the clip's length has run, or Stop or Pause.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		bool playing;
		float startTime;

		public bool isPlaying { get { return playing && clip != null && Time.time - startTime < clip.length; } }
		public void Play() { playing = true; startTime = Time.time; }
		public void Stop() { playing = false; }
		public void Pause() { playing = false; }

		// The host reads what sounded from Host.Sounded.
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { Host.Sounded.Add(clip); }
	}

	public class Animator : Behaviour
	{
		Dictionary<string, int> values = new Dictionary<string, int>();
		public float speed = 1;
		public void SetInteger(string name, int value) { values[name] = value; }
		public int GetInteger(string name) { int v; return values.TryGetValue(name, out v) ? v : 0; }
	}

	public class ParticleSystem : Component
	{
		public Color startColor = Color.white;
		public float startSize = 1;
	}
}
