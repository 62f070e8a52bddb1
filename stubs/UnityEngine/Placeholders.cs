// Stand-in for Unity's engine (UnityEngine): renderers, materials, meshes, text, audio and attributes that only hold values.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public Material sharedMaterial;

		/// <summary>The renderer's material, a new blank one if it has none.</summary>
		public Material material
		{
			// Returns the shared material itself, unlike Unity, whose renderer.material makes a
			// per-renderer copy on first use. Here, changing it also changes every renderer
			// sharing that material.
			get => sharedMaterial ??= new Material();
			set => sharedMaterial = value;
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		Dictionary<string, float> floats = new Dictionary<string, float>();
		Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

		public Material()
		{
		}

		public Material(Material source)
		{
			name = source.name;
			color = source.color;
			mainTexture = source.mainTexture;
			floats = new Dictionary<string, float>(source.floats);
			textures = new Dictionary<string, Texture>(source.textures);
		}

		internal override Object Copy() => new Material(this);
		public void SetFloat(string name, float value) => floats[name] = value;
		public float GetFloat(string name) => floats.TryGetValue(name, out var v) ? v : 0;
		public void SetTexture(string name, Texture value) => textures[name] = value;
		public Texture GetTexture(string name) => textures.TryGetValue(name, out var v) ? v : null;
	}

	public class Shader : Object
	{
		/// <summary>
		/// Always returns a new shader with the given name, unlike Unity, which returns null for a
		/// shader it cannot find.
		/// </summary>
		public static Shader Find(string name) => new Shader { name = name };
	}

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
		/// <summary>
		/// Width and height are ignored in this stub; Unity keeps them as the texture's size.
		/// </summary>
		public Texture2D(int width, int height)
		{
		}
	}

	public class Cubemap : Texture
	{
	}

	public class Mesh : Object
	{
		Vector3[] verts = new Vector3[0];

		/// <summary>A copy of the vertices each way, as Unity gives.</summary>
		public Vector3[] vertices
		{
			get => (Vector3[])verts.Clone();
			set => verts = (Vector3[])value.Clone();
		}
	}

	public class MeshFilter : Component
	{
		public Mesh mesh;
	}

	public class TextMesh : Component
	{
		public string text;
		public Color color = Color.white;
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1;

		public bool isPlaying { get; private set; }
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1;
		public static bool pause;
	}

	public class Canvas : Behaviour
	{
		public static void ForceUpdateCanvases()
		{
		}
	}

	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SpaceAttribute : Attribute
	{
		public SpaceAttribute(float height)
		{
		}
	}
}
