// Stand-in for the Unity engine's host: it runs the frames of the running scene and does what
// the engine and the player would do around the scripts: input, gamepads, resources, wheel
// contact, trigger and collision contacts, and a reset of the whole stand-in between runs.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using InControl;

namespace UnityEngine
{
	/// <summary>
	/// Drives the scene frame by frame. Each Step runs pending Start calls, then one FixedUpdate
	/// with body motion and queued contacts, then Update, due coroutines and Invoke timers, and
	/// last the timed destroys and level unloads. Unlike Unity, which runs zero or several fixed
	/// steps per frame depending on elapsed time, every frame here is exactly one fixed step, or
	/// none while timeScale is 0.
	/// </summary>
	public static class Host
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Routine> routines = new List<Routine>();
		internal static readonly List<KeyValuePair<MonoBehaviour, KeyValuePair<string, float>>> invokes = new List<KeyValuePair<MonoBehaviour, KeyValuePair<string, float>>>();
		internal static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>(System.StringComparer.OrdinalIgnoreCase);
		static readonly List<System.Action> contacts = new List<System.Action>();
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static readonly HashSet<object> held = new HashSet<object>();
		internal static HashSet<object> down = new HashSet<object>(), up = new HashSet<object>(), before = new HashSet<object>();
		internal static bool inFixed, levelLoad;
		static int frame, fixedStep;

		/// <summary>The objects of the running scene.</summary>
		public static IEnumerable<GameObject> Scene { get { return objects.Where(o => !o.destroyed).ToArray(); } }

		/// <summary>Destroys the scene and sets time, input, pads, resources and engine settings back.</summary>
		public static void Reset()
		{
			foreach (GameObject o in objects)
			{
				o.destroyed = true;
				o.components.ForEach(c => c.destroyed = true);
			}
			objects.Clear();
			routines.Clear();
			invokes.Clear();
			destroys.Clear();
			contacts.Clear();
			resources.Clear();
			axes.Clear();
			held.Clear();
			down.Clear();
			up.Clear();
			before.Clear();
			InputManager.Devices.Clear();
			levelLoad = inFixed = false;
			frame = fixedStep = 0;
			Time.time = 0;
			Time.timeScale = 1;
			Physics.gravity = new Vector3(0, -9.81f, 0);
			AudioListener.pause = false;
			Application.loadedLevelName = string.Empty;
			Random.rng = new System.Random(0);
			I2.Loc.LocalizationManager.CurrentLanguage = null;
		}

		public static void Press(KeyCode key) { held.Add(key); }
		public static void Release(KeyCode key) { held.Remove(key); }
		public static void Press(string button) { held.Add(button); }
		public static void Release(string button) { held.Remove(button); }
		public static void SetAxis(string axis, float value) { axes[axis] = value; }

		/// <summary>Attaches a new gamepad after those already attached.</summary>
		public static InputDevice AttachPad()
		{
			InputDevice d = new InputDevice();
			InputManager.Devices.Add(d);
			return d;
		}

		public static void Set(InputControl control, float value) { control.Value = value; }

		/// <summary>
		/// Registers an asset: it leaves the running scene, active, and Instantiate brings active copies in.
		/// An object built inactive had no Awake yet, so its copies are the first to wake.
		/// </summary>
		public static void Register(string path, Object asset)
		{
			GameObject go = asset as GameObject;
			if (go != null)
			{
				foreach (GameObject o in Tree(go))
				{
					o.asset = true;
					objects.Remove(o);
				}
				go.activeFlag = true;
			}
			resources[path] = asset;
		}

		/// <summary>Sets the contact of every wheel collider under the object.</summary>
		public static void Ground(Component root, bool grounded)
		{
			foreach (GameObject o in Tree(root.gameObject))
				foreach (WheelCollider w in o.components.OfType<WheelCollider>())
					w.isGrounded = grounded;
		}

		/// <summary>Contacts come in the next frame's physics step, after FixedUpdate, as the engine sends them.</summary>
		public static void Trigger(Component receiver, Collider other) { contacts.Add(() => Send(receiver, "OnTriggerEnter", other)); }
		public static void Collide(Component receiver, Collider other) { contacts.Add(() => Send(receiver, "OnCollisionEnter", new Collision(other))); }

