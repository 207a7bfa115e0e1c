// A plain stand-in for the Unity engine, which is not here: only the members the scripts in src/
// call, plus the few a host needs to play Unity's part (Engine.Frame, Input.Press, Input.Click,
// Resources.Add, Screen and Application.levels). It renders nothing and has no physics.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		public virtual string name { get; set; }
		static bool Alive(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static implicit operator bool(Object o) { return Alive(o); }
		public static bool operator ==(Object a, Object b) { return Alive(a) ? ReferenceEquals(a, b) : !Alive(b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static void Destroy(Object obj, float t = 0) { Engine.destroys.Add((obj, Time.time + t)); }
		public static void DontDestroyOnLoad(Object obj) { ((obj as Component)?.gameObject ?? (GameObject)obj).kept = true; }

		/// <summary>
		/// Only a GameObject can be cloned here, because any other Object fails the cast. Unity's
		/// Instantiate also takes a component and clones its object. There are no child objects
		/// here, so none are copied.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var from = (GameObject)original;
			var copy = new GameObject(from.name + "(Clone)") { tag = from.tag };
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (var c in from.components.Where(c => !(c is Transform)))
				copy.Attach(c.Copy());
			return copy;
		}
	}

	/// <summary>
	/// The host's side of the engine: the scene, the frame loop and what is pending in it.
	/// </summary>
	public static class Engine
	{
		public static List<GameObject> scene = new List<GameObject>();
		internal static List<(Object obj, float at)> destroys = new List<(Object, float)>();
		internal static List<(MonoBehaviour b, string name, float at)> invokes = new List<(MonoBehaviour, string, float)>();
		internal static List<Routine> routines = new List<Routine>();
		internal static int frame;

		/// <summary>Forgets the scene and every static state, for a fresh start.</summary>
		public static void Reset()
		{
			scene.Clear(); destroys.Clear(); invokes.Clear(); routines.Clear();
			Time.time = 0; Input.down.Clear(); Input.clicked = false; GUI.labels.Clear();
			PlayerPrefs.ints.Clear(); Resources.assets.Clear(); Application.Reset(); Debug.logs.Clear();
			AdmobAd.instance = null; GoogleGPGS.instance = null; TwitterSNS.instance = null; FacebookSNS.instance = null;
			foreach (var f in typeof(AdmobAdAgent).GetFields()) f.SetValue(null, null);
		}

		static IEnumerable<MonoBehaviour> Live()
		{
			return scene.ToList().SelectMany(g => g.components.OfType<MonoBehaviour>().ToList());
		}

		static void Each(string message, bool starting = false)
		{
			foreach (var b in Live())
				if (b && b.enabled && b.started != starting)
				{
					b.started = true;
					Call(b, message);
				}
		}

		/// <summary>
		/// One frame: Start where due, Update, due invokes and coroutines, LateUpdate, OnGUI and due
		/// destroys; then the frame's input is spent and the time moves on by deltaTime.
		/// </summary>
		public static void Frame()
		{
			// No FixedUpdate or physics step ever runs, unlike Unity, so Rigidbody velocity and
			// force never move anything.
			Each("Start", true);
			Each("Update");
			foreach (var i in invokes.Where(i => i.at <= Time.time).ToList())
			{
				invokes.Remove(i);
				if (i.b) Call(i.b, i.name);
			}
			foreach (var r in routines.ToList())
				if (routines.Contains(r) && r.frame < frame && (r.wait is WWW w ? w.isDone : r.at <= Time.time))
					r.Step();
			Each("LateUpdate");
			GUI.labels.Clear();
			Each("OnGUI");
			foreach (var d in destroys.Where(d => d.at <= Time.time).ToList())
			{
				destroys.Remove(d);
				Remove(d.obj);
			}
			Input.down.Clear();
			Input.clicked = false;
			Time.time += Time.deltaTime;
			frame++;
		}

		/// <summary>Runs frames for the given seconds of engine time.</summary>
		public static void Run(float seconds)
		{
			for (float end = Time.time + seconds; Time.time < end && !Application.quitting; ) Frame();
		}

		internal static void Remove(Object obj)
		{
			if (!obj) return;
			obj.destroyed = true;
			if (obj is GameObject g)
			{
				g.components.ToList().ForEach(Remove);
				scene.Remove(g);
			}
			else if (obj is Component c)
			{
				c.gameObject.components.Remove(c);
				// Removal calls OnDisable but never OnDestroy, which Unity sends to each destroyed
				// behaviour.
				if (c is MonoBehaviour b && b.enabled && c.gameObject.inScene) Call(b, "OnDisable");
			}
		}

		/// <summary>
		/// Calls the named method of target, private ones too, with arg where it takes one.
		/// </summary>
		internal static object Call(object target, string name, object arg = null)
		{
			var m = target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null) return null;
			var p = m.GetParameters();
			var args = p.Length == 0 ? null : new[] { arg == null || p[0].ParameterType.IsInstanceOfType(arg) ? arg : Convert.ChangeType(arg, p[0].ParameterType) };
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { ExceptionDispatchInfo.Throw(e.InnerException); throw; }
		}
	}

	class Routine
	{
		public MonoBehaviour owner;
		public string name;
		public IEnumerator it;
		public object wait;
		public float at;
		public int frame;

		public void Step()
		{
			if (!owner || !it.MoveNext()) { Engine.routines.Remove(this); return; }
			wait = it.Current;
			at = Time.time + ((wait as WaitForSeconds)?.seconds ?? 0);
			frame = Engine.frame;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component>();
		internal bool kept;
		internal bool inScene => Engine.scene.Contains(this);

		public GameObject(string name = "GameObject")
		{
			this.name = name;
			Engine.scene.Add(this);
			transform = AddComponent<Transform>();
		}

		public static GameObject Find(string name) { return Engine.scene.FirstOrDefault(g => g.name == name); }
		public T AddComponent<T>() where T : Component, new() { return (T)Attach(new T()); }
		public T GetComponent<T>() where T : Component { return GetComponents<T>().FirstOrDefault(); }
		public T[] GetComponents<T>() where T : Component { return components.OfType<T>().ToArray(); }
		public Rigidbody rigidbody => GetComponent<Rigidbody>();

		/// <summary>Calls the named method on each component that has one.</summary>
		public void SendMessage(string name, object arg = null)
		{
			// A message that no component takes is silently dropped, whereas Unity's SendMessage
			// by default logs an error when it finds no receiver.
			foreach (var c in components.ToList()) Engine.Call(c, name, arg);
		}

		internal Component Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
			if (c is MonoBehaviour b && inScene)
			{
				Engine.Call(b, "Awake");
				if (b.enabled && b) Engine.Call(b, "OnEnable");
			}
			return c;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public T[] GetComponents<T>() where T : Component { return gameObject.GetComponents<T>(); }
		public GUIText guiText => GetComponent<GUIText>();
		public AudioSource audio => GetComponent<AudioSource>();
		public Animation animation => GetComponent<Animation>();
		public Rigidbody rigidbody => GetComponent<Rigidbody>();

		internal Component Copy()
		{
			var c = (Component)MemberwiseClone();
			if (c is MonoBehaviour b) b.started = false;
			return c;
		}
	}

	public class MonoBehaviour : Component
	{
		bool on = true;
		internal bool started;

		/// <summary>A disabled behaviour gets no Update, LateUpdate or OnGUI.</summary>
		public bool enabled
		{
			get => on;
			set
			{
				if (on != value && gameObject.inScene) Engine.Call(this, value ? "OnEnable" : "OnDisable");
				on = value;
			}
		}

		public void Invoke(string method, float time) { Engine.invokes.Add((this, method, Time.time + time)); }
		public bool IsInvoking(string method) { return Engine.invokes.Any(i => i.b == this && i.name == method); }
		public void StartCoroutine(string method, object arg) { Begin(method, (IEnumerator)Engine.Call(this, method, arg)); }
		public void StartCoroutine(IEnumerator routine) { Begin(null, routine); }
		public void StopCoroutine(string method) { Engine.routines.RemoveAll(r => r.owner == this && r.name == method); }

		void Begin(string method, IEnumerator it)
		{
			var r = new Routine { owner = this, name = method, it = it };
			Engine.routines.Add(r);
			r.Step();
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>Downloads a URL over HTTP, through the proxy that http_proxy names.</summary>
	public class WWW
	{
		readonly Task<byte[]> download;
		public WWW(string url) { download = new HttpClient().GetByteArrayAsync(url); }
		public bool isDone => download.IsCompleted;
		public byte[] bytes => download.IsCompletedSuccessfully ? download.Result : new byte[0];
		public string error => download.Exception?.InnerException.Message;
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 forward => new Vector3(0, 0, 1);
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator *(float d, Vector3 a) { return a * d; }
		public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
		public Vector3 normalized => magnitude > 1e-5f ? this * (1 / magnitude) : zero;
		public static Vector3 Cross(Vector3 a, Vector3 b) { return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }

		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistance)
		{
			var d = target - current;
			return d.magnitude <= maxDistance ? target : current + d.normalized * maxDistance;
		}

		public override string ToString() { return $"({x:0.##}, {y:0.##}, {z:0.##})"; }
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity => new Quaternion(0, 0, 0, 1);

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y, a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			var u = new Vector3(q.x, q.y, q.z);
			var t = 2 * Vector3.Cross(u, v);
			return v + q.w * t + Vector3.Cross(u, t);
		}

		/// <summary>The rotation whose forward is forward and whose up lies toward up.</summary>
		public static Quaternion LookRotation(Vector3 forward, Vector3 up)
		{
			var f = forward.normalized;
			var r = Vector3.Cross(up, f).normalized;
			var u = Vector3.Cross(f, r);
			float m00 = r.x, m11 = u.y, m22 = f.z, s;
			if (m00 + m11 + m22 > 0)
			{
				s = (float)Math.Sqrt(1 + m00 + m11 + m22) * 2;
				return new Quaternion((u.z - f.y) / s, (f.x - r.z) / s, (r.y - u.x) / s, s / 4);
			}
			if (m00 > m11 && m00 > m22)
			{
				s = (float)Math.Sqrt(1 + m00 - m11 - m22) * 2;
				return new Quaternion(s / 4, (u.x + r.y) / s, (f.x + r.z) / s, (u.z - f.y) / s);
			}
			if (m11 > m22)
			{
				s = (float)Math.Sqrt(1 + m11 - m00 - m22) * 2;
				return new Quaternion((u.x + r.y) / s, s / 4, (f.y + u.z) / s, (f.x - r.z) / s);
			}
			s = (float)Math.Sqrt(1 + m22 - m00 - m11) * 2;
			return new Quaternion((f.x + r.z) / s, (f.y + u.z) / s, s / 4, (r.y - u.x) / s);
		}

		static float Dot(Quaternion a, Quaternion b) { return a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w; }

		public static float Angle(Quaternion a, Quaternion b)
		{
			var dot = Math.Min(Math.Abs(Dot(a, b)), 1);
			return (float)(Math.Acos(dot) * 2 * 180 / Math.PI);
		}

		/// <summary>Turns from toward to by at most maxDegrees.</summary>
		public static Quaternion RotateTowards(Quaternion from, Quaternion to, float maxDegrees)
		{
			var angle = Angle(from, to);
			if (angle <= maxDegrees) return to;
			float t = maxDegrees / angle, dot = Dot(from, to);
			if (dot < 0) { to = new Quaternion(-to.x, -to.y, -to.z, -to.w); dot = -dot; }
			double th = Math.Acos(Math.Min(dot, 1)), a = Math.Sin((1 - t) * th) / Math.Sin(th), b = Math.Sin(t * th) / Math.Sin(th);
			return new Quaternion((float)(a * from.x + b * to.x), (float)(a * from.y + b * to.y), (float)(a * from.z + b * to.z), (float)(a * from.w + b * to.w));
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 up => rotation * Vector3.up;
		public Vector3 forward => rotation * Vector3.forward;
		public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public bool Contains(float px, float py) { return px >= x && px < x + width && py >= y && py < y + height; }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color black => new Color(0, 0, 0);
		public static Color blue => new Color(0, 0, 1);
		public static Color white => new Color(1, 1, 1);
	}

	public static class Time
	{
		/// <summary>
		/// deltaTime is a fixed 0.02 s, so each Frame moves time by exactly that amount, where
		/// Unity measures each frame.
		/// </summary>
		public static float time, deltaTime = 0.02f;
	}

	public static class Mathf
	{
		public static float Min(float a, float b) { return Math.Min(a, b); }
	}

	public static class Random
	{
		static readonly System.Random rng = new System.Random();
		/// <summary>
		/// NextDouble never returns 1, whereas Unity's Random.value can return both 0 and 1.
		/// </summary>
		public static float value => (float)rng.NextDouble();
	}

	public static class Debug
	{
		/// <summary>What was logged, for the host and tests to read.</summary>
		public static List<string> logs = new List<string>();
		public static void Log(object message) { logs.Add(message + ""); Console.WriteLine(message); }
		public static void LogError(object message) { logs.Add(message + ""); Console.Error.WriteLine(message); }
	}

	public static class Screen
	{
		public static int width = 800, height = 480;
	}

	public enum KeyCode { Escape }

	/// <summary>Key, button and click input that the host gives holds for one frame.</summary>
	public static class Input
	{
		internal static HashSet<string> down = new HashSet<string>();
		internal static float clickX, clickY;
		internal static bool clicked;
		public static void Press(string keyOrButton) { down.Add(keyOrButton); }
		public static void Click(float x, float y) { clickX = x; clickY = y; clicked = true; }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key.ToString()); }
		public static bool GetButtonDown(string button) { return down.Contains(button); }
	}

	public class GUIStyle { public int fontSize; }
	public class GUISkin { public GUIStyle label = new GUIStyle(); }

	public static class GUI
	{
		public static Color contentColor = Color.white;
		public static GUISkin skin = new GUISkin();
		/// <summary>The labels drawn in this frame's OnGUI.</summary>
		public static List<(Rect rect, string text, Color color)> labels = new List<(Rect, string, Color)>();
		public static void Label(Rect rect, string text) { labels.Add((rect, text, contentColor)); }
		public static bool Button(Rect rect, string text) { return Input.clicked && rect.Contains(Input.clickX, Input.clickY); }
	}

	public class Camera : Component
	{
		public Color backgroundColor;
		/// <summary>
		/// The first camera in the scene counts as main whatever its tag, where Unity picks an
		/// enabled camera tagged MainCamera.
		/// </summary>
		public static Camera main => Engine.scene.Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c);
	}

	public class GUIText : Component { public string text; public int fontSize; }
	public class GUITexture : Component { public Rect pixelInset; }
	public class TextMesh : Component { public string text; }
	public class Collider : Component { }
	public class Collision { public GameObject gameObject; }

	public class CharacterController : Collider
	{
		/// <summary>
		/// Move and SimpleMove pass through everything and return nothing. In Unity they collide,
		/// Move returns collision flags and SimpleMove adds gravity.
		/// </summary>
		public void Move(Vector3 motion) { transform.position += motion; }
		/// <summary>Moves at speed along x and z for one frame.</summary>
		public void SimpleMove(Vector3 speed) { transform.position += new Vector3(speed.x, 0, speed.z) * Time.deltaTime; }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		/// <summary>The force added since the last physics step; there is no physics here to apply it.</summary>
		public Vector3 force;
		public void AddForce(Vector3 f) { force += f; }
	}

	public class Animation : Component
	{
		string playing;
		/// <summary>
		/// Any clip name is accepted and stays playing until the next Play. Unity plays only clips
		/// the Animation holds, and a clip that doesn't loop stops at its end.
		/// </summary>
		public void Play(string clip) { playing = clip; }
		public bool IsPlaying(string clip) { return playing == clip; }
	}

	/// <summary>
	/// Every clip lasts 1 s, where Unity takes the length from the audio asset.
	/// </summary>
	public class AudioClip : Object { public float length = 1; }

	public class AudioSource : Component
	{
		public AudioClip clip;
		public float maxDistance, volume = 1, dopplerLevel = 1, pitch = 1;
		float startedAt = float.NaN;
		/// <summary>
		/// Play ignores pitch and volume, so pitch doesn't change how long isPlaying stays true, as
		/// it does in Unity.
		/// </summary>
		public void Play() { startedAt = Time.time; }
		/// <summary>From Play until the clip's length has passed; never without a clip.</summary>
		public bool isPlaying => clip != null && Time.time >= startedAt && Time.time < startedAt + clip.length;
	}

	public static class Resources
	{
		internal static Dictionary<string, Object> assets = new Dictionary<string, Object>();

		/// <summary>Registers an asset; a GameObject so registered is a prefab, outside the scene.</summary>
		public static void Add(string name, Object asset)
		{
			assets[name] = asset;
			if (asset is GameObject g) Engine.scene.Remove(g);
		}

		public static Object Load(string name) { return assets.TryGetValue(name, out var a) ? a : null; }
	}

	public static class PlayerPrefs
	{
		internal static Dictionary<string, int> ints = new Dictionary<string, int>();
		/// <summary>
		/// Values live only in memory and Engine.Reset clears them, where Unity keeps PlayerPrefs
		/// on disk across runs.
		/// </summary>
		public static int GetInt(string key, int defaultValue = 0) { return ints.TryGetValue(key, out var v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { ints[key] = value; }
	}

	public static class Application
	{
		/// <summary>The build's level list, which the host gives.</summary>
		public static string[] levels = new string[0];
		public static string loadedLevelName;
		public static int loadedLevel;
		public static bool quitting;

		internal static void Reset() { loadedLevelName = null; loadedLevel = 0; quitting = false; }
		public static void Quit() { quitting = true; }

		/// <summary>Makes name the loaded level and removes the scene's objects but those kept.</summary>
		public static void LoadLevel(string name)
		{
			// A name missing from levels still clears the scene, with loadedLevel set to -1,
			// whereas Unity refuses to load a level that is not in the build.
			loadedLevelName = name;
			loadedLevel = Array.IndexOf(levels, name);
			Engine.scene.Where(g => !g.kept).ToList().ForEach(Engine.Remove);
		}
	}
}
