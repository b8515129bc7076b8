// Stand-in for the Unity engine (not Unity itself): the frame loop, and what a host program needs
// to drive it (the scene builder, the click, prefabs that are not in the scene).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		/// <summary>Lays out scene n; Application.LoadLevel calls it at the end of the frame.</summary>
		public static Action<int> LoadScene;

		/// <summary>A click in GUI coordinates (y downward) for the next frame; the first GUI.Button under it takes it.</summary>
		public static Vector2? click;

		public static int frame;
		public const float frameTime = 1f / 60f;

		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal static readonly List<(Object obj, float at)> destroyAt = new List<(Object, float)>();
		internal static readonly List<(MonoBehaviour owner, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
		static readonly List<(MonoBehaviour owner, IEnumerator routine, float at, int frame)> routines = new List<(MonoBehaviour, IEnumerator, float, int)>();
		internal static int? levelToLoad;

		/// <summary>An object kept out of the scene, for Instantiate to copy.</summary>
		public static GameObject Prefab(string name)
		{
			var g = new GameObject(name);
			scene.Remove(g);
			return g;
		}

		/// <summary>One frame: Start, physics, Update, due invokes and coroutines, OnGUI for each event, destroys, a level load.</summary>
		public static void Frame()
		{
			frame++;
			Time.deltaTime = frameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (var s in Scripts().Where(s => !s.started))
				if (s.enabled) {
					s.started = true;
					Call(s, "Start");
				}
			Physics.Step();
			Send("Update");
			foreach (var i in invokes.Where(i => i.at <= Time.time).ToList()) {
				invokes.Remove(i);
				if (i.owner) Call(i.owner, i.method);
			}
			foreach (var r in routines.Where(r => r.at <= Time.time && r.frame < frame).ToList()) {
				routines.Remove(r);
				if (r.owner) Resume(r.owner, r.routine);
			}
			GUI.drawn.Clear();
			// OnGUI runs once an event, as in Unity: a layout, the click if there is one, a repaint.
			foreach (var type in click == null ? new[] { EventType.Layout, EventType.Repaint } : new[] { EventType.Layout, EventType.MouseUp, EventType.Repaint }) {
				Event.current = new Event { type = type };
				Send("OnGUI");
			}
			click = null;
			foreach (var d in destroyAt.Where(d => d.at <= Time.time).ToList()) {
				destroyAt.Remove(d);
				Kill(d.obj);
			}
			Input.EndFrame();
			if (levelToLoad is int level) {
				levelToLoad = null;
				foreach (var g in scene.ToList()) Kill(g);
				invokes.Clear();
				routines.Clear();
				destroyAt.Clear();
				Application.loadedLevel = level;
				LoadScene(level);
			}
		}

		/// <summary>The components of that type on active objects, in the order the objects were made.</summary>
		internal static List<T> Active<T>() => scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToList();

		/// <summary>Enabled scripts on active objects.</summary>
		static List<MonoBehaviour> Scripts() => Active<MonoBehaviour>().Where(s => s.enabled).ToList();

		static void Send(string message)
		{
			foreach (var s in Scripts().Where(s => s.started))
				if (s && s.enabled && s.gameObject.activeInHierarchy) Call(s, message);
		}

		internal static object Call(object target, string method, object arg = null)
		{
			var m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return m?.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { arg });
		}

		internal static void Resume(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine.MoveNext())
				routines.Add((owner, routine, Time.time + (routine.Current is WaitForSeconds w ? w.seconds : 0f), frame));
		}

		static void Kill(Object obj)
		{
			if (!obj) return;
			if (obj is Component c) {
				c.gameObject.components.Remove(c);
			} else if (obj is GameObject g) {
				foreach (var child in g.Children()) Kill(child);
				g.components.ForEach(x => x.destroyed = true);
				scene.Remove(g);
			}
			obj.destroyed = true;
		}
	}
}
