// Stand-in for the Unity engine (not rebuilt): animation and sound with blank clips. An Animator
// and an Animation keep what they were asked, so that a test can read it; an Animation plays its
// queued clips in turn, each for a fixed time; an AudioSource prints the clip that it plays.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AnimationClip : Object
    {
    }

    public struct AnimatorClipInfo
    {
        public AnimationClip clip;
    }

    public class Animator : Behaviour
    {
        public List<string> triggers = new List<string>();
        public Dictionary<string, bool> bools = new Dictionary<string, bool>();

        internal override Component CloneFor(GameObject owner)
        {
            var copy = (Animator)base.CloneFor(owner);
            copy.triggers = new List<string>(triggers);
            copy.bools = new Dictionary<string, bool>(bools);
            return copy;
        }

        public void SetTrigger(string name)
        {
            triggers.Add(name);
        }

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }

        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex)
        {
            return new[] { new AnimatorClipInfo { clip = new AnimationClip { name = "" } } };
        }
    }

    public enum QueueMode
    {
        CompleteOthers, PlayNow
    }

    public class Animation : Behaviour
    {
        public float clipLength = 1f;
        public List<string> played = new List<string>();
        Queue<string> queued = new Queue<string>();
        string current;
        float endsAt;

        public bool isPlaying => current != null;

        public bool IsPlaying(string name)
        {
            return current == name;
        }

        public void PlayQueued(string animation, QueueMode queue)
        {
            queued.Enqueue(animation);
            if (current == null)
            {
                Next();
            }
        }

        internal void Tick()
        {
            if (current != null && Time.time >= endsAt)
            {
                current = null;
                Next();
            }
        }

        void Next()
        {
            if (queued.Count > 0)
            {
                current = queued.Dequeue();
                endsAt = Time.time + clipLength;
                played.Add(current);
            }
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public bool mute;

        public void PlayOneShot(AudioClip clip)
        {
            Debug.Log("[sound] " + clip.name + (mute ? " (muted)" : ""));
        }
    }
}
