// Stand-in for the plain parts of the Unity engine API the game calls: maths and colour values, time, random,
// logging, application paths, PlayerPrefs (kept in a file), resources, input, WWW, JsonUtility, audio and
// animation components (they keep their state; nothing is played or drawn) and the attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 operator *(Vector3 v, float f) { return new Vector3(v.x * f, v.y * f, v.z * f); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
	}

	public struct Rect
	{
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public float x, y, width, height;
	}

	[Serializable]
	public class RectOffset
	{
		public int left, right, top, bottom;
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white { get { return new Color(1, 1, 1); } }
		public static Color black { get { return new Color(0, 0, 0); } }
		public static Color red { get { return new Color(1, 0, 0); } }
		public static Color green { get { return new Color(0, 1, 0); } }
		public static Color yellow { get { return new Color(1, 0.92156863f, 0.015686275f); } }
		public static bool operator ==(Color x, Color y) { return x.r == y.r && x.g == y.g && x.b == y.b && x.a == y.a; }
		public static bool operator !=(Color x, Color y) { return !(x == y); }
		public override bool Equals(object o) { return o is Color c && c == this; }
		public override int GetHashCode() { return (r, g, b, a).GetHashCode(); }
		public override string ToString() { return string.Format("RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a); }
	}

	public struct Color32
	{
		public byte r, g, b, a;
		public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static implicit operator Color(Color32 c) { return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f); }
		public static implicit operator Color32(Color c)
		{
			Func<float, byte> toByte = v => (byte)Math.Round(Mathf.Clamp(v, 0f, 1f) * 255f);
			return new Color32(toByte(c.r), toByte(c.g), toByte(c.b), toByte(c.a));
		}
	}

	public static class Mathf
	{
		public static int Clamp(int value, int min, int max) { return value < min ? min : value > max ? max : value; }
		public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }
		public static float Floor(float f) { return (float)Math.Floor(f); }
		public static float Ceil(float f) { return (float)Math.Ceiling(f); }
		public static int FloorToInt(float f) { return (int)Math.Floor(f); }
		public static int RoundToInt(float f) { return (int)Math.Round(f); }
		public static float Sin(float f) { return (float)Math.Sin(f); }
		public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp(t, 0f, 1f); }
		public static float InverseLerp(float a, float b, float value) { return a != b ? Clamp((value - a) / (b - a), 0f, 1f) : 0f; }
	}

	public static class Random
	{
		private static System.Random random = new System.Random();

		public static void InitState(int seed) { random = new System.Random(seed); }

		/// <summary>An int from min (inclusive) to max (exclusive); min when they are equal.</summary>
		public static int Range(int min, int max)
		{
			if (min == max) return min;
			return min < max ? random.Next(min, max) : random.Next(max + 1, min + 1);
		}

		/// <summary>A float from min to max, both inclusive.</summary>
		public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
	}

	public static class Time
	{
		/// <summary>
		/// Every frame counts as exactly Host.FrameStep seconds here, and time and
		/// realtimeSinceStartup both read that simulated clock, where Unity measures real elapsed
		/// time.
		/// </summary>
		public static float deltaTime { get { return Host.FrameStep; } }
		public static float time { get { return Host.time; } }
		public static float realtimeSinceStartup { get { return Host.time; } }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(message); }
		public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
		public static void LogException(Exception exception) { Console.Error.WriteLine("Exception: " + exception); }
	}

	public enum RuntimePlatform { LinuxPlayer = 13, OSXPlayer = 1, IPhonePlayer = 8, Android = 11, tvOS = 31 }

	public static class Application
	{
		public static string persistentDataPath { get { Directory.CreateDirectory(Host.DataPath); return Host.DataPath; } }
		public static string dataPath { get { return Host.AppPath; } }
		public static bool isEditor { get { return false; } }
		/// <summary>
		/// Always reports a Linux player, whatever machine runs this stub.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		/// <summary>
		/// Only prints the address, unlike Unity, which hands it to a browser or other handler.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("Opening " + url); }
	}

	public static class SystemInfo
	{
		/// <summary>
		/// The machine name, not the hardware-derived identifier Unity returns.
		/// </summary>
		public static string deviceUniqueIdentifier { get { return Environment.MachineName; } }
	}

	public static class PlayerPrefs
	{
		private static Dictionary<string, JsonElement> values;
		private static string loadedFrom;

		private static Dictionary<string, JsonElement> Values
		{
			get
			{
				var file = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
				if (loadedFrom != file)
				{
					loadedFrom = file;
					values = File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(file)) : new Dictionary<string, JsonElement>();
				}
				return values;
			}
		}

		public static int GetInt(string key, int defaultValue = 0) { return Values.TryGetValue(key, out var v) ? v.GetInt32() : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { return Values.TryGetValue(key, out var v) ? v.GetString() : defaultValue; }
		public static void SetInt(string key, int value) { Set(key, JsonSerializer.SerializeToElement(value)); }
		public static void SetString(string key, string value) { Set(key, JsonSerializer.SerializeToElement(value)); }

		/// <summary>
		/// Each Set writes the whole file at once, whereas Unity keeps changes in memory until
		/// PlayerPrefs.Save or quitting.
		/// </summary>
		private static void Set(string key, JsonElement value)
		{
			Values[key] = value;
			File.WriteAllText(loadedFrom, JsonSerializer.Serialize(values));
		}
	}

	public class TextAsset : Object
	{
		public TextAsset(string text) { this.text = text; }
		public string text { get; private set; }
	}

	public class Sprite : Object { }

	public class Font : Object { }

	public class AudioClip : Object
	{
		/// <summary>A blank placeholder: one silent second.</summary>
		public float length { get { return 1f; } }
	}

	public static class Resources
	{
		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
		public static Object Load(string path, Type systemTypeInstance) { return Assets.Load(path, systemTypeInstance); }

		public static T[] LoadAll<T>(string path) where T : Object
		{
			var folder = Assets.Full(path);
			if (!Directory.Exists(folder)) return new T[0];
			return Directory.GetFiles(folder).OrderBy(f => f)
				.Select(f => (T)Assets.Load(Path.Combine(path, Path.GetFileNameWithoutExtension(f)), typeof(T))).ToArray();
		}
	}

	public static class JsonUtility
	{
		public static T FromJson<T>(string json) { return JsonSerializer.Deserialize<T>(json, new JsonSerializerOptions { IncludeFields = true }); }
	}

	public class WWW
	{
		/// <summary>
		/// Reads a local file synchronously in the constructor, so isDone is always true. A URL
		/// that names no existing local file, including any http address, gets empty bytes and a
		/// 404-style error. Unity's WWW downloads asynchronously.
		/// </summary>
		public WWW(string url)
		{
			var path = url.StartsWith("jar:file://") ? url.Substring("jar:file://".Length).Replace("!/", "/") : url.Replace("file://", string.Empty);
			if (File.Exists(path)) bytes = File.ReadAllBytes(path);
			else
			{
				bytes = new byte[0];
				error = "404 Not Found: " + url;
			}
		}

		public bool isDone { get { return true; } }
		public byte[] bytes { get; private set; }
		public string error { get; private set; }
	}

	public enum KeyCode { None = 0, Escape = 27 }

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key) { return Host.keysDown.Contains(key); }
		/// <summary>
		/// Always the origin, because no pointer input exists in this stub.
		/// </summary>
		public static Vector3 mousePosition { get { return Vector3.zero; } }
	}

	public class YieldInstruction { }

	public class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class WaitForEndOfFrame : YieldInstruction { }

	public class MissingReferenceException : Exception { }

	public class Camera : Behaviour
	{
		/// <summary>
		/// Takes the first Camera on a root object, without looking at children, tags or enabled
		/// state, unlike Unity, which returns the first enabled camera tagged MainCamera.
		/// </summary>
		public static Camera main { get { return Host.roots.Select(r => r.GetComponents<Camera>().FirstOrDefault()).FirstOrDefault(c => c != null); } }
	}

	public class Canvas : Behaviour
	{
		[SerializeField] private int m_SortingOrder;

		public int sortingOrder { get { return m_SortingOrder; } set { m_SortingOrder = value; Host.Changed(); } }

		public static void ForceUpdateCanvases() { }
	}

	public class CanvasGroup : Behaviour
	{
		public float alpha { get { return m_Alpha; } set { m_Alpha = value; } }
		public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }
		public bool blocksRaycasts { get { return m_BlocksRaycasts; } set { m_BlocksRaycasts = value; } }
		[SerializeField] private float m_Alpha = 1f;
		[SerializeField] private bool m_Interactable = true;
		[SerializeField] private bool m_BlocksRaycasts = true;
	}

	public class Animator : Behaviour
	{
		public string CurrentState { get; private set; }
		/// <summary>
		/// Only records the state name, and no animation runs.
		/// </summary>
		public void Play(string stateName) { CurrentState = stateName; }
	}

	public class AudioSource : Behaviour
	{
		[SerializeField] private AudioClip m_Clip;
		[SerializeField] private float m_Volume = 1f;
		[SerializeField] private bool m_Loop;
		[SerializeField] private bool m_Mute;
		[SerializeField] private bool m_PlayOnAwake = true;

		public AudioClip clip { get { return m_Clip; } set { m_Clip = value; } }
		public float volume { get { return m_Volume; } set { m_Volume = Mathf.Clamp(value, 0f, 1f); } }
		public bool loop { get { return m_Loop; } set { m_Loop = value; } }
		public bool mute { get { return m_Mute; } set { m_Mute = value; } }
		public bool playOnAwake { get { return m_PlayOnAwake; } set { m_PlayOnAwake = value; } }
		public bool isPlaying { get; private set; }
		public AudioClip LastOneShot { get; private set; }
		/// <summary>
		/// Only sets isPlaying when a clip is assigned, and it never turns false on its own.
		/// PlayOneShot merely remembers its clip.
		/// </summary>
		public void Play() { isPlaying = clip != null; }
		public void PlayOneShot(AudioClip clip) { LastOneShot = clip; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

	[AttributeUsage(AttributeTargets.Field)]
	public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public Type m_Type0, m_Type1;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
		public RequireComponent(Type requiredComponent, Type requiredComponent2) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; }
	}

	[AttributeUsage(AttributeTargets.Method)]
	public class RuntimeInitializeOnLoadMethodAttribute : Attribute { }
}
