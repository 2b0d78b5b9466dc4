// Stand-in for Unity's audio types (UnityEngine is not to be had here): nothing is heard; a source
// plays for its clip's length on the engine clock, and each start is reported to EngineLoop.Output.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; private set; }

        /// <summary>
        /// A silent clip lengthSamples long at the given frequency.
        /// </summary>
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    public class AudioSource : Component
    {
        private bool playing;
        private float endTime;

        public AudioClip clip;
        public float volume = 1.0f;
        public bool loop;
        public float pitch = 1.0f;
        public int priority = 128;

        /// <summary>
        /// True from Play, through any delay, until the clip ends; always while it loops.
        /// </summary>
        public bool isPlaying
        {
            get { return playing && (loop || Time.realtimeSinceStartup < endTime); }
        }

        public void Play()
        {
            PlayDelayed(0.0f);
        }

        public void PlayDelayed(float delay)
        {
            playing = true;
            endTime = Time.realtimeSinceStartup + delay + clip.length;
            EngineLoop.Output("sound " + clip.name + (delay > 0.0f ? " after " + delay + "s" : ""));
        }

        public void Stop()
        {
            playing = false;
        }
    }
}
