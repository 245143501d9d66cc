// Stand-in for the Unity engine: state-only parts (renderers, sprites, particles, text, sound,
// animation), input set by the host, level requests, saved prefs, vibration and the log.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public class Material : Object { }
	public class AudioClip : Object { }
	public class Sprite : Object { public Vector2 size = new Vector2(1, 1); }

	public class Renderer : Component {
		public bool enabled = true;
		public Material sharedMaterial;
		/// <summary>
		/// Returns and sets the shared material itself, where Unity's material hands back a copy
		/// for this renderer.
		/// </summary>
		public Material material { get => sharedMaterial; set => sharedMaterial = value; }
	}
	public class MeshRenderer : Renderer { }

	public class LineRenderer : Renderer {
		Vector3[] positions = new Vector3[0];
		public int positionCount { get => positions.Length; set => Array.Resize(ref positions, value); }
		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
		public Vector3 GetPosition(int index) => positions[index];
	}

	public struct Bounds {
		public Vector3 center, size;
		public Vector3 extents => size / 2;
	}

	public class SpriteRenderer : Renderer {
		public Sprite sprite;
		public Bounds bounds => new Bounds { center = transform.position, size = Vector3.Scale(sprite.size, transform.lossyScale) };
	}

	public class ParticleSystem : Component {
		public float emissionRate = 10;
		public float startRotation;
	}

	public class TextMesh : Component { public string text; }

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool mute;
		public bool isPlaying;
		/// <summary>A disabled source doesn't play.</summary>
		public void Play() { isPlaying |= enabled; }
		/// <summary>
		/// The clip is ignored, and isPlaying never turns false again once set, since nothing here
		/// ends playback.
		/// </summary>
		public void PlayOneShot(AudioClip clip) { isPlaying |= enabled; }
	}

	public class Animator : Behaviour {
		public List<string> triggers = new List<string>();
		public void SetTrigger(string name) { triggers.Add(name); }
	}

	public class Animation : Behaviour {
		public List<string> played = new List<string>();
		public void Play() { played.Add(""); }
		public void Play(string name) { played.Add(name); }
	}

	public struct Touch { public Vector2 position; }

	/// <summary>Set by the host: mouseDown holds for the frame in which the host presses.</summary>
	public static class Input {
		public static Vector3 mousePosition, acceleration;
		public static bool mouseDown;
		public static Touch[] touches = new Touch[0];
		public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
	}

	/// <summary>Scenes are not loaded: a request is recorded for the host to read.</summary>
	public static class Application {
		public static int loadedLevel;
		public static string requested;
		public static void LoadLevel(string name) { requested = name; }
		public static void LoadLevel(int index) { requested = index.ToString(); }
	}

	public static class PlayerPrefs {
		internal static Dictionary<string, int> values = new Dictionary<string, int>();
		public static int GetInt(string key) => GetInt(key, 0);
		public static int GetInt(string key, int defaultValue) => values.TryGetValue(key, out int v) ? v : defaultValue;
		public static void SetInt(string key, int value) { values[key] = value; }
		/// <summary>
		/// Does nothing: the values live only in memory, and Scene.Reset clears them.
		/// </summary>
		public static void Save() { }
	}

	public static class Handheld {
		public static int vibrations;
		public static void Vibrate() { vibrations++; }
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
	}
}
