// A plain stand-in of the game engine's built-in components and assets (camera, renderer, collider,
// rigidbody, audio, text, materials, textures, curves and clips), written from what the scripts
// call. Nothing is drawn or heard: sounds are printed. It is not the engine.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float nearClipPlane = 0.3f, farClipPlane = 1000, orthographicSize = 5;
		public bool orthographic, useOcclusionCulling = true;
		public Rect rect = new Rect(0, 0, 1, 1);

		/// <summary>The first enabled camera tagged "MainCamera".</summary>
		public static Camera main => Array.Find((Camera[])FindObjectsOfType(typeof(Camera)), c => c.enabled && c.gameObject.tag == "MainCamera");

		public Rect pixelRect => new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height);
		public float aspect => pixelRect.width / pixelRect.height;

		// Half the width and height of the view at this depth; a perspective view spans the engine's default 60 degrees.
		Vector2 HalfView(float depth)
		{
			float half = orthographic ? orthographicSize : MathF.Tan(30 * Mathf.Deg2Rad) * depth;
			return new Vector2(half * aspect, half);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			Vector2 half = HalfView(local.z);
			Rect pixels = pixelRect;
			return new Vector3(pixels.x + (local.x / half.x + 1) / 2 * pixels.width, pixels.y + (local.y / half.y + 1) / 2 * pixels.height, local.z);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			Rect pixels = pixelRect;
			Vector2 half = HalfView(1);
			var local = new Vector3(((position.x - pixels.x) / pixels.width * 2 - 1) * half.x, ((position.y - pixels.y) / pixels.height * 2 - 1) * half.y, 0);
			Quaternion turn = transform.rotation;
			if (orthographic)
				return new Ray(transform.position + turn * local, turn * Vector3.forward);
			local.z = 1;
			return new Ray(transform.position, (turn * local).normalized);
		}

		internal bool Sees(Vector3 position)
		{
			Vector3 point = WorldToScreenPoint(position);
			Rect pixels = pixelRect;
			return point.z >= nearClipPlane && point.z <= farClipPlane && point.x >= pixels.x && point.x <= pixels.x + pixels.width
				&& point.y >= pixels.y && point.y <= pixels.y + pixels.height;
		}
	}

	public class Renderer : Component
	{
		public Material sharedMaterial;
		internal bool visible;

		/// <summary>A box the size of the transform's scale.</summary>
		public Bounds bounds => new Bounds(transform.position, transform.lossyScale);
	}

	/// <summary>Rays hit it as a box the size of the transform's scale.</summary>
	public class Collider : Component
	{
		public bool enabled = true;
	}

	/// <summary>A mass of 1, moved each physics step by its velocity, which gravity pulls down.</summary>
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public void AddForce(Vector3 force) => velocity += force * Time.fixedDeltaTime;
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class AudioClip : Object { }

	public static class AudioListener
	{
		public static float volume = 1;
	}

	/// <summary>Playing a clip prints its name while the listener's volume is above 0.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;

		public void Play() => PlayClipAtPoint(clip, transform.position);

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
		{
			if (AudioListener.volume > 0)
				Debug.Log("Sound: " + (clip ? clip.name : "none"));
		}
	}

	public class Shader : Object
	{
		public static void WarmupAllShaders() { }
	}

	public class Material : Object
	{
		public Color color;
		public Shader shader;
		public Texture2D mainTexture;

		public Material() { }

		public Material(Material source)
		{
			name = source.name;
			color = source.color;
			shader = source.shader;
			mainTexture = source.mainTexture;
		}

		/// <summary>Nothing is drawn, so shader values are not kept.</summary>
		public void SetVector(string propertyName, Vector3 vector) { }
	}

	public enum TextureFormat { RGBA32 }

	/// <summary>Holds a texture's size only; nothing is drawn.</summary>
	public class Texture2D : Object
	{
		public int width, height;

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}

		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
	}

	public class TextAsset : Object
	{
		public string text { get; }

		public TextAsset(string text)
		{
			this.text = text;
		}
	}

	public struct Keyframe
	{
		public float time, value, inTangent, outTangent;

		public Keyframe(float time, float value)
		{
			this.time = time;
			this.value = value;
			inTangent = outTangent = 0;
		}
	}

	public class AnimationCurve
	{
		Keyframe[] stored = new Keyframe[0];

		/// <summary>Read and written as copies, as in the engine.</summary>
		public Keyframe[] keys
		{
			get => (Keyframe[])stored.Clone();
			set => stored = (Keyframe[])value.Clone();
		}

		/// <summary>Hermite interpolation between the keys with their tangents; held flat outside them.</summary>
		public float Evaluate(float time)
		{
			if (stored.Length == 0)
				return 0;
			if (time <= stored[0].time)
				return stored[0].value;
			for (int i = 1; i < stored.Length; i++)
			{
				if (time > stored[i].time)
					continue;
				Keyframe a = stored[i - 1], b = stored[i];
				float span = b.time - a.time, t = (time - a.time) / span, t2 = t * t, t3 = t2 * t;
				return (2 * t3 - 3 * t2 + 1) * a.value + (t3 - 2 * t2 + t) * span * a.outTangent
					+ (3 * t2 - 2 * t3) * b.value + (t3 - t2) * span * b.inTangent;
			}
			return stored[^1].value;
		}

		/// <summary>Both tangents of the key become the weighted mean of the slopes to its neighbours.</summary>
		public void SmoothTangents(int index, float weight)
		{
			float before = index > 0 ? Slope(index - 1) : Slope(index);
			float after = index < stored.Length - 1 ? Slope(index) : before;
			stored[index].inTangent = stored[index].outTangent = before * (1 - weight) + after * weight;
		}

		float Slope(int from)
		{
			if (from + 1 >= stored.Length)
				return 0;
			return (stored[from + 1].value - stored[from].value) / (stored[from + 1].time - stored[from].time);
		}
	}

	public class AnimationClip : Object
	{
		readonly Dictionary<string, AnimationCurve> curves = new Dictionary<string, AnimationCurve>();

		public void SetCurve(string relativePath, Type type, string propertyName, AnimationCurve curve) => curves[relativePath + ":" + propertyName] = curve;

		/// <summary>Not engine API: the curve kept for a path and property, for the host to read.</summary>
		public AnimationCurve GetCurve(string relativePath, string propertyName) => curves.GetValueOrDefault(relativePath + ":" + propertyName);
	}
}
