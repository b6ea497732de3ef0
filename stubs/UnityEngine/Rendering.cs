// Plain stand-in for the Unity engine, written from its callers in src/ and example/: what would be drawn is kept and
// described in text (Engine.View), and the GUI puts its text into the frame's view.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material
	{
		public Color color = Color.white;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();

		public Material[] materials { get { return new Material[]{material}; } }

		/// <summary>
		/// Each copy gets a Material of its own.
		/// </summary>
		internal override Object Copy()
		{
			Renderer r = (Renderer)base.Copy();
			r.material = new Material();
			r.material.color = material.color;
			return r;
		}

		internal override string Shown()
		{
			return enabled ? "colour " + material.color : null;
		}
	}

	public class TextMesh : Component
	{
		public string text = string.Empty;
		public Color color = Color.white;

		internal override string Shown()
		{
			return text == string.Empty ? null : "text \"" + text + "\" " + color;
		}
	}

	public class LineRenderer : Renderer
	{
		private Vector3[] positions = new Vector3[0];
		private Color startColor = Color.white;
		private Color endColor = Color.white;

		public void SetVertexCount(int aCount)
		{
			positions = new Vector3[aCount];
		}

		public void SetPosition(int aIndex, Vector3 aPosition)
		{
			positions[aIndex] = aPosition;
		}

		public void SetColors(Color aStart, Color aEnd)
		{
			startColor = aStart;
			endColor = aEnd;
		}

		public Vector3 GetPosition(int aIndex)
		{
			return positions[aIndex];
		}

		internal override string Shown()
		{
			if (positions.Length == 0) {
				return null;
			}
			return "line " + positions[0] + " to " + positions[positions.Length - 1] + ", " + startColor + " to " + endColor;
		}
	}

	public enum WrapMode
	{
		Loop,
		ClampForever
	}

	public class AnimationState
	{
		public int layer;
		public WrapMode wrapMode;

		/// <summary>
		/// The art is missing, so there are no bones to mix.
		/// </summary>
		public void AddMixingTransform(Transform aMix)
		{
		}
	}

	/// <summary>
	/// Keeps a state per clip name, made when first asked for, and the clip playing on each layer.
	/// </summary>
	public class Animation : Behaviour
	{
		public WrapMode wrapMode;

		private Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		private SortedDictionary<int, string> playing = new SortedDictionary<int, string>();

		public AnimationState this[string aName]
		{
			get {
				if (!states.ContainsKey(aName)) {
					states[aName] = new AnimationState();
					states[aName].wrapMode = wrapMode;
				}
				return states[aName];
			}
		}

		public void Play(string aName)
		{
			playing[this[aName].layer] = aName;
		}

		public void CrossFade(string aName, float aFadeLength)
		{
			Play(aName);
		}

		public bool IsPlaying(string aName)
		{
			string clip;
			return playing.TryGetValue(this[aName].layer, out clip) && clip == aName;
		}

		internal override string Shown()
		{
			return playing.Count == 0 ? null : "playing " + string.Join(", ", playing.Values);
		}
	}

	/// <summary>
	/// Looks along z, with a fixed number of pixels a unit around its x and y.
	/// </summary>
	public class Camera : Behaviour
	{
		public const float pixelsPerUnit = 40;

		public Color backgroundColor;

		/// <summary>
		/// The first camera made in the running scene.
		/// </summary>
		public static Camera main { get { return Engine.Running<Camera>()[0]; } }

		public Vector3 ScreenToWorldPoint(Vector3 aScreenPoint)
		{
			Vector3 pos = transform.position;
			return new Vector3(pos.x + (aScreenPoint.x - Screen.width / 2) / pixelsPerUnit,
				pos.y + (aScreenPoint.y - Screen.height / 2) / pixelsPerUnit, pos.z + aScreenPoint.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 aWorldPoint)
		{
			Vector3 d = aWorldPoint - transform.position;
			return new Vector3(d.x * pixelsPerUnit + Screen.width / 2, d.y * pixelsPerUnit + Screen.height / 2, d.z);
		}
	}

	public static class Screen
	{
		public const int width = 800;
		public const int height = 600;
	}

	public class GUIStyleState
	{
		public Color textColor;
	}

	public class GUIStyle
	{
		public int fontSize;
		public GUIStyleState normal = new GUIStyleState();
	}

	public class GUISkin
	{
	}

	/// <summary>
	/// Nothing is drawn, so the layout calls place nothing; labels and buttons put their text into the
	/// frame's view.
	/// </summary>
	public static class GUILayout
	{
		public static void BeginArea(Rect aScreenRect) { }
		public static void EndArea() { }
		public static void BeginHorizontal() { }
		public static void EndHorizontal() { }
		public static void BeginVertical() { }
		public static void EndVertical() { }
		public static void FlexibleSpace() { }

		public static void Label(string aText, GUIStyle aStyle)
		{
			Engine.gui.Add(aText.Trim());
		}

		/// <summary>
		/// Clicked when the frame's words name it.
		/// </summary>
		public static bool Button(string aText)
		{
			Engine.gui.Add("[" + aText + "]");
			return Input.Held(aText.ToLower());
		}
	}
}
