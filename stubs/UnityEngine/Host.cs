// Stand-in for the Unity engine: the host's part. A host (the example, a test) plays the engine's role
// through this class alone: it steps frames, loads scenes through its own loader, reports contacts and
// touches, pauses, resumes and quits the application, and resets everything between runs.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Host
	{
		public static readonly List<string> log = new List<string>();
		public static readonly List<string> errors = new List<string>();
		public static readonly List<string> openedUrls = new List<string>();
		public static bool echo = true;

		// Builds the objects of the scene that Application.LoadLevel names.
		public static Action<string> sceneLoader;

		public static void Step(float deltaTime) { Engine.step(deltaTime); }

		public static void Run(float seconds, float deltaTime = 1f / 30f)
		{
			for (float t = 0; t < seconds - 1e-4f; t += deltaTime) Engine.step(deltaTime);
		}

		// The first scene: its objects are built at once.
		public static void LoadScene(string name) { Engine.loadLevel(name); }

		public static void SetScreen(int width, int height)
		{
			Screen.width = width;
			Screen.height = height;
		}

		// Both objects get OnCollisionEnter2D, unless a collider is missing or off, or the pair is ignored.
		public static bool Contact(GameObject a, GameObject b, Vector2 point)
		{
			if (!touching(a, b)) return false;
			send(a, b, "OnCollisionEnter2D", point);
			send(b, a, "OnCollisionEnter2D", point);
			return true;
		}

		static bool touching(GameObject a, GameObject b)
		{
			Collider2D ca = a.collider2D, cb = b.collider2D;
			return ca != null && cb != null && ca.enabled && cb.enabled && a.activeInHierarchy && b.activeInHierarchy
				&& !Physics2D.ignored.Contains((ca, cb));
		}

		static void send(GameObject to, GameObject other, string message, Vector2 point)
		{
			Collision2D collision = new Collision2D();
			collision.gameObject = other;
			collision.collider = other.collider2D;
			ContactPoint2D contact = new ContactPoint2D();
			contact.point = point;
			collision.contacts = new ContactPoint2D[] { contact };
			foreach (Component c in to.components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null && !b.destroyed) Engine.sendLifecycle(b, message, collision);
			}
		}

		// The touch (mouse) position in screen pixels and whether it is held.
		public static void Touch(Vector3 position, bool pressed)
		{
			Input.position = position;
			Input.pressed = pressed;
		}

		public static void Pause() { Engine.broadcast("OnApplicationPause", true); }
		public static void Resume() { Engine.broadcast("OnApplicationPause", false); }
		public static void Quit() { Engine.broadcast("OnApplicationQuit"); }

		public static void Reset()
		{
			Engine.reset();
			Time.exactTime = 0;
			Time.deltaTime = 0;
			Time.timeScale = 1f;
			Input.reset();
			PlayerPrefs.values.Clear();
			Physics2D.ignored.Clear();
			Social.Active = new SocialPlatforms.NoPlatform();
			Application.loadedLevelName = "";
			SetScreen(800, 480);
			Random.seed = 0;
			sceneLoader = null;
			log.Clear();
			errors.Clear();
			openedUrls.Clear();
			AndroidJavaObject.staticCalls.Clear();
			ObjectPool.reset();
			GooglePlayGames.PlayGamesPlatform.reset();
			GA.reset();
			GoogleIAB.reset();
			AdLog.reset();
		}
	}
}
