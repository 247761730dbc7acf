// Plain stand-in for Unity's UnityEngine.AudioSource: it holds its clip and settings and whether it plays; no sound is made.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;

        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = clip != null; }

        public void PlayDelayed(float delay) { Play(); }

        public void Stop() { isPlaying = false; }
    }
}
