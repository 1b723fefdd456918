// Stand-in for the Unity engine: AudioSource, AudioListener, Renderer, Material, LineRenderer,
// ParticleSystem, ParticleEmitter and Handheld. State only: values are kept and read back, nothing is
// drawn or played; a movie is logged.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	/// <summary>
	/// These classes keep what game code sets and read it back. Renderer keeps each instance's own
	/// material copies in a ConditionalWeakTable keyed by the renderer, and the module structs of
	/// ParticleSystem hold the system and read and write its private fields.
	/// </summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public bool loop { get; set; }
		public float spatialBlend { get; set; }
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip) { }
	}

	public class AudioListener : Behaviour
	{
		public static float volume { get; set; } = 1f;
		public static bool pause { get; set; }
	}

	public class Material : Object
	{
		Dictionary<string, Color> colors = new Dictionary<string, Color>();
		Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

		public Material() { name = "Material"; SetColor("_Color", Color.white); }
		public Material(Material source)
		{
			name = source.name;
			colors = new Dictionary<string, Color>(source.colors);
			textures = new Dictionary<string, Texture>(source.textures);
			offsets = new Dictionary<string, Vector2>(source.offsets);
		}

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }

		public void SetColor(string name, Color c) { colors[name] = c; }
		public Color GetColor(string name) { Color c; return colors.TryGetValue(name, out c) ? c : new Color(0f, 0f, 0f, 0f); }
		public void SetTexture(string name, Texture t) { textures[name] = t; }
		public Texture GetTexture(string name) { Texture t; return textures.TryGetValue(name, out t) ? t : null; }
		public void SetTextureOffset(string name, Vector2 offset) { offsets[name] = offset; }
		public Vector2 GetTextureOffset(string name) { Vector2 o; return offsets.TryGetValue(name, out o) ? o : Vector2.zero; }
	}

	// A Component with its own `enabled`. As in Unity, `material(s)` gives each renderer its own copies
	// of its shared materials on first use (they become its shared ones), so a clone starts from its
	// original's materials but never changes them.
	public class Renderer : Component
	{
		static ConditionalWeakTable<Renderer, Material[]> own = new ConditionalWeakTable<Renderer, Material[]>();
		Material[] shared;

		public bool enabled { get; set; } = true;

		public Material[] materials
		{
			get
			{
				Material[] m;
				if (own.TryGetValue(this, out m)) return m;
				if (shared == null) shared = new Material[] { new Material() };
				m = shared = Array.ConvertAll(shared, x => new Material(x));
				own.Add(this, m);
				return m;
			}
			set { shared = value; own.AddOrUpdate(this, value); }
		}
		public Material material
		{
			get { Material[] m = materials; return m.Length > 0 ? m[0] : null; }
			set { Material[] m = (Material[])materials.Clone(); if (m.Length > 0) m[0] = value; else m = new Material[] { value }; materials = m; }
		}
	}

	public class LineRenderer : Renderer
	{
		Vector3[] points = new Vector3[0];

		public int positionCount { get { return points.Length; } }
		public void SetVertexCount(int count)
		{
			Vector3[] p = new Vector3[count];
			Array.Copy(points, p, Math.Min(count, points.Length));
			points = p;
		}
		public void SetPosition(int index, Vector3 position) { if (index >= 0 && index < points.Length) points[index] = position; }
		public Vector3 GetPosition(int index) { return points[index]; }
	}

	// Legacy particles: only named (a field and a GetComponent cast).
	public class ParticleEmitter : Component { }

	// The modules are views on the system (setting through a copy of a module reaches it), while a
	// MinMaxCurve is a plain value.
	public class ParticleSystem : Component
	{
		int maxParticles = 1000;
		MinMaxCurve rate = 10f, forceX = 0f, size = 1f;
		Particle[] stored = new Particle[0];

		public bool isPlaying { get; private set; } = true;
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }

		public int GetParticles(Particle[] particles)
		{
			int n = Math.Min(particles.Length, stored.Length);
			Array.Copy(stored, particles, n);
			return n;
		}
		public void SetParticles(Particle[] particles, int size)
		{
			stored = new Particle[Math.Min(size, particles.Length)];
			Array.Copy(particles, stored, stored.Length);
		}

		public MainModule main { get { return new MainModule(this); } }
		public EmissionModule emission { get { return new EmissionModule(this); } }
		public ForceOverLifetimeModule forceOverLifetime { get { return new ForceOverLifetimeModule(this); } }
		public SizeOverLifetimeModule sizeOverLifetime { get { return new SizeOverLifetimeModule(this); } }

		public struct MainModule
		{
			ParticleSystem s;
			internal MainModule(ParticleSystem s) { this.s = s; }
			public int maxParticles { get { return s.maxParticles; } set { s.maxParticles = value; } }
		}

		public struct EmissionModule
		{
			ParticleSystem s;
			internal EmissionModule(ParticleSystem s) { this.s = s; }
			public MinMaxCurve rateOverTime { get { return s.rate; } set { s.rate = value; } }
		}

		public struct ForceOverLifetimeModule
		{
			ParticleSystem s;
			internal ForceOverLifetimeModule(ParticleSystem s) { this.s = s; }
			public MinMaxCurve x { get { return s.forceX; } set { s.forceX = value; } }
		}

		public struct SizeOverLifetimeModule
		{
			ParticleSystem s;
			internal SizeOverLifetimeModule(ParticleSystem s) { this.s = s; }
			public MinMaxCurve size { get { return s.size; } set { s.size = value; } }
		}

		public struct MinMaxCurve
		{
			public float constantMin { get; set; }
			public float constantMax { get; set; }
			public float constant { get { return constantMax; } set { constantMax = value; } }

			public MinMaxCurve(float constant) { constantMin = 0f; constantMax = constant; }
			public static implicit operator MinMaxCurve(float constant) { return new MinMaxCurve(constant); }
		}

		public struct Particle
		{
			public Vector3 position { get; set; }
			public Vector3 velocity { get; set; }
		}
	}

	public enum FullScreenMovieControlMode { Full, Minimal, CancelOnInput, Hidden }

	public static class Handheld
	{
		public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode)
		{
			Host.Write("PlayFullScreenMovie " + path + " " + controlMode);
			return true;
		}
	}
}
