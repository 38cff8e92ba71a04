// Stand-in for Unity (UnityEngine): materials, renderers, particle systems and colliders (no renderer: state only).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		public int renderQueue = 2000;
		public Texture mainTexture;

		public Material(string name) { this.name = name; }

		public Material(Material source)
		{
			name = source.name;
			renderQueue = source.renderQueue;
			mainTexture = source.mainTexture;
		}
	}

	public class Renderer : Component
	{
		[SerializeField] Material m_SharedMaterial;
		public int sortingOrder;
		public bool enabled = true;
		Material instance;		// this renderer's own copy, made by the first read of material

		public Material sharedMaterial
		{
			get { return m_SharedMaterial; }
			set { m_SharedMaterial = value; }
		}

		/// <summary>
		/// This renderer's own copy of sharedMaterial, made on the first read (and then also its sharedMaterial).
		/// It keeps the name, so that name matching still finds it.
		/// </summary>
		public Material material
		{
			get
			{
				if (m_SharedMaterial == null) return null;
				if (!ReferenceEquals(m_SharedMaterial, instance)) m_SharedMaterial = instance = new Material(m_SharedMaterial);
				return instance;
			}
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	/// <summary>
	/// Emits from its creation for duration seconds (or for as long as loop is set) while enableEmission is on;
	/// each particle lives startLifetime seconds. particleCount is worked out from Time.time.
	/// </summary>
	public class ParticleSystem : Component
	{
		public float duration = 1f;
		public bool loop = true;
		public float startLifetime = 1f;
		public float emissionRate = 10f;

		readonly float createdAt = Time.time;
		readonly List<float> switches = new List<float>();		// times emission was switched: off, on, off, ...

		public bool enableEmission
		{
			get { return switches.Count % 2 == 0; }
			set { if (value != enableEmission) switches.Add(Time.time); }
		}

		public int particleCount
		{
			get
			{
				float now = Time.time, end = loop ? float.PositiveInfinity : createdAt + duration;
				float aliveSince = now - startLifetime, emittedTime = 0f;
				for (int k = 0; k <= switches.Count / 2; k++)
				{
					float on = k == 0 ? createdAt : switches[2 * k - 1];
					float off = Math.Min(end, 2 * k < switches.Count ? switches[2 * k] : float.PositiveInfinity);
					emittedTime += Math.Max(0f, Math.Min(off, now) - Math.Max(on, aliveSince));
				}
				// The first particle comes one emission interval after the start, so a new system has none.
				return (int)Math.Floor(emittedTime * emissionRate);
			}
		}

		/// <summary>True while a looping system plays, a one-shot one is within its duration, or particles live.</summary>
		public bool IsAlive()
		{
			return loop || Time.time < createdAt + duration || particleCount > 0;
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider
	{
	}
}
