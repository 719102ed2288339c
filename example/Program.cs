// The start: does the engine's part for one single-player scene. It builds the scene's objects
// from the game's classes, drives the bus on the ground, rolls it once in the air, lands, and
// prints what the game shows.
using System;
using UnityEngine;

static class Program
{
	static void Main()
	{
		Host.Reset();

		GameObject bus = new GameObject("bus");
		bus.AddComponent<Rigidbody>();
		bus.AddComponent<AudioSource>();
		for (int i = 0; i < 4; i++)
		{
			GameObject wheel = new GameObject("wheel" + i);
			wheel.AddComponent<WheelCollider>();
			if (i < 2)
				wheel.tag = "turnWheel";
			wheel.transform.parent = bus.transform;
		}
		GameObject ahead = new GameObject("AheadCollider");
		ahead.transform.parent = bus.transform;
		drive d = bus.AddComponent<drive>();
		d.AheadCollider = ahead;

		GameObject camera = new GameObject("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		camera.AddComponent<cam>().target = bus.transform;

		GameObject fareCounter = new GameObject("fare");
		TextMesh fareText = fareCounter.AddComponent<TextMesh>();
		fareCounter.AddComponent<fare>();

		GameObject trickDisplay = new GameObject("tricks");
		TextMesh trickText = trickDisplay.AddComponent<TextMesh>();
		tricks t = trickDisplay.AddComponent<tricks>();
		t.combotime = new GameObject("combotime").AddComponent<TextMesh>();
		t.monie = new GameObject("monie").AddComponent<TextMesh>();

		// About 1 s on the ground.
		Host.Ground(bus.transform, true);
		Host.Seconds(1);

		// Off the ground, one full roll about the bus's forward axis over 1 s.
		Host.Ground(bus.transform, false);
		bus.rigidbody.angularVelocity = bus.transform.forward * 2 * Mathf.PI;
		Host.Seconds(1);
		bus.rigidbody.angularVelocity = Vector3.zero;

		// Landing: the trick shows at once and is paid after 1.5 s on the ground.
		Host.Ground(bus.transform, true);
		Host.Step();
		string shown = trickText.text;
		Host.Seconds(3);

		Console.WriteLine("Trick: " + shown.Replace("\n", " "));
		Console.WriteLine("Fare: " + fareText.text);
		Console.WriteLine("Speed: " + d.MySpeed.ToString("F1"));
	}
}
