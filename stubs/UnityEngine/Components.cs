// Stand-ins for Unity's built-in components: plain fields where Unity has properties, with
// 2D bodies and boxes for the Engine's physics, and a particle system that moves its particles.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// This holds velocity only. The Engine adds gravity and moves the body, with no collision
    /// response, mass or drag, unlike Unity's Rigidbody2D.
    /// </summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public bool isKinematic;
        public float gravityScale = 1;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;

        internal bool Overlaps(BoxCollider2D other)
        {
            Vector3 a = transform.position + offset, b = other.transform.position + other.offset;
            Vector3 sa = transform.lossyScale, sb = other.transform.lossyScale;
            return Math.Abs(a.x - b.x) < (Math.Abs(size.x * sa.x) + Math.Abs(other.size.x * sb.x)) / 2
                && Math.Abs(a.y - b.y) < (Math.Abs(size.y * sa.y) + Math.Abs(other.size.y * sb.y)) / 2;
        }
    }

    public class Camera : Behaviour
    {
        public Rect rect = new Rect(0, 0, 1, 1);
    }

    public class SpriteRenderer : Component
    {
        public Color color = Color.white;
    }

    public enum ParticleSystemSimulationSpace { Local, World, Custom }

    /// <summary>Plays for main.duration; Play emits a burst of main.maxParticles particles that
    /// fly out from the system and die after up to main.startLifetime seconds.</summary>
    public class ParticleSystem : Component
    {
        public struct MainModule
        {
            public float duration, startLifetime, startSpeed;
            public int maxParticles;
            public bool playOnAwake;
            public ParticleSystemSimulationSpace simulationSpace;
        }

        public struct Particle
        {
            public Vector3 position;
            internal Vector3 velocity;
            internal float remaining;
        }

        public MainModule main = new MainModule { duration = 1, startLifetime = 1, startSpeed = 1, maxParticles = 10, playOnAwake = true };
        readonly List<Particle> particles = new List<Particle>();
        float playing;

        /// <summary>
        /// There is no looping: isPlaying turns false once main.duration has run out, whereas a
        /// Unity particle system loops by default.
        /// </summary>
        public bool isPlaying => playing > 0;

        public void Play()
        {
            playing = main.duration;
            Emit(main.maxParticles);
        }

        public void Stop() => playing = 0;

        public void Emit(int count)
        {
            for (int i = 0; i < count && particles.Count < main.maxParticles; i++)
            {
                float angle = Random.Range(0f, 2 * MathF.PI);
                particles.Add(new Particle
                {
                    position = main.simulationSpace == ParticleSystemSimulationSpace.World ? transform.position : Vector3.zero,
                    velocity = new Vector3(MathF.Cos(angle), MathF.Sin(angle)) * main.startSpeed,
                    remaining = main.startLifetime * Random.Range(0.5f, 1f),
                });
            }
        }

        public int GetParticles(Particle[] buffer)
        {
            int n = Math.Min(buffer.Length, particles.Count);
            particles.CopyTo(0, buffer, 0, n);
            return n;
        }

        void Start()
        {
            if (main.playOnAwake)
                Play();
        }

        void Update()
        {
            playing -= Time.deltaTime;
            for (int i = particles.Count - 1; i >= 0; i--)
            {
                var p = particles[i];
                p.remaining -= Time.deltaTime;
                p.position += p.velocity * Time.deltaTime;
                if (p.remaining <= 0)
                    particles.RemoveAt(i);
                else
                    particles[i] = p;
            }
        }
    }
}
