// Stand-in for the Unity engine: colliders as boxes, a camera looking straight down, and state-only
// sound, particles, animation and rendering.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>A box of size around its object; see Host for triggers.</summary>
	public class Collider : Component
	{
		public Vector3 size = new Vector3(1, 1, 1);
	}

	public class SphereCollider : Collider { }
	public class CharacterController : Collider { }

	public struct Ray
	{
		public Vector3 origin, direction;
	}

	public struct RaycastHit
	{
		public Vector3 point;
	}

	/// <summary>Looks straight down on an 800 x 480 screen centred on its x and z; world x is screen
	/// x, world z is screen y, orthographicSize world units from the centre to the top.</summary>
	public class Camera : Component
	{
		public float orthographicSize = 5;

		public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault();

		float pixels => 240 / orthographicSize;

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(400 + (p.x - c.x) * pixels, 240 + (p.z - c.z) * pixels, c.y - p.y);
		}

		public Ray ScreenPointToRay(Vector3 s)
		{
			Vector3 c = transform.position;
			return new Ray { origin = new Vector3(c.x + (s.x - 400) / pixels, c.y, c.z + (s.y - 240) / pixels), direction = new Vector3(0, -1, 0) };
		}
	}

	public static class Physics
	{
		/// <summary>Casts straight down and hits the top of the highest collider box below the
		/// ray's origin.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			hit = new RaycastHit();
			bool found = false;
			foreach (Collider c in Host.Colliders()) {
				Vector3 p = c.transform.position;
				float top = p.y + c.size.y / 2;
				if (System.Math.Abs(ray.origin.x - p.x) * 2 <= c.size.x && System.Math.Abs(ray.origin.z - p.z) * 2 <= c.size.z
					&& top <= ray.origin.y && (!found || top > hit.point.y)) {
					hit.point = new Vector3(ray.origin.x, top, ray.origin.z);
					found = true;
				}
			}
			return found;
		}
	}

	public class AudioClip : Object { }
	public class Texture : Object { }

	public class AudioSource : Component
	{
		public AudioClip clip;
		public float volume = 1;
		public bool isPlaying { get; private set; }
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
	}

	public class ParticleSystem : Component
	{
		public bool enableEmission = true;
		public bool isPlaying { get; private set; }
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
	}

	public class Animator : Component
	{
		public float speed = 1;
		public string playing;
		public void Play(string state) => playing = state;
		public void CrossFade(string state, float transitionDuration) => playing = state;
		public void StopPlayback() { }
	}

	public class AnimationState
	{
		public float speed = 1;
	}

	public class Animation : Component
	{
		Dictionary<string, AnimationState> states;
		public string playing;
		public AnimationState this[string name] => (states ??= new Dictionary<string, AnimationState>()).TryGetValue(name, out AnimationState s) ? s : states[name] = new AnimationState();
		public void Play(string animation = "default") => playing = animation;
		public void CrossFade(string animation, float fadeLength) => playing = animation;
	}

	public class Material : Object
	{
		Dictionary<string, float> floats = new Dictionary<string, float>();
		public Texture mainTexture;
		public void SetFloat(string name, float value) => floats[name] = value;
		public float GetFloat(string name) => floats.TryGetValue(name, out float v) ? v : 0;
	}

	public class Renderer : Component
	{
		public Material sharedMaterial;
	}
}