		static void Send(Component receiver, string message, object arg)
		{
			if (receiver != null && receiver.gameObject.live)
				foreach (MonoBehaviour m in receiver.gameObject.components.OfType<MonoBehaviour>().ToArray())
					m.Call(message, arg);
		}

		public static void Seconds(float seconds) { Step((int)System.Math.Round(seconds / Time.fixedDeltaTime)); }

		/// <summary>Runs frames: a fixed step with its contacts (when time runs), Update, coroutines and timers, then destroys and level loads.</summary>
		public static void Step(int frames = 1)
		{
			for (int i = 0; i < frames; i++)
			{
				frame++;
				Time.time += Time.deltaTime;
				down = new HashSet<object>(held.Except(before));
				up = new HashSet<object>(before.Except(held));
				before = new HashSet<object>(held);

				Starts();
				if (Time.timeScale > 0)
				{
					inFixed = true;
					Each("FixedUpdate");
					foreach (Rigidbody r in Live().OfType<Rigidbody>())
						r.Move();
					System.Action[] now = contacts.ToArray();
					contacts.Clear();
					foreach (System.Action contact in now)
						contact();
					fixedStep++;
					Resume(r => r.wait is WaitForFixedUpdate && r.step < fixedStep);
					inFixed = false;
					Starts();
				}
				Each("Update");
				Resume(r => r.wait is WaitForSeconds ? Time.time >= r.until - 1e-4f : !(r.wait is WaitForFixedUpdate) && r.frame < frame);
				foreach (var inv in invokes.ToArray())
					if (Time.time >= inv.Value.Value - 1e-4f)
					{
						invokes.Remove(inv);
						if (inv.Key != null)
							inv.Key.Call(inv.Value.Key, null);
					}
				EndOfFrame();
			}
		}

		static IEnumerable<Component> Live()
		{
			return objects.ToArray().SelectMany(o => o.components.ToArray()).Where(c => c.gameObject.live && !c.destroyed);
		}

		static void Starts()
		{
			foreach (MonoBehaviour m in Live().OfType<MonoBehaviour>())
				if (!m.started && m.enabled && m.gameObject.live)
				{
					m.started = true;
					m.Call("Start", null);
				}
		}

		static void Each(string message)
		{
			foreach (MonoBehaviour m in Live().OfType<MonoBehaviour>())
				if (m.started && m.enabled && m.gameObject.live && !m.destroyed)
					m.Call(message, null);
		}

		static void EndOfFrame()
		{
			foreach (var d in destroys.ToArray())
				if (Time.time >= d.Value - 1e-4f)
				{
					destroys.Remove(d);
					Kill(d.Key);
				}
			if (levelLoad)
			{
				levelLoad = false;
				foreach (GameObject o in objects.ToArray())
					if (o.transform.parent == null && !o.kept)
						Kill(o);
			}
		}

		static void Kill(Object o)
		{
			if (o.destroyed)
				return;
			GameObject go = o as GameObject;
			Component c = o as Component;
			if (go != null)
			{
				if (go.transform.parentT != null)
					go.transform.parentT.children.Remove(go.transform);
				foreach (GameObject x in Tree(go).Reverse())
				{
					foreach (Component k in x.components.ToArray())
						End(k);
					x.destroyed = true;
					objects.Remove(x);
				}
			}
			else if (c != null && !(c is Transform))
			{
				End(c);
				c.gameObject.components.Remove(c);
			}
			else if (c == null)
				o.destroyed = true;
		}

		static void End(Component c)
		{
			MonoBehaviour m = c as MonoBehaviour;
			if (m != null && m.awoken)
			{
				if (m.enabled && m.gameObject.live)
					m.Call("OnDisable", null);
				m.Call("OnDestroy", null);
			}
			routines.RemoveAll(r => r.owner == c);
			c.destroyed = true;
		}

		internal static IEnumerable<GameObject> Tree(GameObject go)
		{
			yield return go;
			foreach (Transform t in go.transform.children.ToArray())
				foreach (GameObject o in Tree(t.gameObject))
					yield return o;
		}

		/// <summary>Awake (once) and OnEnable for a component whose object is live.</summary>
		internal static void Wake(Component c)
		{
			MonoBehaviour m = c as MonoBehaviour;
			if (m == null)
				return;
			if (!m.awoken)
			{
				m.awoken = true;
				m.Call("Awake", null);
			}
			if (m.enabled && m.gameObject.live)
				m.Call("OnEnable", null);
		}

