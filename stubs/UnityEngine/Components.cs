// Stand-in for Unity's built-in components: Animator, ParticleSystem, AudioSource, Renderer,
// Camera, Cloth, colliders and Rigidbody. They keep their state and do nothing else: no animation,
// sound, rendering or physics.
using System.Collections.Generic;

namespace UnityEngine
{
	public struct AnimatorStateInfo
	{
		public int nameHash;
	}

	// Keeps its parameters and the state last played.
	public class Animator : Behaviour
	{
		Dictionary<string, int> _params = new Dictionary<string, int>();
		public float speed = 1.0f;
		public string m_state;

		public void SetInteger(string name, int value) { _params[name] = value; }
		public void SetTrigger(string name) { _params[name] = 1; }

		public int GetInteger(string name)
		{
			int v;
			return _params.TryGetValue(name, out v) ? v : 0;
		}

		public void Play(string stateName) { m_state = stateName; }
		public void Play(string stateName, int layer, float normalizedTime) { m_state = stateName; }
		public void Play(int stateNameHash, int layer, float normalizedTime) { m_state = stateNameHash.ToString(); }

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer)
		{
			return new AnimatorStateInfo { nameHash = (m_state ?? "").GetHashCode() };
		}

		internal override Component Clone()
		{
			Animator copy = (Animator)MemberwiseClone();
			copy._params = new Dictionary<string, int>(_params);
			return copy;
		}
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying;
		public float playbackSpeed = 1.0f;

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	// Plays nothing: the clip, volume and playing state are kept for the host to read.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1.0f;
		public bool isPlaying;
		public AudioClip m_lastOneShot;

		public void Play() { isPlaying = clip != null; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip oneshot) { m_lastOneShot = oneshot; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public string sortingLayerName = "Default";
		public int sortingOrder;
		public Material material = new Material();

		// Each renderer has its own material, as Renderer.material gives in Unity.
		internal override Component Clone()
		{
			Renderer copy = (Renderer)MemberwiseClone();
			copy.material = new Material { name = material.name, color = material.color };
			return copy;
		}
	}

	public class SpriteRenderer : Renderer
	{
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60.0f;
	}

	public class Cloth : Component
	{
		public Vector3 externalAcceleration;
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class CapsuleCollider : Collider
	{
		public float height = 2.0f;
	}

	public class Rigidbody : Component
	{
		public bool m_sleeping;

		public void Sleep() { m_sleeping = true; }
	}

	// What OnCollisionEnter and OnCollisionExit receive; made by whoever reports the contact.
	public class Collision
	{
		public Collider collider;

		public Collision(Collider collider)
		{
			this.collider = collider;
		}

		public Transform transform { get { return collider.transform; } }
	}

	public interface ICanvasRaycastFilter
	{
		bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera);
	}
}
