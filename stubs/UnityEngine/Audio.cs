// Stands in for the Unity engine's AudioSource: there is no sound device, so a source keeps its
// clip, volume, pitch and loop and counts itself playing for the clip's length of game time.
using System;

namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1f;
        public float pitch = 1f;
        double m_playStart = double.NaN;
        double m_oneShotEnd = double.NegativeInfinity;

        public void Play()
        {
            m_playStart = clip != null ? PlayerLoop.time : double.NaN;
        }

        public void Stop()
        {
            m_playStart = double.NaN;
            m_oneShotEnd = double.NegativeInfinity;
        }

        /// Plays the clip once beside whatever this source plays.
        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            m_oneShotEnd = Math.Max(m_oneShotEnd, PlayerLoop.time + clip.length / pitch);
        }

        public bool isPlaying
        {
            get
            {
                if (!enabled || !gameObject.activeInHierarchy) return false;
                if (PlayerLoop.time < m_oneShotEnd) return true;
                if (double.IsNaN(m_playStart)) return false;
                return loop || PlayerLoop.time - m_playStart < clip.length / pitch;
            }
        }
    }
}
