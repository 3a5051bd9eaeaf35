// Stand-in for the Unity engine's particles, sound, renderers, materials and art: plain state,
// nothing is drawn or heard. Written for this project.
using System.Collections.Generic;

namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		public Color startColor = Color.white;
		public bool isPlaying { get; private set; }

		public void Play(bool withChildren = true) { Each(withChildren, p => p.isPlaying = true); }
		public void Stop(bool withChildren = true) { Each(withChildren, p => p.isPlaying = false); }
		/// <summary>
		/// The body is empty, so no particles are made, unlike Unity, where Emit spawns count
		/// particles at once.
		/// </summary>
		public void Emit(int count) { }

		void Each(bool withChildren, System.Action<ParticleSystem> action)
		{
			if (!withChildren)
			{
				action(this);
				return;
			}
			foreach (GameObject g in Host.Subtree(gameObject))
			{
				var p = g.GetComponent<ParticleSystem>();
				if (p != null) action(p);
			}
		}
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public bool mute;
		public float volume = 1f;
		public bool isPlaying { get; private set; }

		/// <summary>Stand-in state, for the start to show: the clip of the last PlayOneShot.</summary>
		public AudioClip lastOneShot { get; private set; }

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip oneShot) { lastOneShot = oneShot; }
	}

	public class Texture : Object
	{
		public Texture(string name) { this.name = name; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(string name) : base(name) { }
	}

	public class Sprite : Object
	{
		public Sprite(string name) { this.name = name; }
	}

	public class Material : Object
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

		public Material(string name) { this.name = name; }

		/// <summary>The "_Color" property.</summary>
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }

		public Color GetColor(string property) { return colors.TryGetValue(property, out Color c) ? c : Color.white; }
		public void SetColor(string property, Color value) { colors[property] = value; }
		public void SetTexture(string property, Texture value) { textures[property] = value; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material;
	}
}
