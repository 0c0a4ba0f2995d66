// Stand-in for Unity's audio (Unity is the host engine and is not rebuilt here): no sound device,
// each Play, PlayOneShot and PlayClipAtPoint prints one line naming the clip to Host.Output.
using System.Globalization;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        /// <summary>Seconds the clip plays for.</summary>
        public float length;
    }

    public class AudioListener : Behaviour { }

    public class AudioSource : Behaviour
    {
        bool playing;
        float startedAt;
        public AudioClip clip;
        public float volume = 1;
        public bool mute;
        public bool loop;
        public bool playOnAwake = true;

        /// <summary>True from Play until Stop, or until the clip's length has passed when not looping.</summary>
        public bool isPlaying { get { return playing && (loop || Time.time - startedAt < (clip ? clip.length : 0)); } }

        public void Play()
        {
            playing = true;
            startedAt = Time.time;
            Print(clip);
        }

        public void Stop() { playing = false; }

        public void PlayOneShot(AudioClip clip) { Print(clip); }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            Host.Output.Add("sound: " + Name(clip) + " at " + position);
        }

        void Print(AudioClip played)
        {
            Host.Output.Add("sound: " + Name(played) + " (volume " + volume.ToString("0.###", CultureInfo.InvariantCulture) + (mute ? ", muted)" : ")"));
        }

        static string Name(AudioClip clip) { return clip ? clip.name : "no clip"; }
    }
}
