// Builds the objects a scene would hold, from the game's classes, and starts each test on a
// reset engine stand-in.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class SceneTest
{
	protected SceneTest()
	{
		Host.Reset();
		FakeXInput.GamePad.Initialize();
		fare.main = null;
		bussounds.main = null;
	}
}

public static class Build
{
	/// <summary>A body with a Rigidbody, a collider, four wheels (two turning) and an AheadCollider child.</summary>
	public static GameObject Body(string name)
	{
		GameObject bus = new GameObject(name);
		bus.AddComponent<Rigidbody>();
		bus.AddComponent<BoxCollider>();
		bus.AddComponent<AudioSource>().clip = new AudioClip("engine", 2);
		for (int i = 0; i < 4; i++)
		{
			GameObject wheel = new GameObject("wheel" + i);
			wheel.AddComponent<WheelCollider>();
			if (i < 2)
				wheel.tag = "turnWheel";
			wheel.transform.parent = bus.transform;
		}
		new GameObject("AheadCollider").transform.parent = bus.transform;
		return bus;
	}

	public static drive Bus()
	{
		GameObject bus = Body("bus");
		drive d = bus.AddComponent<drive>();
		d.AheadCollider = bus.transform.GetChild(4).gameObject;
		return d;
	}

	/// <summary>A split-screen bus for a player whose camera reads the given control config.</summary>
	public static mdrive1 SplitBus(int player, int config)
	{
		controllerSystem.SetPlayerConfig(player, config);
		GameObject camera = new GameObject("camera" + player);
		camera.AddComponent<Camera>();
		camera.AddComponent<controllerSystem>().PNumber = player;
		camera.AddComponent<cam>();
		GameObject bus = Body("bus" + player);
		mdrive1 m = bus.AddComponent<mdrive1>();
		m.mCam = camera.GetComponent<Camera>();
		m.AheadCollider = bus.transform.GetChild(4).gameObject;
		return m;
	}

	/// <summary>The bus's trigger in front, which breaks what it meets.</summary>
	public static destroy Front(Component bus)
	{
		GameObject front = new GameObject("front");
		front.AddComponent<BoxCollider>();
		front.transform.parent = bus.transform;
		return front.AddComponent<destroy>();
	}

	/// <summary>A prop with a renderer of its own material and a collider; kinematic null gives it no rigidbody.</summary>
	public static Collider Prop(string name, string tag, bool? kinematic)
	{
		GameObject go = new GameObject(name);
		go.tag = tag;
		go.AddComponent<MeshRenderer>().material = new Material { name = name };
		if (kinematic != null)
			go.AddComponent<Rigidbody>().isKinematic = kinematic.Value;
		return go.AddComponent<BoxCollider>();
	}

	/// <summary>The scene's effect collection; debris is active, the other effects wait inactive.</summary>
	public static void Effects()
	{
		GameObject go = new GameObject("effects");
		go.SetActive(false);
		EffectCollection fx = go.AddComponent<EffectCollection>();
		fx.brickExplosion = Effect("BrickExplosion", true);
		fx.glassShatter = Effect("GlassShatter", false);
		fx.mailExplosion = Effect("MailExplosion", false);
		fx.dumpExplosion = Effect("DumpExplosion", false);
		go.SetActive(true);
	}

	static GameObject Effect(string name, bool active)
	{
		GameObject go = new GameObject(name);
		go.AddComponent<ParticleSystem>();
		go.AddComponent<MeshRenderer>();
		go.SetActive(active);
		return go;
	}

	/// <summary>The active copies of an effect in the scene.</summary>
	public static GameObject[] Copies(string name)
	{
		return Host.Scene.Where(o => o.name == name + "(Clone)" && o.activeSelf).ToArray();
	}

	public static cam MainCamera(Transform target)
	{
		GameObject camera = new GameObject("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		cam c = camera.AddComponent<cam>();
		c.target = target;
		return c;
	}

	public static fare Fare()
	{
		GameObject go = new GameObject("fare");
		go.AddComponent<TextMesh>();
		return go.AddComponent<fare>();
	}

	public static tricks Tricks()
	{
		GameObject go = new GameObject("tricks");
		go.AddComponent<TextMesh>();
		tricks t = go.AddComponent<tricks>();
		t.combotime = new GameObject("combotime").AddComponent<TextMesh>();
		t.monie = new GameObject("monie").AddComponent<TextMesh>();
		return t;
	}

	public static GameObject Hidden(string name)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		return go;
	}

	/// <summary>Adds a script to a new inactive object, disables it, then activates the object: as a scene holds a disabled script.</summary>
	public static T Disabled<T>(string name) where T : MonoBehaviour
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		T c = go.AddComponent<T>();
		c.enabled = false;
		go.SetActive(true);
		return c;
	}

	/// <summary>A sound player holding a clip for each name.</summary>
	public static bussounds Sounds(params string[] names)
	{
		bussounds s = new GameObject("sounds").AddComponent<bussounds>();
		s.clips = Array.ConvertAll(names, n => new AudioClip(n, 1));
		return s;
	}

	/// <summary>Whether a one-shot sound of that clip is playing in the scene.</summary>
	public static bool Playing(string clip)
	{
		foreach (GameObject o in Host.Scene)
		{
			AudioSource a = o.GetComponent<AudioSource>();
			if (a != null && a.isPlaying && a.clip != null && a.clip.name == clip)
				return true;
		}
		return false;
	}
}
