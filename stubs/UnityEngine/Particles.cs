// Stands in for the Unity engine's particle system and renderers: a ParticleSystem emits
// particles (startColor, startLifetime, up to maxParticles, ten a second) over game time while its
// object is active; GetParticles / SetParticles read and replace the live particles.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ParticleSystemRenderMode { Billboard, Mesh }

    public class Renderer : Component { }

    public class ParticleSystemRenderer : Renderer
    {
        public ParticleSystemRenderMode renderMode = ParticleSystemRenderMode.Billboard;
    }

    public class ParticleSystem : Component
    {
        public struct Particle
        {
            public Color32 color;
            public float remainingLifetime;
        }

        const float EmissionRate = 10f;
        public Color startColor = Color.white;
        public float startLifetime = 5f;
        public int maxParticles = 1000;
        readonly List<Particle> m_particles = new List<Particle>();
        double m_lastUpdate = double.NaN;
        double m_toEmit;

        /// Ages the particles to the current game time, drops the dead and emits new ones.
        void Simulate()
        {
            double now = PlayerLoop.time;
            double dt = double.IsNaN(m_lastUpdate) ? 0 : now - m_lastUpdate;
            m_lastUpdate = now;
            for (int i = m_particles.Count - 1; i >= 0; i--)
            {
                Particle p = m_particles[i];
                p.remainingLifetime -= (float)dt;
                if (p.remainingLifetime <= 0f) m_particles.RemoveAt(i);
                else m_particles[i] = p;
            }
            if (!gameObject.activeInHierarchy) return;
            m_toEmit += dt * EmissionRate;
            while (m_toEmit >= 1 && m_particles.Count < maxParticles)
            {
                m_toEmit -= 1;
                m_particles.Add(new Particle { color = startColor, remainingLifetime = startLifetime });
            }
            if (m_particles.Count >= maxParticles) m_toEmit = 0;
        }

        /// Copies the live particles into the array; returns how many it copied.
        public int GetParticles(Particle[] particles)
        {
            Simulate();
            int n = Math.Min(particles.Length, m_particles.Count);
            m_particles.CopyTo(0, particles, 0, n);
            return n;
        }

        /// Replaces the live particles with the first `size` of the array.
        public void SetParticles(Particle[] particles, int size)
        {
            Simulate();
            m_particles.Clear();
            for (int i = 0; i < size; i++) m_particles.Add(particles[i]);
        }
    }
}
