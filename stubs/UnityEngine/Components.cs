// Stand-in for UnityEngine's components and assets (Animator, renderers, TextMesh, Camera, audio,
// particles, 2D physics, Sprite, Texture, WWW): they keep what the scripts set; nothing is drawn
// or heard.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AnimationEvent
	{
		public string functionName;
		public float time;
		public int intParameter;
	}

	public class AnimationClip : Object
	{
		public AnimationEvent[] events = new AnimationEvent[0];
	}

	/// <summary>
	/// The clips of an animator controller asset, handed in by the host.
	/// </summary>
	public class RuntimeAnimatorController
	{
		public AnimationClip[] animationClips = new AnimationClip[0];
	}

	public struct AnimatorStateInfo
	{
		internal string state;

		public bool IsName (string name)
		{
			return name == state;
		}
	}

	/// <summary>
	/// Play restarts a state's clip; its events go by SendMessage to this object as the clip's time
	/// passes, at deltaTime times speed.
	/// </summary>
	public class Animator : Behaviour
	{
		public float speed = 1;
		public RuntimeAnimatorController runtimeAnimatorController;
		string state;
		AnimationClip clip;
		float time;
		int nextEvent;
		int plays;
		Dictionary<string, float> parameters;

		public void Play (string stateName)
		{
			state = stateName;
			clip = runtimeAnimatorController == null ? null : Array.Find (runtimeAnimatorController.animationClips, c => c.name == stateName);
			time = 0;
			nextEvent = 0;
			plays++;
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo (int layerIndex)
		{
			return new AnimatorStateInfo { state = state };
		}

		public void SetFloat (string name, float value)
		{
			(parameters ??= new Dictionary<string, float> ())[name] = value;
		}

		public void SetInteger (string name, int value)
		{
			SetFloat (name, value);
		}

		internal void Advance (float deltaTime)
		{
			if (clip == null) {
				return;
			}
			int play = plays;
			time += deltaTime * speed;
			while (play == plays && nextEvent < clip.events.Length && clip.events[nextEvent].time <= time) {
				AnimationEvent e = clip.events[nextEvent++];
				Engine.Send (gameObject, e.functionName, e.intParameter);
			}
		}
	}

	public class Material
	{
		public Texture mainTexture;
		public Color color = Color.white;

		public void SetTexture (int nameID, Texture texture)
		{
			mainTexture = texture;
		}

		public void SetColor (string name, Color value)
		{
			color = value;
		}
	}

	public class Renderer : Component
	{
		Material instance;

		// Each renderer gets its own material on first use, as Unity's material property does.
		public Material material { get { return instance ??= new Material (); } }
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
	}

	public class ParticleSystem : Component
	{
		public Color startColor = Color.white;
		public bool isPlaying;

		public void Play () { isPlaying = true; }
		public void Stop () { isPlaying = false; }
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool isPlaying;

		public void Play () { isPlaying = clip != null; }
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;

		public static Camera main
		{
			get
			{
				GameObject found = GameObject.FindWithTag ("MainCamera");
				return found == null ? null : found.GetComponent<Camera> ();
			}
		}

		// For an orthographic camera.
		public Vector3 ScreenToWorldPoint (Vector3 position)
		{
			float height = orthographicSize * 2, width = height * Screen.width / Screen.height;
			Vector3 offset = new Vector3 ((position.x / Screen.width - 0.5f) * width, (position.y / Screen.height - 0.5f) * height, position.z);
			return transform.position + transform.rotation * offset;
		}
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
	}

	public class Collider2D : Behaviour
	{
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 center;
		public Vector2 size = Vector2.one;
	}

	public class Sprite : Object
	{
		public Bounds bounds;
	}

	public class Texture : Object
	{
	}

	public enum TextureFormat { DXT1 }

	public class Texture2D : Texture
	{
		public Texture2D (int width, int height, TextureFormat format, bool mipmap)
		{
		}
	}

	/// <summary>
	/// Offline: done at once with no bytes.
	/// </summary>
	public class WWW
	{
		public WWW (string url)
		{
		}

		// No bytes came, so the texture stays blank.
		public void LoadImageIntoTexture (Texture2D texture)
		{
		}
	}
}
