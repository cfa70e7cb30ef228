// Stand-in for the Unity engine's audio: AudioClip, AudioSource and AudioListener. No sound is made; a source
// keeps its settings and counts as playing while a looping clip plays or until a one-shot clip's length
// (0 for the placeholder clips that Resources hands out) has passed.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        // Seconds; the placeholder clips are empty.
        internal float length;

        internal AudioClip()
        {
        }
    }

    public class AudioSource : Behaviour
    {
        bool playing;
        float startedAt;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool ignoreListenerVolume { get; set; }

        public bool isPlaying
        {
            get
            {
                if (!playing || clip == null)
                {
                    return false;
                }
                return loop || Time.realtimeSinceStartup - startedAt < clip.length / Mathf.Abs(pitch);
            }
        }

        public void Play()
        {
            playing = true;
            startedAt = Time.realtimeSinceStartup;
        }

        public void Stop()
        {
            playing = false;
        }

        // A one-shot sound at a place in the world; there is nothing to hear here.
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
        {
        }
    }

    public static class AudioListener
    {
        public static float volume { get; set; } = 1f;
    }
}
