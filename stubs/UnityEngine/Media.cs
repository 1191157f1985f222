// Stand-in for the Unity engine: sound, text, renderers, particles, animator and GUI. Nothing is drawn or heard;
// the state is kept where a script or a test can read it.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;

		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
	}

	public class Material
	{
		public Color color = Color.white;
		public Vector2 textureOffset;

		public void SetTextureOffset(string propertyName, Vector2 offset) { textureOffset = offset; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();

		internal override Component cloneFor(GameObject go)
		{
			Renderer copy = (Renderer)base.cloneFor(go);
			copy.material = new Material();
			copy.material.color = material.color;
			return copy;
		}
	}

	public class SpriteRenderer : Renderer
	{
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
	}

	public class ParticleEmitter : Component
	{
		public bool emit;
		public int emitted;

		public void Emit() { emitted++; }
	}

	public class Animator : Behaviour
	{
	}

	public class GUIStyle
	{
	}

	public static class GUI
	{
		public static void Label(Rect position, string text, GUIStyle style) { }
	}

	public struct LayerMask
	{
		public int value;
	}
}
