// Stands in for the Unity engine: the plain parts (renderers, materials, meshes, audio, animation, particles, text assets); art is a blank named placeholder.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace UnityEngine
{
	public class Mesh : Object { }

	public class Texture : Object
	{
		public int width;
		public int height;
	}

	public class Texture2D : Texture { }

	public class Shader : Object
	{
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		public Vector2 mainTextureScale = Vector2.one;
		public Vector2 mainTextureOffset = Vector2.zero;
		public Shader shader;
		private readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

		public Material() { }
		public Material(Material source) { name = source.name; color = source.color; mainTexture = source.mainTexture; mainTextureScale = source.mainTextureScale; shader = source.shader; }
		public Material(Shader shader) { this.shader = shader; }

		public void CopyPropertiesFromMaterial(Material source)
		{
			color = source.color;
			mainTexture = source.mainTexture;
			mainTextureScale = source.mainTextureScale;
			mainTextureOffset = source.mainTextureOffset;
		}

		public void SetColor(string propertyName, Color value)
		{
			if (propertyName == "_Color") color = value;
			else colors[propertyName] = value;
		}

		public Color GetColor(string propertyName)
		{
			if (propertyName == "_Color") return color;
			return colors.TryGetValue(propertyName, out Color value) ? value : Color.black;
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material[] sharedMaterials = new Material[0];

		public Material sharedMaterial
		{
			get { return sharedMaterials.FirstOrDefault(); }
			set { if (sharedMaterials.Length == 0) sharedMaterials = new[] { value }; else sharedMaterials[0] = value; }
		}
		public Material material { get { return sharedMaterial; } set { sharedMaterial = value; } }
		public Material[] materials { get { return sharedMaterials; } set { sharedMaterials = value; } }
		public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
	}

	public class MeshRenderer : Renderer
	{
		public bool receiveShadows = true;
	}

	public enum ShadowCastingMode { Off, On, TwoSided, ShadowsOnly }

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;
		public Mesh mesh { get { return sharedMesh; } set { sharedMesh = value; } }
	}

	public enum PlayMode { StopSameLayer, StopAll }

	/// An animation that "plays" for a set time.
	public class Animation : Behaviour
	{
		public const float PlayTime = 1f;
		private float endTime = -1f;

		public bool isPlaying { get { return endTime >= 0f && Time.time < endTime; } }

		public bool Play() { endTime = Time.time + PlayTime; return true; }
		public bool Play(PlayMode mode) { return Play(); }
		public bool Play(string animation) { return Play(); }
		public void Stop() { endTime = -1f; }
	}

	/// A sound clip; a blank clip lasts a second.
	public class AudioClip : Object
	{
		public float length = 1f;
	}

	/// Plays its clip: isPlaying for the clip's length, or until stopped when it loops.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1f;
		public float pitch = 1f;
		public bool mute;
		public bool playOnAwake;
		private float startTime = -1f;

		public bool isPlaying
		{
			get
			{
				if (startTime < 0f || clip == null) return false;
				return loop || Time.time < startTime + clip.length / Mathf.Max(Mathf.Abs(pitch), 0.01f);
			}
		}

		public float time { get { return startTime < 0f ? 0f : Time.time - startTime; } }

		public void Play() { startTime = Time.time; }
		public void Stop() { startTime = -1f; }
		public void Pause() { startTime = -1f; }
	}

	public class AudioListener : Behaviour { }

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }

		public void Play(bool withChildren = true) { isPlaying = true; }
		public void Stop(bool withChildren = true) { isPlaying = false; }
		public void Clear(bool withChildren = true) { }
		public void Pause(bool withChildren = true) { isPlaying = false; }
	}

	public class TextAsset : Object
	{
		private readonly string content;

		public TextAsset() : this(string.Empty) { }
		public TextAsset(string text) { content = text ?? string.Empty; }

		public string text { get { return content; } }
		public byte[] bytes { get { return Encoding.UTF8.GetBytes(content); } }
		public override string ToString() { return content; }
	}

	public class Sprite : Object { }
}
