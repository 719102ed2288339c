// Builds the objects a scene would hold, from the game's classes, and starts each test on a
// reset engine stand-in.
using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class SceneTest
{
	protected SceneTest()
	{
		Host.Reset();
	}
}

public static class Build
{
	/// <summary>A body with a Rigidbody, four wheels (two turning) and an AheadCollider child.</summary>
	public static GameObject Body(string name)
	{
		GameObject bus = new GameObject(name);
		bus.AddComponent<Rigidbody>();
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
