// Stand-in for the Unity engine's built-in components and assets: physics (Rigidbody, colliders,
// Collision; no gravity and no contact detection), audio, rendering, cameras and animation. They
// keep what the scripts set and let it be read back; nothing is rendered or heard.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public Vector3 centerOfMass;
		public bool isKinematic;

		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }

		/// <summary>Forces change velocity by force / mass x step, with a mass of 1.</summary>
		public void AddRelativeForce(Vector3 force) { velocity += transform.TransformDirection(force) * Time.fixedDeltaTime; }
		public void AddTorque(Vector3 torque) { angularVelocity += torque * Time.fixedDeltaTime; }

		public void AddForceAtPosition(Vector3 force, Vector3 position)
		{
			velocity += force * Time.fixedDeltaTime;
			AddTorque(Vector3.Cross(position - transform.TransformPoint(centerOfMass), force));
		}

		public void MovePosition(Vector3 p) { position = p; }
		public void MoveRotation(Quaternion q) { rotation = q; }

		/// <summary>One fixed step of motion by the body's velocities.</summary>
		internal void Move()
		{
			if (isKinematic)
				return;
			position += velocity * Time.fixedDeltaTime;
			float w = angularVelocity.magnitude;
			if (w > 0)
				rotation = Quaternion.AngleAxis(w * Time.fixedDeltaTime * Mathf.Rad2Deg, angularVelocity) * rotation;
		}
	}

	public class Collider : Behaviour
	{
		public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }
	}

	public class BoxCollider : Collider { }

	public class WheelCollider : Collider
	{
		public float steerAngle;
		public float motorTorque;

		/// <summary>Set by the host: there is no contact detection.</summary>
		public bool isGrounded { get; internal set; }
	}

	public class Collision
	{
		public Collision(Collider other) { collider = other; }

		public Collider collider { get; private set; }
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
		public Rigidbody rigidbody { get { return collider.attachedRigidbody; } }
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
	}

	public class AudioClip : Object
	{
		public AudioClip(string name, float length) { this.name = name; this.length = length; }

		public float length { get; private set; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float pitch = 1;
		public float volume = 1;
		public bool loop;
		public float time;

		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; time = 0; }
		public void Pause() { isPlaying = false; }

		/// <summary>Plays the clip once from a new object at the position, removed when the clip ends.</summary>
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
		{
			GameObject go = new GameObject("One shot audio");
			go.transform.position = position;
			AudioSource a = go.AddComponent<AudioSource>();
			a.clip = clip;
			a.volume = volume;
			a.Play();
			Object.Destroy(go, clip.length);
		}
	}

	public static class AudioListener
	{
		public static bool pause;
	}

	public class Material : Object
	{
		public Vector2 mainTextureOffset;
	}

	public class Sprite : Object { }

	public class Renderer : Behaviour
	{
		public Material material;
	}

	public class MeshRenderer : Renderer { }

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class TextMesh : Component
	{
		public string text = string.Empty;
	}

	public class GUIText : Behaviour
	{
		public string text = string.Empty;
	}

	public class ParticleSystem : Component
	{
		public float emissionRate = 10;
		public bool enableEmission = true;
	}

	public class Camera : Behaviour
	{
		public Rect rect = new Rect(0, 0, 1, 1);
		public bool isOrthoGraphic;

		/// <summary>The first enabled camera tagged MainCamera.</summary>
		public static Camera main { get { return allCameras.FirstOrDefault(c => c.CompareTag("MainCamera")); } }

		public static Camera[] allCameras
		{
			get { return Host.objects.Where(o => o.live).SelectMany(o => o.components).OfType<Camera>().Where(c => c.enabled).ToArray(); }
		}
	}

	public class Skybox : Behaviour
	{
		public Material material;
	}

	public class Canvas : Behaviour { }

	public class Animator : Behaviour
	{
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

		public void SetBool(string name, bool value) { bools[name] = value; }
		public bool GetBool(string name) { bool b; return bools.TryGetValue(name, out b) && b; }
	}
}
