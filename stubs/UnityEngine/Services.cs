// Stand-in for the game engine's services: log, application, preferences, time, input, textures and audio.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class Debug
	{
		public static bool isDebugBuild { get; set; }
		public static void Log(object message) { EngineHost.Write(Convert.ToString(message)); }
		public static void LogWarning(object message) { EngineHost.Write("Warning: " + message); }
	}

	public enum RuntimePlatform { WindowsEditor, WindowsPlayer, LinuxPlayer }

	public static class Application
	{
		public static bool isEditor { get; set; }
		/// <summary>
		/// Always LinuxPlayer here, unlike Unity, which reports the platform actually running.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }
	}

	/// <summary>Preferences kept in a file beside the program, so a second run sees the first run's values.</summary>
	public static class PlayerPrefs
	{
		private sealed class Store
		{
			public Dictionary<string, float> Floats { get; set; } = new Dictionary<string, float>();
			public Dictionary<string, int> Ints { get; set; } = new Dictionary<string, int>();
		}

		private static readonly string path = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.json");
		private static Store store;

		private static Store Data
		{
			get { return store ?? (store = File.Exists(path) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(path)) : new Store()); }
		}

		public static float GetFloat(string key, float defaultValue = 0) { return Data.Floats.TryGetValue(key, out float value) ? value : defaultValue; }
		public static int GetInt(string key, int defaultValue = 0) { return Data.Ints.TryGetValue(key, out int value) ? value : defaultValue; }
		/// <summary>
		/// Each set writes the file at once, unlike Unity, which writes on PlayerPrefs.Save or at
		/// quit.
		/// </summary>
		public static void SetFloat(string key, float value) { Data.Floats[key] = value; Write(); }
		public static void SetInt(string key, int value) { Data.Ints[key] = value; Write(); }
		public static void DeleteAll() { store = new Store(); Write(); }
		private static void Write() { File.WriteAllText(path, JsonSerializer.Serialize(Data)); }
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
	}

	public enum KeyCode { None, UpArrow, DownArrow, LeftArrow, RightArrow, Q }

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key) { return EngineHost.keysDown.Contains(key); }
	}

	public class Texture : Object { }

	public enum TextureFormat { BGRA32 }

	public class Texture2D : Texture
	{
		private IntPtr nativeTexture;
		public Texture2D(int width, int height) { }
		public static Texture2D CreateExternalTexture(int width, int height, TextureFormat format, bool mipChain, bool linear, IntPtr nativeTex)
		{
			return new Texture2D(width, height) { nativeTexture = nativeTex };
		}
		public IntPtr GetNativeTexturePtr() { return nativeTexture; }
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	/// <summary>The sound device: it records what plays.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool loop;
		public void Play() { EngineHost.Write("Playing sound " + clip.name + " at volume " + volume); }
	}
}
