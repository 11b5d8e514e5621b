// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour, MonoBehaviour,
// Transform): a plain replacement so that the scripts run under .NET. Not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// The object model the scripts run against: each GameObject joins Engine.scene when
	/// constructed, AddComponent wakes components at once, and a destroyed object compares equal to
	/// null.
	/// </summary>
	public class Object
	{
		static int lastId;
		internal readonly int id = ++lastId;
		internal bool destroyed;

		public virtual string name { get; set; }

		public static implicit operator bool(Object o)
		{
			return !ReferenceEquals(o, null) && !o.destroyed;
		}

		// A destroyed object equals null, as in Unity.
		public static bool operator ==(Object a, Object b)
		{
			bool aLive = a, bLive = b;
			return aLive && bLive ? ReferenceEquals(a, b) : aLive == bLive;
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			return ReferenceEquals(this, other);
		}

		public override int GetHashCode()
		{
			return id;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// Only a GameObject can be cloned here; passing a component throws
			// InvalidCastException, whereas Unity clones its object and returns the copied
			// component.
			return ((GameObject)original).Clone(position, rotation);
		}

		public static void Destroy(Object obj)
		{
			Engine.destroying.Add(obj);
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			return Engine.scene.Where(g => g.activeSelf).SelectMany(g => g.components).Where(type.IsInstanceOfType).ToArray();
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? ((Component)target).gameObject;
			go.kept = true;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool kept;
		bool active = true;

		public string tag = "Untagged";

		public Transform transform { get; private set; }

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.scene.Add(this);
		}

		public bool activeSelf
		{
			get { return active; }
		}

		public Collider collider
		{
			get { return GetComponent<Collider>(); }
		}

		public Light light
		{
			get { return GetComponent<Light>(); }
		}

		/// <summary>
		/// Only this object changes: its children stay active and keep running, whereas in Unity
		/// deactivating a parent deactivates the whole hierarchy beneath it.
		/// </summary>
		public void SetActive(bool value)
		{
			if (active == value)
				return;
			active = value;
			foreach (Component c in components.ToArray())
			{
				if (value)
					Engine.Wake(c);
				else if (c is Behaviour b && b.enabled)
					Engine.Send(c, "OnDisable");
			}
		}

		public T GetComponent<T>() where T : Component
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		internal Component AddComponent(Type type)
		{
			foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (!components.Any(required.type.IsInstanceOfType))
					AddComponent(required.type);
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			// Like Unity's serializer, public array and List fields start out empty rather than null.
			foreach (FieldInfo f in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				Type t = f.FieldType;
				if (f.GetValue(c) == null && t.IsArray)
					f.SetValue(c, Array.CreateInstance(t.GetElementType(), 0));
				else if (f.GetValue(c) == null && t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
					f.SetValue(c, Activator.CreateInstance(t));
			}
			components.Add(c);
			if (active)
				Engine.Wake(c);
			return c;
		}

		public void SendMessage(string methodName, object value = null)
		{
			// A message that no component handles is ignored here, whereas Unity's SendMessage
			// logs an error by default.
			foreach (Component c in components.ToArray())
				Engine.Send(c, methodName, value);
		}

		/// <summary>
		/// An active object by name, or by a path of names up through the parents.
		/// </summary>
		public static GameObject Find(string name)
		{
			string[] path = name.Split('/');
			foreach (GameObject go in Engine.scene)
			{
				Transform t = go.transform;
				int i = path.Length - 1;
				while (i >= 0 && t && t.name == path[i])
				{
					t = t.parent;
					i--;
				}
				if (i < 0 && go.active)
					return go;
			}
			return null;
		}

		internal GameObject Clone(Vector3 position, Quaternion rotation)
		{
			// Children are not copied, unlike with Unity's Instantiate, so references to the
			// original's children still point at the original's.
			GameObject copy = new GameObject(name + "(Clone)") { tag = tag, active = false };
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			// References to the original or its own components point at the copy's.
			var map = new Dictionary<Object, Object> { { this, copy }, { transform, copy.transform } };
			foreach (Component c in components)
				if (!(c is Transform))
					map[c] = copy.AddComponent(c.GetType());
			foreach (Component c in components.Where(c => !(c is Transform)))
			{
				for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
				{
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						object value = f.GetValue(c);
						f.SetValue(map[c], value is Object o && map.ContainsKey(o) ? map[o] : value);
					}
				}
			}
			copy.SetActive(true);
			return copy;
		}
	}

	public class Component : Object
	{
		internal bool awake;
		internal bool started;

		public GameObject gameObject { get; internal set; }

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public string tag
		{
			get { return gameObject.tag; }
		}

		public Rigidbody rigidbody
		{
			get { return GetComponent<Rigidbody>(); }
		}

		public Collider collider
		{
			get { return GetComponent<Collider>(); }
		}

		public Camera camera
		{
			get { return GetComponent<Camera>(); }
		}

		public AudioSource audio
		{
			get { return GetComponent<AudioSource>(); }
		}

		public Renderer renderer
		{
			get { return GetComponent<Renderer>(); }
		}

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component
	{
		bool m_Enabled = true;

		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value)
					return;
				m_Enabled = value;
				if (awake && gameObject.activeSelf)
					Engine.Send(this, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Engine.Run(this, routine);
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		// Only for names: positions are world positions.
		public Transform parent;

		public Quaternion localRotation
		{
			get { return rotation; }
		}

		public Vector3 localEulerAngles
		{
			get { return rotation.eulerAngles; }
		}

		public Vector3 forward
		{
			get { return rotation * new Vector3(0, 0, 1); }
		}

		public Vector3 right
		{
			get { return rotation * new Vector3(1, 0, 0); }
		}

		public Vector3 up
		{
			get { return rotation * Vector3.up; }
		}

		public void Rotate(float xAngle, float yAngle, float zAngle)
		{
			rotation = rotation * Quaternion.Euler(xAngle, yAngle, zAngle);
		}

		public Vector3 InverseTransformPoint(Vector3 position)
		{
			return Quaternion.Inverse(rotation) * (position - this.position);
		}
	}
}
