// Stand-in for the Unity engine (not Unity itself): vectors, rotations and a sphere-only physics
// for the calls the game's scripts make.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public float magnitude => MathF.Sqrt(Dot(this, this));
		public Vector3 normalized => magnitude > 0f ? this / magnitude : this;

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);

		public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
		public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
		public static Vector3 Reflect(Vector3 inDirection, Vector3 inNormal) => inDirection - inNormal * (2f * Dot(inDirection, inNormal));

		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			var d = target - current;
			return d.magnitude <= maxDistanceDelta ? target : current + d.normalized * maxDistanceDelta;
		}

		public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity => new Quaternion(0f, 0f, 0f, 1f);

		/// <summary>Turned about y toward the direction, then pitched about x; no roll.</summary>
		public static Quaternion LookRotation(Vector3 forward)
		{
			float yaw = MathF.Atan2(forward.x, forward.z) / 2f;
			float pitch = -MathF.Atan2(forward.y, MathF.Sqrt(forward.x * forward.x + forward.z * forward.z)) / 2f;
			return new Quaternion(MathF.Cos(yaw) * MathF.Sin(pitch), MathF.Sin(yaw) * MathF.Cos(pitch), -MathF.Sin(yaw) * MathF.Sin(pitch), MathF.Cos(yaw) * MathF.Cos(pitch));
		}

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			var u = new Vector3(q.x, q.y, q.z);
			var t = Cross(u, v) * 2f;
			return v + t * q.w + Cross(u, t);
		}

		static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
	}

	/// <summary>Only carries GUI.matrix; the stand-in draws at the design size, unscaled.</summary>
	public struct Matrix4x4
	{
		public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s) => default;
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public bool Contains(Vector2 point) => point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;

		public override string ToString() => $"({x:0}, {y:0}, {width:0}, {height:0})";
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a = 1f)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color red => new Color(1f, 0f, 0f);
		public static Color green => new Color(0f, 1f, 0f);
	}

	public static class Mathf
	{
		public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();

		public static int Range(int min, int max) => random.Next(min, max);
	}

	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction.normalized;
		}
	}

	public struct RaycastHit
	{
		public Vector3 point, normal;
		public float distance;
		public Collider collider;
	}

	public static class Physics
	{
		static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		static List<Collider> Colliders() => Host.Active<Collider>().Where(c => c.enabled).ToList();

		public static bool Raycast(Ray ray, out RaycastHit hitInfo) => Raycast(ray.origin, ray.direction, out hitInfo);

		/// <summary>The nearest collider the ray enters, triggers left out; one it starts inside is not hit.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
		{
			hitInfo = default;
			var d = direction.normalized;
			// Unity's raycasts hit trigger colliders by default; this stub always skips them.
			foreach (var c in Colliders().Where(c => !c.isTrigger)) {
				var o = origin - c.Centre;
				float b = Vector3.Dot(o, d), disc = b * b - Vector3.Dot(o, o) + c.radius * c.radius;
				float t = disc < 0f ? -1f : -b - MathF.Sqrt(disc);
				if (t > 0f && (hitInfo.collider == null || t < hitInfo.distance)) {
					var point = origin + d * t;
					hitInfo = new RaycastHit { point = point, normal = (point - c.Centre).normalized, distance = t, collider = c };
				}
			}
			return hitInfo.collider != null;
		}

		/// <summary>Moves the rigidbodies, then sends OnTriggerEnter to a trigger that starts to overlap a collider.</summary>
		internal static void Step()
		{
			foreach (var body in Host.Active<Rigidbody>())
				body.transform.position += body.velocity * Time.deltaTime;
			var all = Colliders();
			foreach (var trigger in all.Where(c => c.isTrigger))
				foreach (var other in all.Where(c => c.gameObject != trigger.gameObject)) {
					// Unity sends OnTriggerEnter to both objects, and only when one of them has a
					// Rigidbody. This stub sends it to the trigger's object alone, for any
					// overlap, and never sends OnTriggerExit.
					if (Vector3.Distance(trigger.Centre, other.Centre) >= trigger.radius + other.radius) touching.Remove((trigger, other));
					else if (touching.Add((trigger, other))) trigger.gameObject.SendMessage("OnTriggerEnter", other);
				}
		}
	}

	/// <summary>The debug lines show nowhere; Log writes to the console.</summary>
	public static class Debug
	{
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }

		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }

		public static void Log(object message) => Console.WriteLine(message);
	}
}
