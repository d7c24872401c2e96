// Stand-in for the Unity engine: time, input, chance, settings, and the devices (sound, drawing,
// animation, particles), which only keep the values they are given.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float timeScale { get; set; } = 1;
	}

	public enum KeyCode { M, Escape }

	public static class Input
	{
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static readonly HashSet<object> next = new HashSet<object>(), down = new HashSet<object>();

		/// <summary>
		/// An axis or button with no value set reads 0 or false here, while Unity throws an
		/// ArgumentException for a name its input settings do not define.
		/// </summary>
		public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0;
		public static bool GetButtonDown(string buttonName) => down.Contains(buttonName);
		public static bool GetKeyDown(KeyCode key) => down.Contains(key);
	}

	public static class Random
	{
		static System.Random generator = new System.Random();

		public static void InitState(int seed) => generator = new System.Random(seed);

		// The max is left out.
		public static int Range(int minInclusive, int maxExclusive) => generator.Next(minInclusive, maxExclusive);

		// The max is taken in.
		public static float Range(float minInclusive, float maxInclusive)
		{
			return minInclusive + (float)(generator.Next() / (double)(int.MaxValue - 1)) * (maxInclusive - minInclusive);
		}
	}

	public static class Debug
	{
		/// <summary>
		/// Prints to standard output, not to the Unity console.
		/// </summary>
		public static void Log(object message) => Console.WriteLine(message);
	}

	public static class Application
	{
		/// <summary>
		/// Only records the request or the URL; Unity quits the player and opens the link.
		/// </summary>
		public static void Quit() => Engine.quitRequested = true;
		public static void OpenURL(string url) => Engine.openedURL = url;
	}

	public enum ShadowQuality { Disable, HardOnly, All }

	public static class QualitySettings
	{
		public static ShadowQuality shadows { get; set; } = ShadowQuality.All;
	}

	public static class RenderSettings
	{
		public static Color ambientLight { get; set; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class RequireComponent : Attribute
	{
		public RequireComponent(Type requiredComponent) { }
	}

	public class Camera : Behaviour
	{
		public static Camera main => Engine.Objects(true).Where(o => o.tag == "MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);
	}

	public class Texture : Object
	{
	}

	public class Material : Object
	{
		readonly Dictionary<string, object> properties = new Dictionary<string, object>();

		public Texture mainTexture;
		public Vector2 mainTextureOffset { get => GetTextureOffset("_MainTex"); set => SetTextureOffset("_MainTex", value); }

		public void SetColor(string propertyName, Color value) => properties[propertyName] = value;
		public Color GetColor(string propertyName) => Get(propertyName, new Color());
		public void SetTextureScale(string propertyName, Vector2 value) => properties[propertyName + " scale"] = value;
		public Vector2 GetTextureScale(string propertyName) => Get(propertyName + " scale", new Vector2(1, 1));
		public void SetTextureOffset(string propertyName, Vector2 value) => properties[propertyName + " offset"] = value;
		public Vector2 GetTextureOffset(string propertyName) => Get(propertyName + " offset", new Vector2());

		T Get<T>(string key, T unset) => properties.TryGetValue(key, out object value) ? (T)value : unset;
	}

	public class Renderer : Component
	{
		[NonSerialized] Material instance;

		public bool enabled = true;
		public Material material { get => instance ??= new Material(); set => instance = value; }
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public bool mute;

		public void PlayOneShot(AudioClip clip) { }
	}

	public static class AudioListener
	{
		public static float volume { get; set; } = 1;
	}

	public class Animation : Behaviour
	{
		readonly HashSet<string> played = new HashSet<string>();

		public void Play(string animation) => played.Add(animation);
		/// <summary>
		/// Stays true once played, unlike Unity, where it turns false when the clip ends.
		/// </summary>
		public bool IsPlaying(string name) => played.Contains(name);
	}

	// A trigger that was set reads true.
	public class Animator : Behaviour
	{
		readonly HashSet<string> triggers = new HashSet<string>();

		public void SetTrigger(string name) => triggers.Add(name);
		public bool GetBool(string name) => triggers.Contains(name);
		public void SetFloat(string name, float value) { }
	}

	public class ParticleSystem : Component
	{
		[NonSerialized] bool emissionEnabled = true;

		public EmissionModule emission => new EmissionModule { system = this };

		public void Emit(int count) { }

		// Writes through to its system.
		public struct EmissionModule
		{
			internal ParticleSystem system;

			public bool enabled { get => system.emissionEnabled; set => system.emissionEnabled = value; }
		}
	}
}
