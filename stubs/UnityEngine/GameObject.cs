// Stand-in for the Unity engine: GameObject, its components, activation, messages and lookups.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeValue = true;
		internal bool keptOnLoad;
		readonly Transform ownTransform;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			tag = "Untagged";
			ownTransform = new Transform();
			ownTransform.owner = this;
			components.Add(ownTransform);
			Engine.objects.Add(this);
		}

		public Transform transform { get { return ownTransform; } }
		public string tag { get; set; }

		public bool activeSelf { get { return activeValue; } }

		public bool activeInHierarchy
		{
			get { return activeValue && (ownTransform.parent == null || ownTransform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (value == activeValue || destroyed) return;
			List<GameObject> before = Engine.activeIn(this);
			activeValue = value;
			Engine.applyActivation(this, before);
		}

		// Awake and OnEnable run at once when the object is active.
		public T AddComponent<T>() where T : Component
		{
			T component = (T)Activator.CreateInstance(typeof(T), true);
			component.owner = this;
			components.Add(component);
			MonoBehaviour behaviour = component as MonoBehaviour;
			if (behaviour != null)
			{
				Engine.behaviours.Add(behaviour);
				if (activeInHierarchy) Engine.wake(behaviour);
			}
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component c in components)
			{
				if (c is T && !c.destroyed) return (T)c;
			}
			return null;
		}

		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
		public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }

		public void SendMessage(string methodName) { sendMessage(methodName, null, false, true); }
		public void SendMessage(string methodName, object value) { sendMessage(methodName, value, true, true); }

		// Every behaviour with such a method gets it, whatever its access; none logs an error if one is required.
		internal void sendMessage(string methodName, object value, bool withValue, bool requireReceiver)
		{
			if (!activeInHierarchy) return;
			bool received = false;
			foreach (Component c in components.ToArray())
			{
				MonoBehaviour behaviour = c as MonoBehaviour;
				if (behaviour == null) continue;
				MethodInfo method = Engine.findMethod(behaviour.GetType(), methodName);
				if (method == null) continue;
				received = true;
				int count = method.GetParameters().Length;
				object[] args = count == 0 ? null : new object[] { withValue ? value : null };
				Engine.call(behaviour, method, args);
			}
			if (!received && requireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find(string name)
		{
			foreach (GameObject go in Engine.objects)
			{
				// The name is matched whole, so "Parent/Child" finds only an object named exactly
				// that, while Unity's Find follows such a path down the hierarchy.
				if (go.name == name && go.activeInHierarchy && !go.destroyed) return go;
			}
			return null;
		}

		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }

		public static GameObject FindGameObjectWithTag(string tag)
		{
			GameObject[] found = FindGameObjectsWithTag(tag);
			return found.Length > 0 ? found[0] : null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> found = new List<GameObject>();
			foreach (GameObject go in Engine.objects)
			{
				// A tag that is not defined gives an empty array here, and null from
				// FindGameObjectWithTag, unlike Unity, which throws a UnityException for it.
				if (go.tag == tag && go.activeInHierarchy && !go.destroyed) found.Add(go);
			}
			return found.ToArray();
		}
	}

	public class Component : Object
	{
		internal GameObject owner;

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }

		public string tag
		{
			get { return owner.tag; }
			set { owner.tag = value; }
		}

		public override string name
		{
			get { return owner.name; }
			set { owner.name = value; }
		}

		public T GetComponent<T>() where T : Component { return owner.GetComponent<T>(); }

		public Rigidbody2D rigidbody2D { get { return owner.rigidbody2D; } }
		public Collider2D collider2D { get { return owner.collider2D; } }
		public Collider collider { get { return owner.collider; } }
		public AudioSource audio { get { return owner.audio; } }
		public Renderer renderer { get { return owner.renderer; } }
		public ParticleSystem particleSystem { get { return owner.particleSystem; } }
		public ParticleEmitter particleEmitter { get { return owner.particleEmitter; } }

		// A new component with the serialized (public or [SerializeField]) fields copied, as Instantiate does.
		internal virtual Component cloneFor(GameObject go)
		{
			Component copy = (Component)Activator.CreateInstance(GetType(), true);
			copy.owner = go;
			for (Type t = GetType(); t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// Unlike Unity, public fields marked NonSerialized are copied too. Instances
					// of plain serializable classes, held directly or in an array or list, are
					// shared with the original here, where Unity deep-copies them. Other
					// collections, such as dictionaries, are shared as well, where Unity leaves
					// them at their initial value.
					if (!f.IsPublic && !f.IsDefined(typeof(SerializeField)) || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					object value = f.GetValue(this);
					if (value is Array) value = ((Array)value).Clone();
					else if (value is IList && value.GetType().IsGenericType) value = Activator.CreateInstance(value.GetType(), value);
					f.SetValue(copy, value);
				}
			}
			return copy;
		}
	}

	public class Behaviour : Component
	{
		bool enabledValue = true;

		public bool enabled
		{
			get { return enabledValue; }
			set
			{
				if (value == enabledValue) return;
				enabledValue = value;
				enabledChanged();
			}
		}

		internal virtual void enabledChanged() { }

		internal override Component cloneFor(GameObject go)
		{
			Behaviour copy = (Behaviour)base.cloneFor(go);
			copy.enabledValue = enabledValue;
			return copy;
		}
	}
}
