// The host side of the Unity stand-in: the loop Unity runs, which is not Unity API. The example and the tests build a
// scene with it and play it: reset, advance frames, move the pointer, press and release, press a key.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Host
	{
		public const float FrameTime = 0.02f;
		public const int ScreenWidth = 800, ScreenHeight = 480;

		internal class Timer
		{
			public MonoBehaviour owner;
			public string method;
			public IEnumerator routine;
			public float due, repeat;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Timer> timers = new List<Timer>();
		internal static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
		internal static int frame;
		internal static Vector3 pointer;
		internal static bool held, down, up, wasHeld;
		static GameObject pressed;
		internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>(), keysPressed = new HashSet<KeyCode>();
		internal static string pendingLevel;
		static string prefsFolder = AppContext.BaseDirectory;

		// What AudioSource.PlayClipAtPoint sounded, and whether Application.Quit asked the host to stop.
		public static readonly List<AudioClip> Sounded = new List<AudioClip>();
		public static bool QuitRequested;

		public static string PrefsFolder { get { return prefsFolder; } set { prefsFolder = value; PlayerPrefs.Forget(); } }

		// An empty scene with its main camera at (0, 0, -10); what the last one held counts as destroyed.
		public static void Reset()
		{
			foreach (GameObject g in objects)
				foreach (Component c in g.components) g.destroyed = c.destroyed = true;
			objects.Clear(); timers.Clear(); destroys.Clear(); touching.Clear(); Sounded.Clear(); keysPressed.Clear();
			frame = 0; held = wasHeld = false; pressed = null; pendingLevel = null; QuitRequested = false;
			Application.loadedLevelName = null;
			var camera = new GameObject("Main Camera") { tag = "MainCamera" };
			camera.AddComponent<Camera>();
			camera.transform.position = new Vector3(0, 0, -10);
		}

		// An object that stands for a prefab asset: out of frames, physics and Find; Instantiate makes scene copies.
		public static GameObject Prefab(string name) { return new GameObject(name) { isPrefab = true }; }

		public static void PointerAt(Vector3 world)
		{
			pointer = Camera.main.WorldToScreenPoint(world);
			pointer.z = 0;
		}
		public static void Press() { held = true; }
		public static void Release() { held = false; }
		public static void PressKey(KeyCode key) { keysPressed.Add(key); }

		public static void Frame(int count = 1)
		{
			for (int i = 0; i < count; i++) Step();
		}

		internal static IEnumerable<GameObject> Live() { return objects.Where(g => g.TakesPart).ToArray(); }
		internal static MonoBehaviour[] Scripts() { return Live().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray(); }
		internal static Collider2D[] Colliders() { return Live().SelectMany(g => g.components.OfType<Collider2D>()).Where(c => c.enabled).ToArray(); }
		static bool Alive(MonoBehaviour mb) { return !mb.destroyed && mb.gameObject.TakesPart; }

		internal static void Broadcast(GameObject go, string message, object arg, bool enabledOnly)
		{
			foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray())
				if (mb.awoken && (!enabledOnly || mb.enabled)) mb.Call(message, arg);
			if (enabledOnly)
				foreach (Transform child in go.transform.children.ToArray())
					if (child.gameObject.activeSelf) Broadcast(child.gameObject, message, arg, true);
		}

		static void Step()
		{
			frame++;
			down = held && !wasHeld;
			up = !held && wasHeld;
			wasHeld = held;
			keysDown = keysPressed;
			keysPressed = new HashSet<KeyCode>();

			foreach (MonoBehaviour mb in Scripts())
				if (!mb.awoken && Alive(mb)) mb.Awaken();
			foreach (MonoBehaviour mb in Scripts())
				if (!mb.started && mb.awoken && mb.enabled && Alive(mb)) { mb.started = true; mb.Call("Start"); }

			if (down)
			{
				Vector3 world = Camera.main.ScreenToWorldPoint(pointer);
				Collider2D hit = Colliders().Where(c => c.bounds.Contains(world)).OrderBy(c => c.transform.position.z)
					.ThenByDescending(c => c.renderer == null ? 0 : c.renderer.sortingOrder).FirstOrDefault();
				pressed = hit == null ? null : hit.gameObject;
				if (pressed != null) Broadcast(pressed, "OnMouseDown", null, false);
			}
			else if (held && pressed != null) Broadcast(pressed, "OnMouseDrag", null, false);
			if (up && pressed != null) Broadcast(pressed, "OnMouseUp", null, false);
			if (!held) pressed = null;

			foreach (MonoBehaviour mb in Scripts())
				if (mb.started && mb.enabled && Alive(mb)) mb.Call("Update");

			foreach (Timer t in timers.ToArray())
			{
				if (t.due > Time.time + 0.001f) continue;
				if (t.owner.destroyed || t.routine != null && !Alive(t.owner)) { timers.Remove(t); continue; }
				if (t.routine != null) { timers.Remove(t); Resume(t); continue; }
				if (t.repeat > 0) t.due += t.repeat; else timers.Remove(t);
				t.owner.Call(t.method);
			}

			// Here any two overlapping enabled colliders on different objects get trigger
			// messages, after Update, whether isTrigger is set or not and with no Rigidbody2D.
			// Unity needs a Rigidbody2D, sends collision messages for non-trigger pairs, and
			// handles this in its physics step before Update.
			Collider2D[] colliders = Colliders();
			var now = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < colliders.Length; i++)
				for (int j = i + 1; j < colliders.Length; j++)
				{
					Collider2D a = colliders[i], b = colliders[j];
					if (a.gameObject == b.gameObject || !a.Overlaps(b)) continue;
					var pair = a.id < b.id ? (a, b) : (b, a);
					now.Add(pair);
					string message = touching.Contains(pair) ? "OnTriggerStay2D" : "OnTriggerEnter2D";
					Broadcast(a.gameObject, message, b, false);
					Broadcast(b.gameObject, message, a, false);
				}
			foreach (var pair in touching.Where(p => !now.Contains(p)).ToArray())
			{
				if (!pair.Item1.gameObject.destroyed) Broadcast(pair.Item1.gameObject, "OnTriggerExit2D", pair.Item2, false);
				if (!pair.Item2.gameObject.destroyed) Broadcast(pair.Item2.gameObject, "OnTriggerExit2D", pair.Item1, false);
			}
			touching = now;

			// End of frame: timed and plain Destroy, then a level load.
			while (true)
			{
				var due = destroys.Where(d => d.Value <= Time.time + 0.001f).ToArray();
				if (due.Length == 0 && pendingLevel == null) break;
				foreach (var d in due) { destroys.Remove(d); DestroyNow(d.Key); }
				if (due.Length == 0)
				{
					Application.loadedLevelName = pendingLevel;
					pendingLevel = null;
					foreach (GameObject g in objects.Where(g => !g.isPrefab && !g.keep && g.transform.parent == null).ToArray()) DestroyNow(g);
				}
			}
		}

		// Runs a coroutine up to its next yield: WaitForSeconds waits on the clock, anything else a frame.
		internal static void Resume(Timer t)
		{
			if (!t.routine.MoveNext()) return;
			var wait = t.routine.Current as WaitForSeconds;
			t.due = Time.time + (wait == null ? 0.01f : wait.seconds);
			timers.Add(t);
		}

		static void DestroyNow(Object o)
		{
			if (o is null || o.destroyed) return;
			var c = o as Component;
			if (c != null)
			{
				if (c is Transform) return;
				var mb = c as MonoBehaviour;
				// Destroying a single script here calls OnDestroy without OnDisable, while Unity
				// calls OnDisable first on an enabled script of an active object.
				if (mb != null && mb.awoken) mb.Call("OnDestroy");
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				return;
			}
			var go = (GameObject)o;
			foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
			if (go.TakesPart) Broadcast(go, "OnDisable", null, true);
			Broadcast(go, "OnDestroy", null, false);
			go.destroyed = true;
			foreach (Component part in go.components) part.destroyed = true;
			go.transform.SetParent(null);
			objects.Remove(go);
		}
	}
}
