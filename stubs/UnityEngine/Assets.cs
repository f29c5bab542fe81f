// Stand-in for the Unity engine's audio, animation and render assets (stubs/): nothing is heard or drawn, plays are recorded.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public List<string> played = new List<string>();
		public bool isPlaying { get; private set; }

		public void Play()
		{
			if (clip == null) return;
			played.Add(clip.name);
			isPlaying = true;
		}
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
		{
			if (clip != null) played.Add(clip.name);
		}
	}

	public class Animator : Behaviour
	{
		/// <summary>
		/// The body is empty, so unlike Unity, a trigger set here changes no animation state.
		/// </summary>
		public void SetTrigger(string name) { }
	}

	public class Material : Object { }

	public class Renderer : Component
	{
		public Material material;
	}

	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Font : Object { }

	public class Sprite : Object { }
}
