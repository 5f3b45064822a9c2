// Stand-in for Unity's built-in components and assets (UnityEngine): renderers, meshes, materials, textures
// (blank placeholders), camera, light, audio, animation, particles. They hold their state; audio and
// animation last their clip's length in game time, and each clip that starts is printed.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Texture : Object { }

	public class MovieTexture : Texture
	{
		public bool loop;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; Engine.Print("[movie " + name + "]"); }
		public void Stop() { isPlaying = false; }
		public void Pause() { isPlaying = false; }
	}

	public class Shader : Object
	{
		/// <summary>
		/// Always returns a new shader of that name; unlike Unity, which returns null when no
		/// shader has the name.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		public Shader shader;
		public Color color = Color.white;
		public Texture mainTexture;
	}

	public class Mesh : Object
	{
		private readonly List<int[]> triangles = new List<int[]>();
		public Vector3[] vertices = new Vector3[0];
		public Vector3[] normals = new Vector3[0];
		public Vector2[] uv = new Vector2[0];
		public int subMeshCount
		{
			get { return triangles.Count; }
			set { while (triangles.Count < value) triangles.Add(new int[0]); while (triangles.Count > value) triangles.RemoveAt(triangles.Count - 1); }
		}
		public void Clear() { vertices = new Vector3[0]; normals = new Vector3[0]; uv = new Vector2[0]; triangles.Clear(); }
		public void SetTriangles(int[] t, int submesh) { subMeshCount = Math.Max(subMeshCount, submesh + 1); triangles[submesh] = t; }
		public int[] GetTriangles(int submesh) { return triangles[submesh]; }
	}

	public class MeshFilter : Component
	{
		public Mesh mesh = new Mesh();
	}

	public class Renderer : Component
	{
		private Material[] mats = { new Material() };
		public bool enabled = true;
		public Material material { get { return mats.Length > 0 ? mats[0] : null; } set { mats = new[] { value }; } }
		// Setting the array gives each empty slot a material of its own, as Unity's instances do.
		public Material[] materials { get { return mats; } set { mats = value.Select(m => m ?? new Material()).ToArray(); } }
		internal bool visible;
	}

	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }

	public class Light : Behaviour
	{
		public float intensity = 1;
	}

	public class AudioClip : Object
	{
		public float length;
	}

	// Sound plays in real time, whatever the time scale.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		private float endsAt = -1;

		public bool isPlaying { get { return endsAt >= 0 && (loop || Time.realtimeSinceStartup < endsAt); } }

		public void Play()
		{
			if (clip == null) return;
			endsAt = Time.realtimeSinceStartup + clip.length;
			Engine.Print("[audio " + clip.name + "]");
		}

		public void PlayOneShot(AudioClip c)
		{
			if (c != null) Engine.Print("[audio " + c.name + "]");
		}

		public void Pause() { endsAt = -1; }
	}

	public class AnimationClip : Object
	{
		public float length = 1;
	}

	public enum QueueMode { CompleteOthers, PlayNow }

	public class Animation : Behaviour
	{
		// The clips this object can play, by name.
		public List<AnimationClip> clips = new List<AnimationClip>();
		public AnimationClip clip;
		private readonly Queue<AnimationClip> queued = new Queue<AnimationClip>();
		private AnimationClip playing;
		private float endsAt = -1;

		private AnimationClip Clip(string name)
		{
			AnimationClip c = clips.FirstOrDefault(a => a.name == name);
			if (c == null) Engine.Print("[animation " + name + " is not on " + gameObject.name + "]");
			return c;
		}

		private void Begin(AnimationClip c)
		{
			playing = c;
			endsAt = Time.time + c.length;
			Engine.Print("[animation " + gameObject.name + " " + c.name + "]");
			Engine.Later(c.length, Next);
		}

		private void Next()
		{
			if (playing == null || Time.time + 1e-4f < endsAt) return;
			playing = null;
			if (queued.Count > 0) Begin(queued.Dequeue());
		}

		public bool isPlaying { get { return playing != null; } }

		public bool Play() { return clip != null && Play(clip.name); }
		public bool Play(string name)
		{
			AnimationClip c = Clip(name);
			if (c == null) return false;
			queued.Clear();
			Begin(c);
			return true;
		}

		/// <summary>
		/// Plays at once with no blend; unlike Unity, which fades over 0.3 seconds by default.
		/// </summary>
		public void CrossFade(string name) { Play(name); }

		public void PlayQueued(string name)
		{
			AnimationClip c = Clip(name);
			if (c == null) return;
			if (playing == null) Begin(c); else queued.Enqueue(c);
		}

		public void PlayQueued(string name, QueueMode mode)
		{
			if (mode == QueueMode.PlayNow) Play(name); else PlayQueued(name);
		}

		public void CrossFadeQueued(string name) { PlayQueued(name); }
	}

	public class ParticleEmitter : Component
	{
		/// <summary>
		/// emit is only stored and no particles are made; Unity's legacy emitter spawns particles
		/// while it is true.
		/// </summary>
		public bool emit = true;
	}
}
