// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component,
// Transform): only the members that the game scripts call, plus what the host needs to build a scene.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// Only a GameObject original is accepted here: a Component original fails this cast.
			// Unity clones the component's whole GameObject and returns the copied component.
			GameObject go = ((GameObject)original).Clone();
			go.transform.position = position;
			go.transform.rotation = rotation;
			if (!Engine.loading)
				go.Awaken();
			return go;
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			var found = Engine.objects.Where(o => o.activeInHierarchy)
				.SelectMany(o => o.components).Where(type.IsInstanceOfType).ToArray();
			Array result = Array.CreateInstance(type, found.Length);
			Array.Copy(found, result, found.Length);
			return (Object[])result;
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		readonly bool inScene;
		public string tag = "Untagged";
		public Transform transform { get; }
		public GameObject gameObject => this;
		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy => inScene && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public GameObject(string name) : this(name, true) { }

		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			this.inScene = inScene;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			if (inScene)
				Engine.objects.Add(this);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			if (!Engine.loading && activeInHierarchy && c is MonoBehaviour mb)
				mb.Awaken();
			return c;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

		public T[] GetComponents<T>() => components.OfType<T>().ToArray();

		/// <summary>
		/// The name is matched whole against every object in Engine.objects. Unity's
		/// GameObject.Find also takes a path with slashes, which never matches here.
		/// </summary>
		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

		public void SendMessage(string methodName) => SendMessage(methodName, null);

		public void SendMessage(string methodName, object value)
		{
			if (!Engine.Send(this, methodName, value))
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public void SetActive(bool value)
		{
			if (value == activeSelf)
				return;
			if (value)
			{
				activeSelf = true;
				if (!Engine.loading)
					Awaken();
				return;
			}
			var was = Subtree().Where(o => o.activeInHierarchy).ToList();
			activeSelf = false;
			if (Engine.loading)
				return;
			foreach (var mb in was.SelectMany(o => o.components).OfType<MonoBehaviour>())
				mb.Disable();
		}

		internal IEnumerable<GameObject> Subtree() =>
			new[] { this }.Concat(transform.children.SelectMany(t => t.gameObject.Subtree()));

		// Awake and OnEnable for every behaviour of this object and its children that is now active.
		internal void Awaken()
		{
			foreach (var mb in Subtree().Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<MonoBehaviour>().ToList())
				mb.Awaken();
		}

		// A copy of this object and its components (the templates that the scenes copy have no children).
		internal GameObject Clone()
		{
			var go = new GameObject(name + "(Clone)") { tag = tag, activeSelf = activeSelf };
			go.transform.localScale = transform.localScale;
			foreach (var c in components.Skip(1))
				go.components.Add(c.CloneFor(go));
			return go;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public new string name => gameObject.name;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public Component GetComponent(Type type) => gameObject.GetComponent(type);

		internal virtual Component CloneFor(GameObject owner)
		{
			var c = (Component)MemberwiseClone();
			c.gameObject = owner;
			return c;
		}
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;

		public bool enabled
		{
			get => isEnabled;
			set
			{
				if (value == isEnabled)
					return;
				isEnabled = value;
				if (this is MonoBehaviour mb && gameObject.activeInHierarchy)
				{
					if (value) mb.Awaken(); else Engine.Call(mb, "OnDisable");
				}
			}
		}
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Transform parent
		{
			get => parentTransform;
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		public Vector3 position
		{
			get => parent == null ? localPosition : parent.position + parent.rotation * Vector3.Scale(parent.localScale, localPosition);
			set => localPosition = parent == null ? value : Vector3.Unscale(Quaternion.Inverse(parent.rotation) * (value - parent.position), parent.localScale);
		}

		public Quaternion rotation
		{
			get => parent == null ? localRotation : parent.rotation * localRotation;
			set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
		}

		public Vector3 localEulerAngles
		{
			get => localRotation.eulerAngles;
			set => localRotation = Quaternion.Euler(value.x, value.y, value.z);
		}

		/// <summary>
		/// Only direct children are searched, by exact name. Unity's Transform.Find also follows a
		/// path such as "a/b" down the hierarchy.
		/// </summary>
		public Transform Find(string childName) => children.FirstOrDefault(c => c.name == childName);
	}
}
