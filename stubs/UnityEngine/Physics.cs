// Stand-in for the Unity engine: bodies, colliders, contacts, raycasts and the camera. No simulation:
// contacts are reported by the host.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode2D
	{
		Force,
		Impulse
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float angularVelocity;
		public bool isKinematic;
		public float gravityScale = 1f;
		public float mass = 1f;

		public void AddForce(Vector2 force) { AddForce(force, ForceMode2D.Force); }

		// An impulse changes the velocity at once; a force acts over the frame's time.
		public void AddForce(Vector2 force, ForceMode2D mode)
		{
			// The velocity changes at the call, using Time.deltaTime for a force; Unity instead
			// applies either mode in its next physics step.
			velocity = velocity + force * ((mode == ForceMode2D.Impulse ? 1f : Time.deltaTime) / mass);
		}
	}

	public class Collider2D : Behaviour
	{
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
	}

	public class BoxCollider2D : Collider2D
	{
	}

	public class DistanceJoint2D : Behaviour
	{
		public Rigidbody2D connectedBody;
	}

	public struct ContactPoint2D
	{
		public Vector2 point;
	}

	public class Collision2D
	{
		public GameObject gameObject { get; internal set; }
		public Collider2D collider { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public ContactPoint2D[] contacts { get; internal set; }
	}

	public static class Physics2D
	{
		internal static readonly HashSet<(Collider2D, Collider2D)> ignored = new HashSet<(Collider2D, Collider2D)>();

		public static void IgnoreCollision(Collider2D a, Collider2D b)
		{
			ignored.Add((a, b));
			ignored.Add((b, a));
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}

	public class Collision
	{
	}

	public struct Ray
	{
		public Vector3 origin;
		public Vector3 direction;

		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Transform transform { get { return collider == null ? null : collider.transform; } }
		public float distance { get; internal set; }
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hit) { return Raycast(ray, out hit, float.PositiveInfinity); }

		// The nearest enabled box whose x and y hold the ray's origin.
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance)
		{
			hit = new RaycastHit();
			foreach (GameObject go in Engine.objects)
			{
				BoxCollider box = go.GetComponent<BoxCollider>();
				if (box == null || !box.enabled || !go.activeInHierarchy) continue;
				Vector3 scale = go.transform.lossyScale;
				Vector3 center = go.transform.position + Vector3.Scale(box.center, scale);
				float halfWidth = Mathf.Abs(box.size.x * scale.x) / 2, halfHeight = Mathf.Abs(box.size.y * scale.y) / 2;
				// The ray's direction is ignored. A box is hit when the origin's x and y lie
				// within its scaled size, and the distance is the z gap on either side, whereas
				// Unity casts along the direction.
				if (Mathf.Abs(ray.origin.x - center.x) > halfWidth || Mathf.Abs(ray.origin.y - center.y) > halfHeight) continue;
				float along = Mathf.Abs(center.z - ray.origin.z);
				if (along > distance || hit.collider != null && along >= hit.distance) continue;
				hit.collider = box;
				hit.distance = along;
			}
			return hit.collider != null;
		}
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 240f;
		public float far = 1000f;

		public static Camera main
		{
			get
			{
				GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
				return go == null ? null : go.GetComponent<Camera>();
			}
		}

		public Vector3 ScreenToWorldPoint(Vector3 screen)
		{
			float unitsPerPixel = 2 * orthographicSize / Screen.height;
			Vector3 at = transform.position;
			return new Vector3(at.x + (screen.x - Screen.width / 2f) * unitsPerPixel,
				at.y + (screen.y - Screen.height / 2f) * unitsPerPixel, at.z + screen.z);
		}

		public Ray ScreenPointToRay(Vector3 screen)
		{
			Vector3 point = ScreenToWorldPoint(new Vector3(screen.x, screen.y, 0f));
			return new Ray(point, Vector3.forward);
		}
	}
}
