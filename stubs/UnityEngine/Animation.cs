// Stand-in for Unity's legacy Animation: clips are a name and a length, and a clip plays for its
// length of game time; leaves out curves (nothing is animated), blending, queues, wrap modes and
// AnimationState.
using System;

namespace UnityEngine
{
    public class Animation : Behaviour
    {
        public AnimationClip[] clips = new AnimationClip[0];

        AnimationClip _playing;
        float _end_time;

        /// <summary>Plays the first clip, the default one.</summary>
        public bool Play()
        {
            return clips.Length > 0 && Play(clips[0].name);
        }

        /// <summary>False, with a warning, for a name that is not a clip of this animation.</summary>
        public bool Play(string animation)
        {
            var clip = Array.Find(clips, c => c.name == animation);
            if (clip == null)
            {
                Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!");
                return false;
            }
            _playing = clip;
            _end_time = Time.time + clip.length;
            return true;
        }

        public bool isPlaying
        {
            get { return _playing != null && Time.time < _end_time; }
        }
    }

    [Serializable]
    public class AnimationClip
    {
        public string name;
        public float length;
    }

    public class Animator : Behaviour
    {
    }
}
