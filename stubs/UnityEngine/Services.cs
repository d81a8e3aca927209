// A plain stand-in of the game engine's services (time, input, screen, application, prefs,
// resources, logging, physics rays, web requests, coroutine waits, attributes), written from what
// the scripts call. Leaving the app, loading levels and opening links are printed. It is not the
// engine.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;

namespace UnityEngine
{
	/// <summary>Advances by a fixed step of 1 / Application.targetFrameRate a frame.</summary>
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; } = 1f / 30;
		public static int frameCount { get; internal set; }
		/// <summary>
		/// fixedDeltaTime follows the frame step here, while in Unity it is a separate settable
		/// step of 0.02 seconds by default.
		/// </summary>
		public static float fixedDeltaTime => deltaTime;
		public static float fixedTime => time;
		public static float timeSinceLevelLoad => time;
		public static float realtimeSinceStartup => time;
		/// <summary>
		/// timeScale is fixed at 1 and cannot be set, unlike Unity, where scripts can slow or pause
		/// time with it.
		/// </summary>
		public static float timeScale => 1;
	}

	public enum KeyCode { None, Space, Escape, A, S }

	/// <summary>One mouse button (0) and one key press a frame, as the host feeds them.</summary>
	public static class Input
	{
		internal static KeyCode keyDown;
		internal static bool held, wasHeld;
		public static Vector3 mousePosition { get; internal set; }
		public static bool GetKeyDown(KeyCode key) => key == keyDown;
		public static bool GetMouseButton(int button) => button == 0 && held;
		public static bool GetMouseButtonDown(int button) => button == 0 && held && !wasHeld;
		public static bool GetMouseButtonUp(int button) => button == 0 && !held && wasHeld;
	}

	public static class Screen
	{
		public static int width { get; internal set; } = 480;
		public static int height { get; internal set; } = 800;
		/// <summary>
		/// Setting this has no effect in the stub; in Unity it decides whether the device screen
		/// dims.
		/// </summary>
		public static int sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Application
	{
		public static int targetFrameRate = 30;
		public static void LoadLevel(string name) => Debug.Log("Load level: " + name);
		public static void OpenURL(string url) => Debug.Log("Open URL: " + url);
		public static void Quit() => Debug.Log("Quit");
	}

	/// <summary>Kept in memory for the run.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, string> values = new Dictionary<string, string>();
		public static bool HasKey(string key) => values.ContainsKey(key);
		public static string GetString(string key) => values.GetValueOrDefault(key, "");
		public static void SetString(string key, string value) => values[key] = value;
		public static void DeleteAll() => values.Clear();
		/// <summary>
		/// Save does nothing here, so prefs last only for the run; Unity writes them to disk.
		/// </summary>
		public static void Save() { }
	}

	/// <summary>Loads files from the Resources folder beside the program: images as textures, the rest as text.</summary>
	public static class Resources
	{
		public static Object Load(string path)
		{
			string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			string name = Path.GetFileName(path);
			if (!Directory.Exists(folder))
				return null;
			foreach (string file in Directory.GetFiles(folder, name + ".*"))
			{
				if (file.EndsWith(".png"))
				{
					byte[] png = File.ReadAllBytes(file);
					return new Texture2D(BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(16)), BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(20))) { name = name };
				}
				return new TextAsset(File.ReadAllText(file)) { name = name };
			}
			return null;
		}

		public static void UnloadUnusedAssets() { }
		public static void UnloadAsset(Object assetToUnload) { }
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
		public static void LogError(object message) => Console.WriteLine("Error: " + message);
	}

	public static class Physics
	{
		/// <summary>Against the enabled colliders on the asked layers, each a box the size of its transform's scale.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = default;
			foreach (Collider collider in FindColliders())
			{
				if (!collider.enabled || (layerMask & 1 << collider.gameObject.layer) == 0)
					continue;
				Vector3 center = collider.transform.position, size = collider.transform.lossyScale;
				float near = 0, far = maxDistance;
				for (int axis = 0; axis < 3 && near <= far; axis++)
				{
					float origin = ray.origin[axis], direction = ray.direction[axis], half = MathF.Abs(size[axis]) / 2;
					if (MathF.Abs(direction) < 1e-6f)
					{
						if (MathF.Abs(origin - center[axis]) > half)
							far = -1;
						continue;
					}
					float t1 = (center[axis] - half - origin) / direction, t2 = (center[axis] + half - origin) / direction;
					near = MathF.Max(near, MathF.Min(t1, t2));
					far = MathF.Min(far, MathF.Max(t1, t2));
				}
				if (near <= far)
				{
					// Only the collider is filled in; Unity's hit also carries point, normal and
					// distance.
					hitInfo = new RaycastHit { collider = collider };
					maxDistance = near;
				}
			}
			return hitInfo.collider;
		}

		static Collider[] FindColliders() => (Collider[])Object.FindObjectsOfType(typeof(Collider));
	}

	public class WWWForm
	{
		internal readonly Dictionary<string, string> fields = new Dictionary<string, string>();
		public void AddField(string fieldName, int i) => fields[fieldName] = i.ToString();
	}

	/// <summary>A real HTTP POST, answered before the constructor returns so that runs repeat.</summary>
	public class WWW
	{
		public string text { get; } = "";
		public string error { get; }

		public WWW(string url, WWWForm form)
		{
			try
			{
				using var client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
				HttpResponseMessage response = client.PostAsync(url, new FormUrlEncodedContent(form.fields)).Result;
				text = response.Content.ReadAsStringAsync().Result;
				if (!response.IsSuccessStatusCode)
					error = (int)response.StatusCode + " " + response.ReasonPhrase;
			}
			catch (Exception e)
			{
				error = e.GetBaseException().Message;
			}
		}
	}

	/// <summary>No one is signed in to the engine's own social API.</summary>
	public static class Social
	{
		public static readonly Platform Active = new Platform();

		public class Platform
		{
			public readonly LocalUser localUser = new LocalUser();
		}

		public class LocalUser
		{
			public bool authenticated;
		}
	}

	public class YieldInstruction { }
	public sealed class Coroutine : YieldInstruction { }
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForFixedUpdate : YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public enum Space { World }
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}

	public sealed class RequireComponent : Attribute
	{
		public RequireComponent(Type requiredComponent) { }
	}

	public sealed class ExecuteInEditMode : Attribute { }
	public sealed class HideInInspector : Attribute { }
}
