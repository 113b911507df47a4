// Stand-in for the engine's devices and services, not the engine itself: input that the start program
// sets, sound sources that keep their state (no audio is played), a renderer with only `enabled`,
// PlayerPrefs kept in a small text file, and the engine's time, random and math helpers.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {

public static class Time { public static float deltaTime; }

public static class Application { public static bool isPlaying = true; }

public static class Mathf {
	public static float Lerp (float a, float b, float t) => a + (b - a) * System.Math.Clamp (t, 0f, 1f);
}

public static class Random {
	static System.Random random = new System.Random ();
	public static int Range (int min, int max) => random.Next (min, max);
	public static float Range (float min, float max) => min + (float) random.NextDouble () * (max - min);
}

public static class Input {
	// Set by the start program: the mouse button or touch, where it is, the Mouse X axis, the tilt.
	public static bool mouseHeld;
	public static Vector3 mousePosition;
	public static float mouseX;
	public static Vector3 acceleration;
	static bool held_before, pressed;
	public static bool GetMouseButton (int button) => mouseHeld;
	public static bool GetMouseButtonDown (int button) => pressed;
	public static float GetAxis (string axis) => axis == "Mouse X" ? mouseX : 0;
	internal static void NextFrame () {
		pressed = mouseHeld && !held_before;
		held_before = mouseHeld;
	}
}

public class AudioClip : Object { }

public class AudioSource : Component {
	public float pitch = 1;
	public bool isPlaying;
	// The stand-in's record of the last one-shot clip, since nothing is heard.
	public AudioClip lastOneShot;
	public void Play () => isPlaying = true;
	public void Stop () => isPlaying = false;
	public void PlayOneShot (AudioClip clip) => lastOneShot = clip;
}

public class Renderer : Component {
	public bool enabled = true;
}

public static class PlayerPrefs {
	public static string path = "playerprefs.txt";
	static Dictionary<string, string> Read () => File.Exists (path)
		? File.ReadAllLines (path).Select (line => line.Split ('=', 2)).ToDictionary (pair => pair[0], pair => pair[1])
		: new Dictionary<string, string> ();
	public static int GetInt (string key, int defaultValue = 0) => Read ().TryGetValue (key, out var value) ? int.Parse (value) : defaultValue;
	public static void SetInt (string key, int value) {
		var prefs = Read ();
		prefs[key] = value.ToString ();
		File.WriteAllLines (path, prefs.Select (pair => pair.Key + "=" + pair.Value));
	}
}
}
