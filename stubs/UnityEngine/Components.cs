// Stand-in for the Unity engine (not the engine itself): the components the scripts use. They keep
// values; nothing is simulated, animated, played or drawn. See README.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode2D { Force, Impulse }

	public static class Physics2D
	{
		public static Vector2 gravity = new Vector2(0, -9.81f);
	}

	public class PhysicsMaterial2D : Object
	{
		public float friction = 0.4f;
	}

	public class Rigidbody2D : Component
	{
		public float mass = 1;
		public Vector2 velocity;
		public bool isKinematic;

		public Vector2 position { get { return transform.position; } }

		/// <summary>Impulse: velocity changes by force / mass; Force: by force x fixedDeltaTime / mass.</summary>
		public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
		{
			velocity = velocity + force * ((mode == ForceMode2D.Impulse ? 1 : Time.fixedDeltaTime) / mass);
		}

		/// <summary>Changes the velocity as AddForce does; there is no spin to change.</summary>
		public void AddForceAtPosition(Vector2 force, Vector2 position, ForceMode2D mode = ForceMode2D.Force)
		{
			AddForce(force, mode);
		}
	}

	public class SpringJoint2D : Component
	{
		public Vector2 anchor;
		public Vector2 connectedAnchor;
		public Rigidbody2D connectedBody;
	}

	public class Collider2D : Behaviour
	{
		public PhysicsMaterial2D sharedMaterial;
	}

	public struct ContactPoint2D
	{
		public Vector2 point;
	}

	/// <summary>What the host sends with OnCollisionEnter2D and OnCollisionStay2D.</summary>
	public class Collision2D
	{
		public Collider2D collider;
		public ContactPoint2D[] contacts;
	}

	public struct AnimatorStateInfo
	{
		public int nameHash;
	}

	/// <summary>The host plays the animation controller's part: it moves the state with Play and
	/// reads the triggers the scripts set.</summary>
	public class Animator : Behaviour
	{
		int state;
		public List<string> triggers = new List<string>();

		public void Play(string stateName) { state = StringToHash(stateName); }

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			return new AnimatorStateInfo { nameHash = state };
		}

		public void SetTrigger(string name) { triggers.Add(name); }

		/// <summary>The same name gives the same hash in every run (FNV-1a).</summary>
		public static int StringToHash(string name)
		{
			uint hash = 2166136261;
			foreach (char c in name) hash = (hash ^ c) * 16777619;
			return (int)hash;
		}

		internal override Component Clone()
		{
			Animator copy = (Animator)base.Clone();
			copy.triggers = new List<string>();
			return copy;
		}
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }

		/// <summary>Kept in Engine.asked as "sound NAME".</summary>
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
		{
			Engine.asked.Add("sound " + clip?.name);
		}
	}

	public static class AudioListener
	{
		public static float volume = 1;
		public static bool pause;
	}

	public class Material
	{
		public Color color = Color.white;
		public Vector2 mainTextureOffset;
	}

	public class Renderer : Component
	{
		public Material material = new Material();

		internal override Component Clone()
		{
			Renderer copy = (Renderer)base.Clone();
			copy.material = new Material { color = material.color, mainTextureOffset = material.mainTextureOffset };
			return copy;
		}
	}

	public class Sprite : Object
	{
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}

	public class GUIText : Behaviour
	{
		public string text;
		public Color color = Color.white;
	}
}
