// Stand-in for the Unity engine (a host program, not rebuilt): the built-in components that the
// scripts use. Nothing is drawn or played: what a renderer, a sound card or a mixer would do is kept
// as state that can be read back. Rigidbodies are moved by Engine.cs.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public float mass = 1;
		public float drag;
		public float angularDrag = 0.05f;
		public float maxAngularVelocity = 7;
		public RigidbodyConstraints constraints;
		internal Vector3 force;

		public void AddForce(Vector3 force) => this.force += force;

		public void AddTorque(float x, float y, float z, ForceMode mode) => angularVelocity += new Vector3(x, y, z) * Time.deltaTime;

		/// <summary>
		/// One step: the force and gravity change the velocity, drag slows it, and the ground is
		/// the plane y = 0.
		/// </summary>
		internal void Step(float dt)
		{
			velocity += (force / mass + new Vector3(0, -9.81f, 0)) * dt;
			force = Vector3.zero;
			velocity *= Mathf.Clamp01(1 - drag * dt);
			angularVelocity *= Mathf.Clamp01(1 - angularDrag * dt);
			if (angularVelocity.magnitude > maxAngularVelocity) angularVelocity = angularVelocity.normalized * maxAngularVelocity;
			transform.position += velocity * dt;
			if (transform.position.y < 0)
			{
				transform.position.y = 0;
				if (velocity.y < 0) velocity.y = 0;
			}
			var spin = angularVelocity * (Mathf.Rad2Deg * dt);
			if ((constraints & RigidbodyConstraints.FreezeRotationX) != 0) spin.x = 0;
			if ((constraints & RigidbodyConstraints.FreezeRotationY) != 0) spin.y = 0;
			if ((constraints & RigidbodyConstraints.FreezeRotationZ) != 0) spin.z = 0;
			transform.rotation = Quaternion.Euler(spin.x, spin.y, spin.z) * transform.rotation;
		}
	}

	public class AnimationState
	{
		public bool enabled;
		public float time;
		public float weight;
		public float speed = 1;

		internal AnimationState Copy() => (AnimationState)MemberwiseClone();

		public override string ToString() => $"enabled={enabled} time={time} weight={weight} speed={speed}";
	}

	/// <summary>Clip states by name, made on first use. The default clip is "idle".</summary>
	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public AnimationState this[string name]
		{
			get
			{
				if (!states.TryGetValue(name, out var state)) states[name] = state = new AnimationState();
				return state;
			}
		}

		public void Play() => CrossFade("idle");

		public void Blend(string animation, float targetWeight)
		{
			this[animation].enabled = true;
			this[animation].weight = targetWeight;
		}

		/// <summary>Fades the others out; here the fade is done at once.</summary>
		public void CrossFade(string animation)
		{
			foreach (var state in states.Values) state.weight = 0;
			Blend(animation, 1);
		}

		internal override Component Clone(GameObject owner)
		{
			var a = (Animation)base.Clone(owner);
			a.states = states.ToDictionary(s => s.Key, s => s.Value.Copy());
			return a;
		}
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying;
		public float pitch = 1;

		public void Play() => isPlaying = true;
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1;
	}

	public class ParticleEmitter : Component
	{
		public bool emit;
		public int particleCount;

		public void Emit(int count) => particleCount += count;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material[] materials = { new Material() };

		public Material material { get => materials[0]; set => materials[0] = value; }

		internal override Component Clone(GameObject owner)
		{
			var r = (Renderer)base.Clone(owner);
			r.materials = materials.Select(m => new Material { name = m.name, mainTexture = m.mainTexture }).ToArray();
			return r;
		}
	}

	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }

	public class Material : Object
	{
		public Texture mainTexture;
	}

	public class Texture : Object { }

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { }
	}

	public class GUITexture : Behaviour
	{
		public Texture texture;
		public Rect pixelInset;
	}

	public class GUIText : Behaviour
	{
		public string text = "";
	}

	public class GUIStyle { }
}
