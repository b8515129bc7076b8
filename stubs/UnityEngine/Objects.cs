// Stand-in for the Unity engine (not Unity itself): scene objects, components and scripts, with
// only the calls the game's scripts make.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		/// <summary>A destroyed object, like a missing one, tests false.</summary>
		public static implicit operator bool(Object o) => o is not null && !o.destroyed;

		/// <summary>Takes effect at the end of the frame in which t scaled seconds have passed.</summary>
		public static void Destroy(Object obj, float t = 0f) => Host.destroyAt.Add((obj, Time.time + t));

		/// <summary>Copies the object and its components to the given place, as a root object.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var from = (GameObject)original;
			var copy = new GameObject(from.name + "(Clone)") { tag = from.tag };
			foreach (var c in from.components.Where(c => c is not Transform)) {
				var clone = c.Copy();
				clone.gameObject = copy;
				copy.components.Add(clone);
			}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public Type m_Type0;

		public RequireComponent(Type requiredComponent) => m_Type0 = requiredComponent;
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		public readonly Transform transform;
		public string tag = "Untagged";

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Host.scene.Add(this);
		}

		public GameObject gameObject => this;
		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy => activeSelf && (!transform.parent || transform.parent.gameObject.activeInHierarchy);
		public Animation animation => GetComponent<Animation>();
		public Rigidbody rigidbody => GetComponent<Rigidbody>();

		public void SetActive(bool value) => activeSelf = value;

		public void SetActiveRecursively(bool state)
		{
			SetActive(state);
			foreach (var child in Children()) child.SetActiveRecursively(state);
		}

		internal IEnumerable<GameObject> Children() => Host.scene.Where(g => g.transform.parent == transform).ToList();

		/// <summary>Adds first the components that the type's RequireComponent names and it lacks.</summary>
		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component AddComponent(Type componentType)
		{
			foreach (RequireComponent r in componentType.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
			var c = (Component)Activator.CreateInstance(componentType);
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

		/// <summary>The components of that type on this object and its active descendants.</summary>
		public Component[] GetComponentsInChildren(Type type) => !activeInHierarchy ? new Component[0]
			: components.Where(type.IsInstanceOfType).Concat(Children().SelectMany(g => g.GetComponentsInChildren(type))).ToArray();

		static IEnumerable<GameObject> Active => Host.scene.Where(g => g.activeInHierarchy);
		public static GameObject Find(string name) => Active.FirstOrDefault(g => g.name == name);
		public static GameObject FindGameObjectWithTag(string tag) => Active.FirstOrDefault(g => g.tag == tag);
		public static GameObject[] FindGameObjectsWithTag(string tag) => Active.Where(g => g.tag == tag).ToArray();

		/// <summary>Calls the method on every component of this object that has it.</summary>
		public void SendMessage(string methodName, object value = null)
		{
			foreach (var c in components.ToList()) Host.Call(c, methodName, value);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public GUITexture guiTexture => GetComponent<GUITexture>();
		public T GetComponent<T>() => gameObject.GetComponent<T>();

		internal virtual Component Copy() => (Component)MemberwiseClone();
	}

	/// <summary>Positions are kept relative to the parent, so children move with it; rotation is not.</summary>
	public class Transform : Component
	{
		private Transform parentTransform;
		public Vector3 localPosition;
		public Quaternion rotation = Quaternion.identity;

		public Transform parent
		{
			get => parentTransform;
			set { var p = position; parentTransform = value; position = p; }
		}

		public Vector3 position
		{
			get => parentTransform ? parentTransform.position + localPosition : localPosition;
			set => localPosition = parentTransform ? value - parentTransform.position : value;
		}

		public Transform root => parentTransform ? parentTransform.root : this;
		public Vector3 forward => rotation * new Vector3(0f, 0f, 1f);

		public void LookAt(Vector3 worldPosition) => rotation = Quaternion.LookRotation(worldPosition - position);
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		/// <summary>Calls the method after time scaled seconds.</summary>
		public void Invoke(string methodName, float time) => Host.invokes.Add((this, methodName, Time.time + time));

		public void StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Host.Call(this, methodName));

		/// <summary>Runs the routine to its first yield now, the rest in later frames.</summary>
		public void StartCoroutine(IEnumerator routine) => Host.Resume(this, routine);

		public static void print(object message) => Console.WriteLine(message);
	}

	public class WaitForSeconds
	{
		public readonly float seconds;

		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}
}
