// Stand-in for Unity's legacy Animation (Unity is the host engine and is not rebuilt here). Clips
// are placeholders with a name, a length and their events; nothing is posed. Each frame a playing
// state's time moves by deltaTime times its speed, and the events it passes are sent to the object.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode { Default = 0, Once = 1, Loop = 2, ClampForever = 8 }

    public class AnimationEvent
    {
        public string functionName;
        public float time;
    }

    public class AnimationClip : Object
    {
        public float length;
        public AnimationEvent[] events = new AnimationEvent[0];
    }

    public class AnimationState
    {
        internal AnimationClip clip;
        public string name;
        public float speed = 1;
        public float time;
        public float weight;
        public bool enabled;
        public WrapMode wrapMode;
    }

    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        public AnimationClip clip;

        public AnimationState this[string name] { get { return states.TryGetValue(name, out AnimationState state) ? state : null; } }

        public void AddClip(AnimationClip clip, string newName)
        {
            states[newName] = new AnimationState { clip = clip, name = newName };
        }

        /// <summary>Stops the other states; starts this one from 0 unless it is already playing.</summary>
        public void Play(string animation)
        {
            foreach (AnimationState state in states.Values)
            {
                if (state.name != animation && state.enabled)
                {
                    state.enabled = false;
                    state.time = 0;
                }
            }
            AnimationState played = this[animation];
            if (!played.enabled)
            {
                played.enabled = true;
                played.time = 0;
            }
        }

        public bool IsPlaying(string name) { return this[name] != null && this[name].enabled; }

        internal void Advance(float deltaTime)
        {
            foreach (AnimationState state in new List<AnimationState>(states.Values))
            {
                if (!state.enabled)
                    continue;
                float from = state.time;
                state.time += deltaTime * state.speed;
                float length = state.clip.length;
                foreach (AnimationEvent e in state.clip.events)
                    if ((from < e.time && e.time <= state.time) || (state.time <= e.time && e.time < from))
                        gameObject.SendMessage(e.functionName);
                if (state.wrapMode == WrapMode.Loop && state.time > length)
                    state.time -= length;
                else if (state.wrapMode != WrapMode.ClampForever && state.wrapMode != WrapMode.Loop && (state.time >= length || state.time < 0))
                {
                    state.enabled = false;
                    state.time = 0;
                }
            }
        }
    }
}
