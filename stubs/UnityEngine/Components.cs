// Stand-in for the Unity engine (UnityEngine): physics, rendering, audio, animation and asset types.
// Nothing is drawn or heard: components keep their state. Bodies move by their velocity, which dies away; contacts come from the player.
using System;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode
	{
		Force, Impulse
	}

	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0,
		FreezePositionX = 2, FreezePositionZ = 8,
		FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64,
		FreezeRotation = 112
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public bool isKinematic;
		public bool useGravity = true;
		public float sleepVelocity = 0.14f;
		public RigidbodyConstraints constraints;
		bool sleeping;

		public bool IsSleeping()
		{
			return sleeping;
		}

		public void WakeUp()
		{
			sleeping = false;
		}

		public void AddForce(float x, float y, float z)
		{
			AddForce(new Vector3(x, y, z), ForceMode.Force);
		}

		public void AddForce(Vector3 force, ForceMode mode)
		{
			velocity = velocity + force * (mode == ForceMode.Impulse ? 1 : Time.deltaTime);
			sleeping = false;
		}

		/// <summary>
		/// Unlike Unity, this stub applies no gravity even with useGravity set, ignores constraints
		/// and detects no collisions. Velocity only shrinks by a tenth each frame until it drops
		/// below sleepVelocity.
		/// </summary>
		internal void Step()
		{
			if (isKinematic || sleeping)
				return;
			transform.position = transform.position + velocity * Time.deltaTime;
			velocity = velocity * 0.9f;
			if (velocity.magnitude < sleepVelocity)
			{
				velocity = Vector3.zero;
				sleeping = true;
			}
		}
	}

	public class PhysicMaterial : Object
	{
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public PhysicMaterial material;
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
	}

	public struct ContactPoint
	{
		public Vector3 normal;
	}

	public class Collision
	{
		public GameObject gameObject;
		public ContactPoint[] contacts;
	}

	public static class Physics
	{
		// The active colliders within the radius, plus half the object's size, of the point
		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			return Object.FindObjectsOfType(typeof(Collider)).Cast<Collider>().Where(c => c.enabled
				&& (c.transform.position - position).magnitude <= radius + Math.Max(Math.Abs(c.transform.lossyScale.x), Math.Abs(c.transform.lossyScale.y)) / 2).ToArray();
		}
	}

	public class Texture2D : Object
	{
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture2D mainTexture;
		public Vector2 mainTextureOffset, mainTextureScale = new Vector2(1, 1);

		/// <summary>
		/// The property name is ignored and the main texture's offset is always set, unlike Unity,
		/// which sets the named texture property.
		/// </summary>
		public void SetTextureOffset(string propertyName, Vector2 offset)
		{
			mainTextureOffset = offset;
		}

		public void SetTextureScale(string propertyName, Vector2 scale)
		{
			mainTextureScale = scale;
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material;
	}

	public class MeshRenderer : Renderer
	{
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class TextAsset : Object
	{
		public string text { get; private set; }

		public TextAsset(string text)
		{
			this.text = text;
		}
	}

	public class AudioClip : Object
	{
		public float length;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool mute;
		float started = -1;

		public bool isPlaying { get { return started >= 0 && clip && Time.time < started + clip.length; } }

		public void Play()
		{
			started = Time.time;
		}

		public void Stop()
		{
			started = -1;
		}

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
		{
			GameObject g = new GameObject("One shot audio");
			g.transform.position = position;
			g.AddComponent<AudioSource>().clip = clip;
			g.audio.Play();
			Object.Destroy(g, clip.length);
		}
	}

	public class Animator : Behaviour
	{
		public string state;

		public void Play(string stateName)
		{
			state = stateName;
		}
	}

	public class Animation : Behaviour
	{
		public bool isPlaying;

		public void Play()
		{
			isPlaying = true;
		}

		public void Stop()
		{
			isPlaying = false;
		}
	}

	public class ParticleSystem : Component
	{
		public bool enableEmission = true;

		/// <summary>
		/// Does nothing here; Unity's Clear removes the system's live particles.
		/// </summary>
		public void Clear()
		{
		}
	}

	public class ParticleEmitter : Component
	{
		public bool emit = true;
	}

	public class Camera : Behaviour
	{
		public static Camera main { get { return GameObject.FindGameObjectsWithTag("MainCamera")[0].GetComponent<Camera>(); } }

		// 80 screen pixels a world unit, the screen's centre in front of the camera
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (position.x - Screen.width / 2f) / 80, c.y + (position.y - Screen.height / 2f) / 80, c.z + position.z);
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public RequireComponent(Type type)
		{
		}
	}
}
