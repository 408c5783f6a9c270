// Stand-in for the game engine's built-in components (UnityEngine 3). Nothing is drawn or heard: each keeps
// the state the scripts set, for the scripts and the host to read. Art is absent: materials are blank.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// An orthographic camera looking along +z: screen (0,0) is the view's bottom-left corner and
	/// (Screen.width, Screen.height) its top-right; a screen point's z is the distance in front of it.
	/// </summary>
	public sealed class Camera : Behaviour
	{
		public bool orthographic = true;
		public float orthographicSize = 5;

		public float aspect { get { return Screen.width / (float)Screen.height; } }

		/// <summary>The camera of the first active scene object tagged "MainCamera".</summary>
		public static Camera main
		{
			get
			{
				GameObject go = Host.objects.FirstOrDefault(g => g.tag == "MainCamera" && g.Live && g.camera != null);
				return go == null ? null : go.camera;
			}
		}

		public static Camera mainCamera { get { return main; } }

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x / Screen.width - 0.5f) * 2 * orthographicSize * aspect,
				c.y + (p.y / Screen.height - 0.5f) * 2 * orthographicSize, c.z + p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(((p.x - c.x) / (2 * orthographicSize * aspect) + 0.5f) * Screen.width,
				((p.y - c.y) / (2 * orthographicSize) + 0.5f) * Screen.height, p.z - c.z);
		}

		public Ray ScreenPointToRay(Vector3 p)
		{
			return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), Vector3.forward);
		}
	}

	/// <summary>A box centred on its transform with the size of |lossyScale| (see Physics).</summary>
	public class Collider : Component { }

	public sealed class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool useGravity = true;

		/// <summary>Accelerates for one fixed step.</summary>
		public void AddForce(Vector3 force, ForceMode mode) { velocity += force * Host.step; }
	}

	public sealed class Material : Object
	{
		public Color color = Color.white;
		public readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

		public Material(string name) { this.name = name; }

		public void SetColor(string propertyName, Color value) { colors[propertyName] = value; }

		internal Material Clone()
		{
			Material m = new Material(name) { color = color };
			foreach (KeyValuePair<string, Color> c in colors) m.colors[c.Key] = c.Value;
			return m;
		}
	}

	public sealed class Renderer : Component
	{
		public bool enabled = true;
		Material mat;

		/// <summary>This renderer's own material; a blank one until one is set.</summary>
		public Material material
		{
			get { return mat ?? (mat = new Material("Default")); }
			set { mat = value; }
		}

		/// <summary>Whether its box meets the main camera's view.</summary>
		public bool isVisible
		{
			get
			{
				Camera cam = Camera.main;
				if (cam == null) return false;
				Vector3 p = transform.position, s = transform.lossyScale, c = cam.transform.position;
				float w = cam.orthographicSize * cam.aspect, h = cam.orthographicSize;
				return Math.Abs(p.x - c.x) < w + Math.Abs(s.x) / 2 && Math.Abs(p.y - c.y) < h + Math.Abs(s.y) / 2;
			}
		}
	}

	public sealed class AudioSource : Behaviour
	{
		public float volume = 1;
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
		public void Pause() { isPlaying = false; }
	}

	public static class AudioListener
	{
		public static bool pause;
		public static float volume = 1;
	}

	public sealed class Light : Behaviour
	{
		public float intensity = 1;
	}

	public sealed class Animation : Behaviour
	{
		/// <summary>The clip played last.</summary>
		public string played;

		public bool Play(string animation)
		{
			played = animation;
			return true;
		}
	}

	public sealed class ParticleEmitter : Component
	{
		public bool emit;
		public Vector3 worldVelocity;
	}

	public sealed class TextMesh : Component
	{
		public string text = "";
	}

	public enum TextAnchor { UpperLeft, MiddleLeft }

	public sealed class GUIStyle
	{
		public TextAnchor alignment;
		public int fontSize;
	}

	public sealed class GUISkin
	{
		public GUIStyle textField = new GUIStyle();
	}

	public static class GUI
	{
		public static GUISkin skin = new GUISkin();
		public static Color contentColor = Color.white;
		/// <summary>Where the last text field lay and what it held.</summary>
		public static Rect textFieldRect;
		public static string textFieldText;

		/// <summary>Returns the text with what the host typed this frame appended, cut to maxLength.</summary>
		public static string TextField(Rect position, string text, int maxLength)
		{
			text += Host.typed;
			if (text.Length > maxLength) text = text.Substring(0, maxLength);
			textFieldRect = position;
			textFieldText = text;
			return text;
		}

		internal static void Reset()
		{
			skin = new GUISkin();
			contentColor = Color.white;
			textFieldText = null;
		}
	}
}
