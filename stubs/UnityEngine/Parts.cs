// Stands in for the Unity engine: the plain parts (renderers, materials, meshes, audio, animation, particles, text assets); art is a blank named placeholder.
using System;
using System.Linq;

namespace UnityEngine
{
	public class Mesh : Object { }

	public class Texture : Object { }

	public class Material : Object
	{
		public Color color = Color.white;
		public Vector2 mainTextureScale = Vector2.one;

		public void CopyPropertiesFromMaterial(Material source)
		{
			color = source.color;
			mainTextureScale = source.mainTextureScale;
		}

		public void SetColor(string propertyName, Color value)
		{
			if (propertyName == "_Color") color = value;
		}
	}

	public class Renderer : Component
	{
		public Material[] sharedMaterials = new Material[0];

		public Material sharedMaterial
		{
			get { return sharedMaterials.FirstOrDefault(); }
			set { if (sharedMaterials.Length == 0) sharedMaterials = new[] { value }; else sharedMaterials[0] = value; }
		}
		public Material material { get { return sharedMaterial; } set { sharedMaterial = value; } }
		public Material[] materials { get { return sharedMaterials; } set { sharedMaterials = value; } }
	}

	public class MeshRenderer : Renderer
	{
		public bool receiveShadows = true;
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;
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
		private float startTime = -1f;

		public bool isPlaying
		{
			get
			{
				if (startTime < 0f || clip == null) return false;
				return loop || Time.time < startTime + clip.length / Mathf.Max(Mathf.Abs(pitch), 0.01f);
			}
		}

		public void Play() { startTime = Time.time; }
		public void Stop() { startTime = -1f; }
	}

	public class ParticleSystem : Component
	{
		public void Play(bool withChildren = true) { }
		public void Stop(bool withChildren = true) { }
		public void Clear(bool withChildren = true) { }
	}

	public class TextAsset : Object
	{
		private readonly string content;

		public TextAsset(string text) { content = text ?? string.Empty; }

		public string text { get { return content; } }
	}
}
