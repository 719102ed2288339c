// Stand-in for the Unity engine's object model: Object, GameObject, Component, Behaviour,
// MonoBehaviour and Transform. Message methods (Awake, OnEnable, Start, Update, ...) are found by
// name and called as Unity calls them; Host runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }
		public HideFlags hideFlags { get; set; }

		/// <summary>A destroyed object equals null, as in Unity.</summary>
		public static bool operator ==(Object a, Object b)
		{
			bool an = (object)a == null || a.destroyed, bn = (object)b == null || b.destroyed;
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static implicit operator bool(Object o) { return o != null; }

		/// <summary>Takes effect at the end of the frame, or once t seconds have passed.</summary>
		public static void Destroy(Object obj, float t = 0)
		{
			if (obj != null)
				Host.destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		public static Object Instantiate(Object original) { return Host.Clone(original, null); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Host.Clone(original, new KeyValuePair<Vector3, Quaternion>(position, rotation));
		}

		public static void DontDestroyOnLoad(Object target)
		{
			// Marks the object even when it has a parent, while Unity honours this only for root
			// objects.
			GameObject go = target as GameObject ?? ((Component)target).gameObject;
			go.kept = true;
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			// Only components are searched, so asking for GameObject gives null here, while Unity
			// returns an active GameObject.
			return Host.objects.Where(o => o.live).SelectMany(o => o.components).OfType<T>().FirstOrDefault();
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeFlag = true, kept, asset;
		readonly Transform t;

		/// <summary>
		/// Takes any string, while Unity throws when a tag that is not defined in the project is
		/// set.
		/// </summary>
		public string tag = "Untagged";

		public GameObject() : this("New Game Object") { }

		public GameObject(string name) : this(name, false) { }

		internal GameObject(string name, bool asset)
		{
			this.name = name;
			this.asset = asset;
			t = new Transform();
			t.gameObject = this;
			components.Add(t);
			if (!asset)
				Host.objects.Add(this);
		}

		public Transform transform { get { return t; } }
		public bool activeSelf { get { return activeFlag; } }
		internal bool activeInHierarchy { get { return activeFlag && !destroyed && (t.parentT == null || t.parentT.gameObject.activeInHierarchy); } }

		/// <summary>In the running scene and active: such an object gets its messages.</summary>
		internal bool live { get { return !asset && activeInHierarchy; } }

		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			activeFlag = value;
			if (activeInHierarchy != was)
				Host.Propagate(this, !was);
		}

		public T AddComponent<T>() where T : Component
		{
			T c = (T)Activator.CreateInstance(typeof(T));
			c.gameObject = this;
			components.Add(c);
			if (live)
				Host.Wake(c);
			return c;
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

		public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }

		/// <summary>Active objects only, depth first, this one included.</summary>
		public T[] GetComponentsInChildren<T>()
		{
			List<T> found = new List<T>();
			Collect(this, found);
			return found.ToArray();
		}

		static void Collect<T>(GameObject go, List<T> found)
		{
			if (!go.activeInHierarchy)
				return;
			found.AddRange(go.components.OfType<T>());
			foreach (Transform c in go.t.children)
				Collect(c.gameObject, found);
		}

		public T GetComponentInParent<T>()
		{
			for (Transform p = t; p != null; p = p.parentT)
			{
				T c = p.gameObject.GetComponent<T>();
				if (c != null)
					return c;
			}
			return default(T);
		}

		public bool CompareTag(string tag) { return this.tag == tag; }

		/// <summary>Calls the named method, private too, on each script of this object, enabled or not.</summary>
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			// The options argument is never read, so a missing receiver passes silently, where
			// Unity with RequireReceiver logs an error. The object's active state is not checked
			// either, while Unity sends no message to an inactive object.
			foreach (MonoBehaviour m in components.OfType<MonoBehaviour>().ToArray())
				m.Call(methodName, value);
		}

		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
	}

	public class Component : Object
	{
		internal bool awoken, started;

		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
		public T GetComponentInParent<T>() { return gameObject.GetComponentInParent<T>(); }
		public bool CompareTag(string tag) { return gameObject.CompareTag(tag); }

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			gameObject.SendMessage(methodName, value, options);
		}
	}

	public class Behaviour : Component
	{
		internal bool enabledFlag = true;

		/// <summary>Turning it on or off calls OnEnable or OnDisable once the object is awake and active.</summary>
		public bool enabled
		{
			get { return enabledFlag; }
			set
			{
				if (enabledFlag == value)
					return;
				enabledFlag = value;
				MonoBehaviour m = this as MonoBehaviour;
				if (m != null && awoken && gameObject.live)
					m.Call(value ? "OnEnable" : "OnDisable", null);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		static readonly Dictionary<KeyValuePair<Type, string>, System.Reflection.MethodInfo> methods =
			new Dictionary<KeyValuePair<Type, string>, System.Reflection.MethodInfo>();

		internal System.Reflection.MethodInfo Find(string name)
		{
			KeyValuePair<Type, string> key = new KeyValuePair<Type, string>(GetType(), name);
			System.Reflection.MethodInfo m;
			if (!methods.TryGetValue(key, out m))
			{
				for (Type t = GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
					m = t.GetMethods(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public |
						System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
				methods[key] = m;
			}
			return m;
		}

		/// <summary>Calls the named method when the script has one, with the argument when it takes one.</summary>
		internal object Call(string name, object arg)
		{
			System.Reflection.MethodInfo m = Find(name);
			if (m == null)
				return null;
			// An exception from the script reaches the caller with its original stack, while Unity
			// logs such an exception and goes on with the frame.
			try
			{
				return m.Invoke(this, m.GetParameters().Length == 0 ? null : new object[] { arg });
			}
			catch (System.Reflection.TargetInvocationException e)
			{
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				throw;
			}
		}

		public Coroutine StartCoroutine(IEnumerator routine) { return Host.Run(this, routine, null); }

		public Coroutine StartCoroutine(string methodName) { return Host.Run(this, (IEnumerator)Call(methodName, null), methodName); }

		public void StopCoroutine(string methodName) { Host.routines.RemoveAll(r => r.owner == this && r.name == methodName); }

		public void Invoke(string methodName, float time)
		{
			Host.invokes.Add(new KeyValuePair<MonoBehaviour, KeyValuePair<string, float>>(this, new KeyValuePair<string, float>(methodName, Time.time + time)));
		}
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform parentT;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		/// <summary>Setting it keeps the world pose.</summary>
		public Transform parent
		{
			get { return parentT; }
			set
			{
				bool was = gameObject.activeInHierarchy;
				Vector3 p = position;
				Quaternion r = rotation;
				if (parentT != null)
					parentT.children.Remove(this);
				parentT = value;
				if (value != null)
					value.children.Add(this);
				// Only position and rotation are put back and localScale stays as it was, while
				// Unity also adjusts it to keep the world scale.
				position = p;
				rotation = r;
				if (gameObject.activeInHierarchy != was)
					Host.Propagate(gameObject, !was);
			}
		}

		public Vector3 position
		{
			get { return parentT == null ? localPosition : parentT.TransformPoint(localPosition); }
			set { localPosition = parentT == null ? value : parentT.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return parentT == null ? localRotation : parentT.rotation * localRotation; }
			set { localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }
		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index) { return children[index]; }

		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 r = localRotation * Vector3.Scale(localScale, p) + localPosition;
			return parentT == null ? r : parentT.TransformPoint(r);
		}

		internal Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 l = parentT == null ? p : parentT.InverseTransformPoint(p);
			return Unscale(Quaternion.Inverse(localRotation) * (l - localPosition));
		}

		public Vector3 TransformDirection(Vector3 d) { return rotation * d; }

		public Vector3 InverseTransformVector(Vector3 v)
		{
			Vector3 l = parentT == null ? v : parentT.InverseTransformVector(v);
			return Unscale(Quaternion.Inverse(localRotation) * l);
		}

		Vector3 Unscale(Vector3 v) { return new Vector3(v.x / localScale.x, v.y / localScale.y, v.z / localScale.z); }

		/// <summary>Turns about the object's own axes.</summary>
		public void Rotate(Vector3 eulers) { localRotation = localRotation * Quaternion.Euler(eulers); }
		public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }

		/// <summary>Moves along the object's own axes.</summary>
		public void Translate(Vector3 translation) { position += TransformDirection(translation); }
		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }

		public void LookAt(Vector3 worldPosition, Vector3 worldUp)
		{
			Vector3 d = worldPosition - position;
			if (d.magnitude > 1e-5f)
				rotation = Quaternion.LookRotation(d, worldUp);
		}

		public void LookAt(Vector3 worldPosition) { LookAt(worldPosition, Vector3.up); }
	}
}
