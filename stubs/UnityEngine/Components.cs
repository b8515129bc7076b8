// Stand-in for the Unity engine (not Unity itself): the components, assets and GUI calls that the
// game's scripts use. Nothing is rendered or played: GUI keeps what a frame drew, as text.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum WrapMode { Default, Once, Loop }

	public enum PlayMode { StopSameLayer, StopAll }

	public class AnimationClip : Object { }

	public class AudioClip : Object { }

	public class AnimationState
	{
		public int layer;
		public WrapMode wrapMode;
		internal bool playing;
	}

	/// <summary>Clips play until another is played over them; a clip's state is made on first use.</summary>
	public class Animation : Behaviour
	{
		private Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public AnimationState this[string name] => states.TryGetValue(name, out var s) ? s : states[name] = new AnimationState();

		public void Play(string animation, PlayMode mode = PlayMode.StopSameLayer)
		{
			var played = this[animation];
			foreach (var s in states.Values)
				if (mode == PlayMode.StopAll || s.layer == played.layer) s.playing = false;
			played.playing = true;
		}

		public void CrossFade(string animation, float fadeLength, PlayMode mode) => Play(animation, mode);

		public bool IsPlaying(string name) => states.TryGetValue(name, out var s) && s.playing;

		internal override Component Copy()
		{
			var copy = (Animation)base.Copy();
			copy.states = new Dictionary<string, AnimationState>();
			return copy;
		}
	}

	/// <summary>Every collider counts as a sphere of radius around transform.position + center.</summary>
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public float radius = 0.5f;
		public Vector3 center;

		internal Vector3 Centre => transform.position + center;
	}

	public class CapsuleCollider : Collider
	{
		public float height = 2f;
	}

	[System.Flags]
	public enum RigidbodyConstraints
	{
		None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
		FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64
	}

	/// <summary>Its velocity moves its object each frame; there is no gravity.</summary>
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public RigidbodyConstraints constraints;
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;

		/// <summary>The active camera tagged MainCamera.</summary>
		public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

		/// <summary>A ray from the camera along its forward, whatever the viewport point.</summary>
		public Ray ViewportPointToRay(Vector3 position) => new Ray(transform.position, transform.forward);
	}

	public class Texture : Object
	{
		public int width;
		public int height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}

	public class GUITexture : Behaviour
	{
		public Rect pixelInset;
	}

	public class GUIStyle
	{
		public int fontSize;
	}

	public class GUISkin : Object
	{
		public GUIStyle[] customStyles;
	}

	public static class Screen
	{
		public static int width = 1280;
		public static int height = 800;
	}

	public enum EventType { Layout, MouseUp, Repaint }

	/// <summary>The event that the running OnGUI pass handles.</summary>
	public class Event
	{
		public static Event current;
		public EventType type;
	}

	/// <summary>Keeps what this frame's repaint drew, one line each, for the host to print.</summary>
	public static class GUI
	{
		public static readonly List<string> drawn = new List<string>();
		public static GUISkin skin;
		public static Matrix4x4 matrix;

		public static void Label(Rect position, string text, GUIStyle style) => Draw($"label \"{text}\" {position}");

		public static void DrawTexture(Rect position, Texture image) => Draw($"texture {image?.name} {position}");

		public static bool Button(Rect position, string text, GUIStyle style) => Pressed(position, $"button \"{text}\"");

		public static bool Button(Rect position, Texture image, GUIStyle style) => Pressed(position, $"button {image?.name}");

		static void Draw(string what)
		{
			if (Event.current.type == EventType.Repaint) drawn.Add(what);
		}

		/// <summary>A button takes the click on the mouse-up pass.</summary>
		static bool Pressed(Rect position, string what)
		{
			Draw($"{what} {position}");
			if (Event.current.type != EventType.MouseUp || Host.click is not Vector2 p || !position.Contains(p)) return false;
			Host.click = null;
			return true;
		}
	}

	public enum KeyCode { None, Escape, LeftControl, Space }

	public struct Touch
	{
		public Vector2 position;
	}

	/// <summary>The host sets the keys held and the touches (y upward) before a frame.</summary>
	public static class Input
	{
		public static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		public static readonly List<Touch> touches = new List<Touch>();
		static HashSet<KeyCode> before = new HashSet<KeyCode>();

		public static bool GetKey(KeyCode key) => held.Contains(key);
		public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !before.Contains(key);
		public static bool GetKeyUp(KeyCode key) => !held.Contains(key) && before.Contains(key);
		public static bool anyKeyDown => held.Any(k => !before.Contains(k));
		public static int touchCount => touches.Count;
		public static Touch GetTouch(int index) => touches[index];

		internal static void EndFrame() => before = new HashSet<KeyCode>(held);
	}
}
