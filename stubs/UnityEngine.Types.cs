// Stand-in for the Unity 4 engine (UnityEngine): the value types, time, input, the player's services,
// cameras, audio, renderers, the immediate GUI, UnityEngine.UI.Text, the social platform and the
// Java bridge, with only the members the game's scripts call. Nothing is drawn and nothing is heard:
// a sound, an address opened or a call into Java is printed instead.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }

		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0f); }

		public override string ToString() { return "(" + x + ", " + y + ")"; }
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
		public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * t; }

		public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

		public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }
		public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f, 1f); } }
		public static Color clear { get { return new Color(0f, 0f, 0f, 0f); } }
	}

	public struct Rect
	{
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }

		public static bool operator ==(Rect a, Rect b) { return a.x == b.x && a.y == b.y && a.width == b.width && a.height == b.height; }
		public static bool operator !=(Rect a, Rect b) { return !(a == b); }
		public override bool Equals(object other) { return other is Rect r && this == r; }
		public override int GetHashCode() { return (x, y, width, height).GetHashCode(); }
		public override string ToString() { return "(x:" + x + ", y:" + y + ", width:" + width + ", height:" + height + ")"; }
	}

	public static class Time
	{
		/// <summary>Scales deltaTime and game time; 0 freezes them.</summary>
		public static float timeScale = 1f;
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float time { get; private set; }
		public static float timeSinceLevelLoad { get; internal set; }

		internal static void Advance(float realSeconds)
		{
			unscaledDeltaTime = realSeconds;
			deltaTime = realSeconds * timeScale;
			time += deltaTime;
			timeSinceLevelLoad += deltaTime;
		}

		internal static void Reset()
		{
			timeScale = 1f;
			deltaTime = unscaledDeltaTime = time = timeSinceLevelLoad = 0f;
		}
	}

	public static class Random
	{
		static System.Random rng = new System.Random();

		/// <summary>min up to max, max left out.</summary>
		public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }

		public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }

		public static Vector3 insideUnitSphere
		{
			get
			{
				Vector3 v;
				do v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
				while (v.x * v.x + v.y * v.y + v.z * v.z > 1f);
				return v;
			}
		}
	}

	/// <summary>
	/// Unity's KeyCode has far more keys with fixed values, Escape being 27. This enum holds only
	/// these, numbered from 0, so "key 0" means Escape here.
	/// </summary>
	public enum KeyCode { Escape, A, D, Q, S, Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5 }

	public static class Input
	{
		static HashSet<KeyCode> down = new HashSet<KeyCode>();

		/// <summary>Where the pointer stands, in screen pixels; the host moves it.</summary>
		public static Vector3 mousePosition { get; set; }

		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }

		/// <summary>Host side: the key goes down in the coming frame.</summary>
		public static void PressKey(KeyCode key) { down.Add(key); }

		internal static void EndFrame() { down.Clear(); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
		public static void LogException(Exception exception) { Console.WriteLine("Exception: " + exception); }
	}

	public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		/// <summary>Host side: set once Quit is called; the host ends the run.</summary>
		public static bool quitRequested;

		/// <summary>
		/// Unity ends the player here. This stub only prints and sets quitRequested, and the game
		/// runs on until the host reads it.
		/// </summary>
		public static void Quit()
		{
			Console.WriteLine("Application.Quit");
			quitRequested = true;
		}

		public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }

		/// <summary>
		/// This is fixed, whereas Unity reports the device's real network state.
		/// </summary>
		public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }

		/// <summary>The environment variable UNITY_PERSISTENT_DATA_PATH points it elsewhere.</summary>
		public static string persistentDataPath
		{
			get { return Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH") ?? Path.Combine(AppContext.BaseDirectory, "persistentData"); }
		}
	}

	public static class Screen
	{
		/// <summary>
		/// This is fixed at 1280×720, whereas Unity reports the real window size.
		/// </summary>
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}

	/// <summary>An orthographic camera looking down -z from its position.</summary>
	public class Camera : Behaviour
	{
		public Rect rect = new Rect(0f, 0f, 1f, 1f);
		/// <summary>
		/// Unity's default is 5. Scene sets its own value.
		/// </summary>
		public float orthographicSize = 1f;

		/// <summary>
		/// Unity returns the first enabled camera tagged MainCamera. This stub takes whatever
		/// Engine.Find gives for the type, with no tag check.
		/// </summary>
		public static Camera main { get { return (Camera)Engine.Find(typeof(Camera)); } }

		float HalfWidth { get { return orthographicSize * rect.width * Screen.width / (rect.height * Screen.height); } }

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			var d = p - transform.position;
			return new Vector3((rect.x + (d.x / HalfWidth * 0.5f + 0.5f) * rect.width) * Screen.width,
			                   (rect.y + (d.y / orthographicSize * 0.5f + 0.5f) * rect.height) * Screen.height, d.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 s)
		{
			float vx = (s.x / Screen.width - rect.x) / rect.width;
			float vy = (s.y / Screen.height - rect.y) / rect.height;
			return transform.position + new Vector3((vx - 0.5f) * 2f * HalfWidth, (vy - 0.5f) * 2f * orthographicSize, s.z);
		}
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public void PlayOneShot(AudioClip clip) { Console.WriteLine("Sound: " + clip); }
	}

	public class Collider : Component
	{
		public bool enabled { get { return isEnabled; } set { isEnabled = value; } }
	}

	public class Material : Object
	{
		public int renderQueue = 2000;

		public Material(Material source)
		{
			name = source.name + " (Instance)";
			renderQueue = source.renderQueue;
		}

		public Material(string name) { this.name = name; }
	}

	public class Renderer : Component
	{
		Material[] instances;

		public Material[] sharedMaterials = new Material[0];

		public bool enabled { get { return isEnabled; } set { isEnabled = value; } }

		/// <summary>This renderer's own copies of its shared materials, made on first use.</summary>
		public Material[] materials
		{
			get
			{
				if (instances == null) instances = sharedMaterials.Select(m => new Material(m)).ToArray();
				return instances;
			}
		}
	}

	public class MeshRenderer : Renderer { }

	public class TrailRenderer : Renderer
	{
		public float time = 5f;
	}

	public static class GUI
	{
		static string clicked;

		/// <summary>True in the frame its button was clicked.</summary>
		public static bool Button(Rect position, string text)
		{
			// Unlike Unity, the position is ignored and the button is matched by its text alone.
			// Only the first button with that text in a frame gets the click.
			if (clicked != text) return false;
			clicked = null;
			return true;
		}

		/// <summary>Host side: the button of this text is clicked in the coming frame.</summary>
		public static void Click(string text) { clicked = text; }

		internal static void EndFrame() { clicked = null; }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public RequireComponent(Type requiredComponent) { }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}

	/// <summary>
	/// The local social platform: sign-in succeeds; scores and achievement progress are kept in
	/// memory for the run, and the two screens print what was kept.
	/// </summary>
	public static class Social
	{
		static LocalUser user = new LocalUser();
		static Dictionary<string, List<long>> scores = new Dictionary<string, List<long>>();
		static Dictionary<string, double> progress = new Dictionary<string, double>();

		public static SocialPlatforms.ILocalUser localUser { get { return user; } }

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			if (user.authenticated)
			{
				if (!scores.ContainsKey(board)) scores[board] = new List<long>();
				scores[board].Add(score);
			}
			callback(user.authenticated);
		}

		public static void ReportProgress(string achievementID, double percent, Action<bool> callback)
		{
			if (user.authenticated)
				progress[achievementID] = Math.Max(percent, progress.TryGetValue(achievementID, out var p) ? p : 0.0);
			callback(user.authenticated);
		}

		public static void ShowLeaderboardUI()
		{
			Console.WriteLine("Leaderboard:");
			foreach (var board in scores)
				Console.WriteLine("  " + board.Key + ": " + string.Join(", ", board.Value.OrderByDescending(s => s)));
		}

		public static void ShowAchievementsUI()
		{
			Console.WriteLine("Achievements:");
			foreach (var a in progress) Console.WriteLine("  " + a.Key + ": " + a.Value + "%");
		}

		internal static void Reset()
		{
			user = new LocalUser();
			scores.Clear();
			progress.Clear();
		}

		class LocalUser : SocialPlatforms.ILocalUser
		{
			public bool authenticated { get; private set; }
			public string userName { get { return authenticated ? "Local User" : ""; } }
			public string id { get { return authenticated ? "0" : ""; } }

			public void Authenticate(Action<bool> callback)
			{
				authenticated = true;
				callback(true);
			}
		}
	}

	/// <summary>Stands in for the device's Java side: a call is printed with its arguments.</summary>
	public class AndroidJavaObject
	{
		protected string className;

		public AndroidJavaObject(string className) { this.className = className; }

		public void Call(string methodName, params object[] args)
		{
			Console.WriteLine("Android: " + className + "." + methodName + "(" + string.Join(", ", args) + ")");
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }

		public FieldType GetStatic<FieldType>(string fieldName)
		{
			object field = new AndroidJavaObject(className + "." + fieldName);
			return field is FieldType value ? value : default(FieldType);
		}
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		void Authenticate(Action<bool> callback);
		bool authenticated { get; }
		string userName { get; }
		string id { get; }
	}
}

namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		public string text;
	}
}
