using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The stand-in is one static world, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty world and drives it at 60 frames a second.
/// </summary>
public class World {
	public World() {
		Engine.Clear();
	}

	public static void Frames(int count) {
		for (int i = 0; i < count; i++)
			Engine.Frame(1 / 60f);
	}

	public static void Run(float seconds) {
		Frames((int)Math.Round(seconds * 60));
	}

	public static void Until(Func<bool> done) {
		for (int i = 0; !done(); i++) {
			Assert.True(i < 1000, "not reached");
			Frames(1);
		}
	}

	// Mouse button 0 pressed and released over the active object with that tag.
	public static void Tap(Camera camera, string tag) {
		Input.mousePosition = camera.WorldToScreenPoint(GameObject.FindGameObjectWithTag(tag).transform.position);
		Input.mouseHeld = true;
		Frames(1);
		Input.mouseHeld = false;
		Frames(1);
	}

	public static string[] Ads() {
		return Engine.Recorded.Where(r => r.StartsWith("Ad ")).Select(r => r.Substring(3)).ToArray();
	}
}
