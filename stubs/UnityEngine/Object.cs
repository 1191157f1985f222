// Stand-in for the Unity engine: the base of every engine object, with destruction and cloning.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		internal bool destroyPending;
		string objectName = "";

		public virtual string name
		{
			get { return objectName; }
			set { objectName = value; }
		}

		static bool isNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

		// A destroyed object compares equal to null, as in Unity.
		public static bool operator ==(Object a, Object b)
		{
			bool an = isNull(a), bn = isNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static implicit operator bool(Object o) { return !isNull(o); }

		public override bool Equals(object o) { return ReferenceEquals(this, o) || o == null && destroyed; }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name; }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }

		// Takes effect at the end of the frame, or after t scaled seconds.
		public static void Destroy(Object obj, float t)
		{
			if (isNull(obj) || obj.destroyPending) return;
			if (obj is Transform)
			{
				Debug.LogError("Destroying the transform component is not allowed.");
				return;
			}
			Engine.scheduleDestroy(obj, t);
		}

		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj is Component ? ((Component)obj).gameObject : obj as GameObject;
			if (go != null) go.transform.root.gameObject.keptOnLoad = true;
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			List<T> found = new List<T>();
			foreach (GameObject go in Engine.objects.ToArray())
			{
				if (!go.activeInHierarchy) continue;
				if (go is T) found.Add((T)(Object)go);
				foreach (Component c in go.components)
				{
					if (c is T) found.Add((T)(Object)c);
				}
			}
			return found.ToArray();
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return (T)Instantiate((Object)original, position, rotation);
		}

		// Clones the whole hierarchy; fields that point into it point at the copy.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// Only a GameObject or a Component can be cloned here: any other Object fails the cast
			// with an InvalidCastException, while Unity clones it as well.
			GameObject source = original is Component ? ((Component)original).gameObject : (GameObject)original;
			Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
			List<Component> cloned = new List<Component>();
			GameObject copy = cloneTree(source, copies, cloned);
			foreach (Component c in cloned) remapFields(c, copies);
			copy.name = source.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			if (copy.activeInHierarchy) Engine.activate(copy);
			return copies[original];
		}

		static GameObject cloneTree(GameObject source, Dictionary<Object, Object> copies, List<Component> cloned)
		{
			GameObject go = new GameObject(source.name);
			go.tag = source.tag;
			go.activeValue = source.activeSelf;
			copies[source] = go;
			copies[source.transform] = go.transform;
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localRotation = source.transform.localRotation;
			go.transform.localScale = source.transform.localScale;
			foreach (Transform child in source.transform)
			{
				GameObject childCopy = cloneTree(child.gameObject, copies, cloned);
				childCopy.transform.attach(go.transform);
			}
			foreach (Component c in source.components)
			{
				if (c is Transform) continue;
				Component copy = c.cloneFor(go);
				copies[c] = copy;
				go.components.Add(copy);
				if (copy is MonoBehaviour) Engine.behaviours.Add((MonoBehaviour)copy);
				cloned.Add(copy);
			}
			return go;
		}

		static void remapFields(Component c, Dictionary<Object, Object> copies)
		{
			for (Type t = c.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!f.IsPublic && f.DeclaringType.Namespace == "UnityEngine") continue;
					object value = f.GetValue(c);
					Object target = value as Object;
					if (!ReferenceEquals(target, null) && copies.ContainsKey(target))
					{
						f.SetValue(c, copies[target]);
					}
					else if (value is Array && typeof(Object).IsAssignableFrom(f.FieldType.GetElementType()))
					{
						Array items = (Array)((Array)value).Clone();
						for (int i = 0; i < items.Length; i++)
						{
							Object item = items.GetValue(i) as Object;
							if (!ReferenceEquals(item, null) && copies.ContainsKey(item)) items.SetValue(copies[item], i);
						}
						f.SetValue(c, items);
					}
				}
			}
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute
	{
	}

	public class UnityException : Exception
	{
		public UnityException(string message) : base(message) { }
	}
}
