// Stand-in for Unity (not the engine): renderers, textures, sound and animation keep their state;
// nothing is drawn or heard.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		Material own;
		public Material sharedMaterial = new Material();

		/// <summary>The renderer's own copy of its shared material, made on first use.</summary>
		public Material material
		{
			get { if (own == null) own = sharedMaterial == null ? new Material() : new Material(sharedMaterial); return own; }
			set { own = value; }
		}

		internal override Component CloneFor(GameObject go)
		{
			Renderer r = (Renderer)base.CloneFor(go);
			if (own != null) r.own = new Material(own);
			return r;
		}
	}

	public class MeshRenderer : Renderer { }

	public class LineRenderer : Renderer
	{
		List<Vector3> positions = new List<Vector3> { Vector3.zero, Vector3.zero };

		public int positionCount { get { return positions.Count; } }
		public Vector3 GetPosition(int index) { return positions[index]; }
		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
		public void SetVertexCount(int count)
		{
			while (positions.Count > count) positions.RemoveAt(positions.Count - 1);
			while (positions.Count < count) positions.Add(Vector3.zero);
		}
	}

	/// <summary>Keeps its properties; its shader is never run.</summary>
	public class Material : Object
	{
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		readonly Dictionary<string, Vector4> vectors = new Dictionary<string, Vector4>();
		public Color color = Color.white;

		public Material() { }
		public Material(Material source)
		{
			name = source.name;
			color = source.color;
			textures = new Dictionary<string, Texture>(source.textures);
			vectors = new Dictionary<string, Vector4>(source.vectors);
		}

		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public void SetTexture(string name, Texture value) { textures[name] = value; }
		public Texture GetTexture(string name) { Texture t; textures.TryGetValue(name, out t); return t; }
		public void SetVector(string name, Vector4 value) { vectors[name] = value; }
		public Vector4 GetVector(string name) { Vector4 v; vectors.TryGetValue(name, out v); return v; }
	}

	public enum TextureFormat { RGBA32, ARGB32, RGB24 }

	public class Texture : Object
	{
		internal Color[] pixels;
		public int width { get; protected set; }
		public int height { get; protected set; }

		protected Texture(int width, int height)
		{
			this.width = width;
			this.height = height;
			pixels = new Color[width * height];
		}

		/// <summary>Nearest pixel at a place given 0..1 along x and y.</summary>
		internal Color Sample(float u, float v)
		{
			int x = Math.Min(width - 1, Math.Max(0, (int)(u * width)));
			int y = Math.Min(height - 1, Math.Max(0, (int)(v * height)));
			return pixels[y * width + x];
		}
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) : base(width, height) { }
		public Texture2D(int width, int height, TextureFormat format, bool mipChain) : base(width, height) { }

		public void SetPixel(int x, int y, Color color)
		{
			if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = color;
		}
		public Color GetPixel(int x, int y)
		{
			// Outside the texture the edge pixel is read, as Unity's clamp mode does.
			return pixels[Math.Min(height - 1, Math.Max(0, y)) * width + Math.Min(width - 1, Math.Max(0, x))];
		}
		public Color[] GetPixels() { return (Color[])pixels.Clone(); }
		public void SetPixels(Color[] colors) { Array.Copy(colors, pixels, pixels.Length); }
		public void Apply() { }
	}

	public class RenderTexture : Texture
	{
		RenderTexture(int width, int height) : base(width, height) { }
		public static RenderTexture GetTemporary(int width, int height) { return new RenderTexture(width, height); }
		public static void ReleaseTemporary(RenderTexture temp) { if (temp) temp.destroyed = true; }
		public Color GetPixel(int x, int y) { return pixels[y * width + x]; }
	}

	public static class Graphics
	{
		/// <summary>Copies the source's pixels into the destination, scaled to fit; a material's shader is not run.</summary>
		public static void Blit(Texture source, RenderTexture dest) { Blit(source, dest, null); }
		public static void Blit(Texture source, RenderTexture dest, Material mat)
		{
			Color[] result = new Color[dest.pixels.Length];
			for (int y = 0; y < dest.height; y++)
				for (int x = 0; x < dest.width; x++)
					result[y * dest.width + x] = source.Sample((x + 0.5f) / dest.width, (y + 0.5f) / dest.height);
			dest.pixels = result;
		}
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class AnimationClip : Object
	{
		/// <summary>Settable here, since the stand-in has no curves to measure.</summary>
		public float length { get; set; }
	}

	public class Animator : Behaviour
	{
		/// <summary>Every state it was told to play, in order; the last is the current one.</summary>
		public readonly List<string> States = new List<string>();
		public void CrossFade(string stateName, float normalizedTransitionDuration) { States.Add(stateName); }
	}

	public class AudioClip : Object
	{
		public float length { get; private set; }
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, length = (float)lengthSamples / frequency };
		}
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool mute;
		public float volume = 1;
		double playingUntil = -1;
		/// <summary>Every clip played through Play or PlayOneShot, in order.</summary>
		public readonly List<AudioClip> Played = new List<AudioClip>();

		/// <summary>True from Play until the clip's length has passed in game time, or Stop.</summary>
		public bool isPlaying { get { return Host.time < playingUntil; } }

		public void Play()
		{
			if (clip == null) return;
			Played.Add(clip);
			playingUntil = Host.time + clip.length;
		}
		public void Stop() { playingUntil = -1; }
		public void PlayOneShot(AudioClip oneShot)
		{
			if (oneShot == null) return;
			Played.Add(oneShot);
			playingUntil = Math.Max(playingUntil, Host.time + oneShot.length);
		}

		/// <summary>Plays on a new "One shot audio" object that is destroyed when the clip ends.</summary>
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
		{
			GameObject go = new GameObject("One shot audio");
			go.transform.position = position;
			AudioSource source = go.AddComponent<AudioSource>();
			source.clip = clip;
			source.volume = volume;
			source.Play();
			go.AddComponent<OneShotEnd>();
		}

		sealed class OneShotEnd : MonoBehaviour
		{
			void Update() { if (!GetComponent<AudioSource>().isPlaying) Destroy(gameObject); }
		}
	}
}
