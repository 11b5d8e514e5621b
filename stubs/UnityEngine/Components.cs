// Stand-in for the Unity engine's built-in components and assets (Camera, Rigidbody, Collider, Light,
// audio, Renderer, Material, textures), coroutine yields and script attributes. Nothing is drawn or heard.
using System;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public Rect rect = new Rect(0, 0, 1, 1);
		public float orthographicSize = 5;

		/// <summary>
		/// The first enabled camera on an active object tagged "MainCamera".
		/// </summary>
		public static Camera main
		{
			get { return Engine.scene.Where(g => g.activeSelf && g.tag == "MainCamera").SelectMany(g => g.components).OfType<Camera>().FirstOrDefault(c => c.enabled); }
		}

		/// <summary>
		/// Perspective projection to pixels, y up from the bottom of the screen, z the depth along the view.
		/// </summary>
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 p = transform.InverseTransformPoint(position);
			float w = rect.width * Screen.width, h = rect.height * Screen.height;
			float tan = (float)Math.Tan(fieldOfView * Math.PI / 360);
			return new Vector3(rect.x * Screen.width + (1 + p.x * h / (p.z * tan * w)) * w / 2,
				rect.y * Screen.height + (1 + p.y / (p.z * tan)) * h / 2, p.z);
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool freezeRotation;

		public Vector3 worldCenterOfMass
		{
			get { return transform.position; }
		}

		/// <summary>
		/// A push away from the point, fading to nothing at the radius, on a body of Unity's default mass of 1.
		/// </summary>
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius)
		{
			Vector3 away = worldCenterOfMass - explosionPosition;
			if (away.magnitude < explosionRadius)
				velocity += away.normalized * explosionForce * (1 - away.magnitude / explosionRadius) * Time.deltaTime;
		}
	}

	/// <summary>
	/// A sphere of radius round its object.
	/// </summary>
	public class Collider : Component
	{
		public float radius = 0.5f;
		public bool isTrigger;
	}

	public class Light : Behaviour
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
		{
			// No audio device: nothing is heard.
		}
	}

	public class AudioClip : Object
	{
		public float length;
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public class Renderer : Component
	{
		public Material material = new Material();
	}

	public class Material : Object
	{
		public Texture mainTexture;
	}

	public class Texture : Object
	{
	}

	public class MovieTexture : Texture
	{
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
		}
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public sealed class Coroutine
	{
	}

	public sealed class ExecuteInEditMode : Attribute
	{
	}

	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName)
		{
		}
	}

	public sealed class RequireComponent : Attribute
	{
		internal readonly Type type;

		public RequireComponent(Type requiredComponent)
		{
			type = requiredComponent;
		}
	}
}
