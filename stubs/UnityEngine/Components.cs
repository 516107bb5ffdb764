// Stand-in for the Unity engine: the built-in components. No renderer, speaker or physics engine:
// sounds print "sound <clip name>", bodies move and turn by their forces, colliders are spheres.
using System.Collections.Generic;
using N = System.Numerics;

namespace UnityEngine
{
	/// <summary>A pose relative to the parent (scale left out).</summary>
	public class Transform : Component
	{
		internal Transform _parent;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		/// <summary>Setting it keeps the world pose.</summary>
		public Transform parent
		{
			get => _parent;
			set
			{
				var (p, r) = (position, rotation);
				_parent?.children.Remove(this);
				_parent = value;
				value?.children.Add(this);
				(position, rotation) = (p, r);
			}
		}

		public Vector3 position
		{
			get => parent == null ? localPosition : parent.rotation * localPosition + parent.position;
			set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
		}

		public Quaternion rotation
		{
			get => parent == null ? localRotation : parent.rotation * localRotation;
			set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
		}

		public Vector3 forward
		{
			get => rotation * Vector3.forward;
			set => rotation = Quaternion.LookRotation(value);
		}

		public Vector3 up => rotation * Vector3.up;

		public void Rotate(float xAngle, float yAngle, float zAngle) => localRotation *= Quaternion.Euler(xAngle, yAngle, zAngle);
		public void Rotate(Vector3 eulers) => Rotate(eulers.x, eulers.y, eulers.z);
	}

	/// <summary>The anchored position is the local x and y.</summary>
	public class RectTransform : Transform
	{
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Vector2 anchoredPosition
		{
			get => new Vector2(localPosition.x, localPosition.y);
			set => localPosition = new Vector3(value.x, value.y, localPosition.z);
		}
	}

	public class Camera : Component
	{
		public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
	}

	public class Material : Object
	{
		public Color color = Color.white;
	}

	public class Renderer : Component
	{
		Material _material;

		/// <summary>This renderer's own material.</summary>
		public Material material => _material ??= new Material();
	}

	/// <summary>Mass and each moment of inertia 1, no drag.</summary>
	public class Rigidbody : Component
	{
		Vector3 _velocity, _spin;

		public void AddForceAtPosition(Vector3 force, Vector3 position)
		{
			_velocity += force * Time.deltaTime;
			_spin += (Vector3)N.Vector3.Cross(position - transform.position, force) * Time.deltaTime;
		}

		internal void Move()
		{
			transform.position += _velocity * Time.deltaTime;
			if (_spin.magnitude > 0) transform.rotation = Quaternion.AngleAxis(_spin.magnitude * Time.deltaTime, _spin) * transform.rotation;
		}
	}

	public class Collider : Component
	{
		/// <summary>host: the collider is a sphere of this radius.</summary>
		public float radius = 0.5f;
	}

	public class ParticleSystem : Component
	{
		MinMaxCurve _rate;
		public float playbackSpeed = 1;
		/// <summary>A system plays from the start.</summary>
		public bool isPlaying { get; private set; } = true;

		public EmissionModule emission => new EmissionModule { _system = this };

		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;

		public struct MinMaxCurve
		{
			public float constantMax;
		}

		/// <summary>Writes through to its system.</summary>
		public struct EmissionModule
		{
			internal ParticleSystem _system;

			public MinMaxCurve rate
			{
				get => _system._rate;
				set => _system._rate = value;
			}
		}
	}

	public class AudioSource : Component
	{
		public AudioClip clip;
		public float volume = 1;
		public float pitch = 1;

		public void Play() => Debug.Log("sound " + clip?.name);
		public void PlayOneShot(AudioClip clip, float volumeScale = 1) => Debug.Log("sound " + clip?.name);
	}

	public class AudioClip : Object { }

	public class Sprite : Object { }
}

namespace UnityEngine.UI
{
	public class Graphic : Component
	{
		public Color color = Color.white;
		public RectTransform rectTransform => (RectTransform)transform;
	}

	public class Image : Graphic
	{
		public Sprite sprite;
	}

	public class Text : Graphic
	{
		public string text = "";
		public int fontSize = 14;
	}
}
