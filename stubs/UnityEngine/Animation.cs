// Stands in for the Unity engine's Animation and Animator components: there is no animated
// rendering, so an Animation plays its clip for the clip's length of game time.
using System;

namespace UnityEngine
{
    public class Animation : Behaviour
    {
        public AnimationClip clip;
        double m_playStart = double.NaN;

        /// Starts the clip (nothing plays when there is none).
        public void Play()
        {
            if (clip != null) m_playStart = PlayerLoop.time;
        }

        /// True while the clip's length has not yet passed since Play.
        public bool isPlaying
        {
            get
            {
                if (double.IsNaN(m_playStart) || !enabled || !gameObject.activeInHierarchy) return false;
                return PlayerLoop.time - m_playStart < clip.length - 1e-6;
            }
        }
    }

    public class Animator : Behaviour { }
}
