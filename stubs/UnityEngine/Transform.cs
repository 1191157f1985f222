// Stand-in for the Unity engine: Transform, composed through its parents.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;

		static Vector3 inverse(Vector3 s)
		{
			return new Vector3(s.x == 0 ? 0 : 1 / s.x, s.y == 0 ? 0 : 1 / s.y, s.z == 0 ? 0 : 1 / s.z);
		}

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.pointToWorld(localPosition); }
			set { localPosition = parentTransform == null ? value : parentTransform.pointToLocal(value); }
		}

		Vector3 pointToWorld(Vector3 local) { return position + rotation * Vector3.Scale(lossyScale, local); }

		Vector3 pointToLocal(Vector3 world)
		{
			return Vector3.Scale(inverse(lossyScale), Quaternion.Inverse(rotation) * (world - position));
		}

		public Quaternion rotation
		{
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 lossyScale
		{
			// Scales multiply axis by axis and ignore rotation here, whereas Unity's lossyScale
			// comes from the whole world matrix, so a rotated parent with uneven scale gives a
			// different value.
			get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); }
		}

		// Keeps the world position, rotation and scale.
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				if (ReferenceEquals(value, parentTransform)) return;
				Vector3 worldPosition = position;
				Quaternion worldRotation = rotation;
				Vector3 worldScale = lossyScale;
				List<GameObject> before = Engine.activeIn(gameObject);
				attach(value);
				position = worldPosition;
				rotation = worldRotation;
				localScale = value == null ? worldScale : Vector3.Scale(worldScale, inverse(value.lossyScale));
				Engine.applyActivation(gameObject, before);
			}
		}

		internal void attach(Transform newParent)
		{
			if (parentTransform != null) parentTransform.children.Remove(this);
			parentTransform = newParent;
			if (newParent != null) newParent.children.Add(this);
		}

		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }

		public void Translate(Vector3 translation) { position = position + rotation * translation; }
		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index) { return children[index]; }

		// A direct child, or a path such as "a/b"; inactive children count.
		public Transform FindChild(string name)
		{
			Transform current = this;
			foreach (string part in name.Split('/'))
			{
				Transform next = null;
				foreach (Transform child in current.children)
				{
					if (child.name == part) { next = child; break; }
				}
				if (next == null) return null;
				current = next;
			}
			return current;
		}

		/// <summary>
		/// Enumerates a copy of the child list, so reparenting children inside a foreach skips none
		/// of them, unlike Unity's enumerator, which reads children by index as it goes.
		/// </summary>
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
	}
}