		/// <summary>Wakes or disables the scripts of an object and its active children whose activity changed.</summary>
		internal static void Propagate(GameObject go, bool on)
		{
			if (go.asset)
				return;
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour m = c as MonoBehaviour;
				if (on)
					Wake(c);
				else if (m != null)
				{
					if (m.awoken && m.enabled)
						m.Call("OnDisable", null);
					routines.RemoveAll(r => r.owner == m);
				}
			}
			foreach (Transform t in go.transform.children.ToArray())
				if (t.gameObject.activeSelf)
					Propagate(t.gameObject, on);
		}

		internal class Routine
		{
			public MonoBehaviour owner;
			public string name;
			public IEnumerator e;
			public object wait;
			public float until;
			public int frame, step;
		}

		internal static Coroutine Run(MonoBehaviour owner, IEnumerator e, string name)
		{
			if (!owner.gameObject.live)
				return null;
			Routine r = new Routine { owner = owner, e = e, name = name };
			routines.Add(r);
			Advance(r);
			return new Coroutine();
		}

		static void Advance(Routine r)
		{
			if (!r.e.MoveNext())
			{
				routines.Remove(r);
				return;
			}
			r.wait = r.e.Current;
			r.frame = frame;
			r.step = fixedStep;
			WaitForSeconds w = r.wait as WaitForSeconds;
			if (w != null)
				r.until = Time.time + w.seconds;
		}

		static void Resume(System.Func<Routine, bool> due)
		{
			foreach (Routine r in routines.ToArray())
				if (routines.Contains(r) && due(r))
					Advance(r);
		}

		/// <summary>Deep-copies an object with its children and components; references into the copied tree point at the copies.</summary>
		internal static Object Clone(Object original, KeyValuePair<Vector3, Quaternion>? pose)
		{
			GameObject src = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = Copy(src, map);
			copy.name = src.name + "(Clone)";
			copy.transform.localPosition = pose.HasValue ? pose.Value.Key : src.transform.position;
			copy.transform.localRotation = pose.HasValue ? pose.Value.Value : src.transform.rotation;
			foreach (var pair in map)
			{
				Component from = pair.Key as Component;
				if (from == null || from is Transform)
					continue;
				// Copies every instance field, private ones included, unlike Unity, which copies
				// only serialized fields and leaves the others at their defaults.
				for (System.Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						f.SetValue(pair.Value, Map(f.GetValue(from), map));
				Behaviour b = from as Behaviour;
				if (b != null)
					((Behaviour)pair.Value).enabledFlag = b.enabledFlag;
			}
			foreach (GameObject o in Tree(copy))
			{
				o.asset = false;
				objects.Add(o);
			}
			if (copy.activeInHierarchy)
				Propagate(copy, true);
			Object result;
			return map.TryGetValue(original, out result) ? result : copy;
		}

		static GameObject Copy(GameObject src, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(src.name, true);
			go.tag = src.tag;
			go.activeFlag = src.activeFlag;
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localRotation = src.transform.localRotation;
			go.transform.localScale = src.transform.localScale;
			map[src] = go;
			map[src.transform] = go.transform;
			foreach (Component c in src.components)
				if (!(c is Transform))
				{
					Component n = (Component)System.Activator.CreateInstance(c.GetType());
					n.gameObject = go;
					go.components.Add(n);
					map[c] = n;
				}
			foreach (Transform t in src.transform.children)
			{
				Transform ct = Copy(t.gameObject, map).transform;
				ct.parentT = go.transform;
				go.transform.children.Add(ct);
			}
			return go;
		}

		static object Map(object v, Dictionary<Object, Object> map)
		{
			Object o = v as Object;
			Object m;
			if ((object)o != null)
				return map.TryGetValue(o, out m) ? m : o;
			System.Array a = v as System.Array;
			if (a != null && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
			{
				System.Array n = (System.Array)a.Clone();
				for (int i = 0; i < n.Length; i++)
					n.SetValue(Map(n.GetValue(i), map), i);
				return n;
			}
			// Other values, such as lists or arrays of plain values, stay shared between original
			// and copy, unlike Unity, which gives the copy its own serialized lists and arrays.
			return v;
		}
	}
}
