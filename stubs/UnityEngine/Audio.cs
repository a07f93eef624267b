// Stand-in for the Unity engine API (UnityEngine): AudioClip (a placeholder with a length), AudioSource play state, AudioListener.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        [SerializeField] int lengthSamples;
        [SerializeField] int clipFrequency;

        AudioClip() { }

        public float length { get { return clipFrequency > 0 ? (float)lengthSamples / clipFrequency : 0f; } }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            // The channels and stream arguments are ignored and no sample data is kept, while a
            // Unity clip holds its channel count and data.
            return new AudioClip { name = name, lengthSamples = lengthSamples, clipFrequency = frequency };
        }
    }

    public static class AudioListener
    {
        // While true, no source advances (they stay "playing").
        public static bool pause;
    }

    // Play state only: time runs in unscaled time (audio ignores Time.timeScale); a clip that does not loop ends after its length.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool playOnAwake = true;
        public float pitch = 1f;

        bool playing;
        bool paused;
        float position;
        readonly List<float> oneShots = new List<float>();   // time left of each one-shot

        public bool isPlaying { get { return !paused && (playing || oneShots.Count > 0); } }

        public void Play()
        {
            paused = false;
            if (clip == null || !isActiveAndEnabled) return;
            playing = true;
            position = 0f;
        }

        public void PlayOneShot(AudioClip clip)
        {
            PlayOneShot(clip, 1f);
        }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            // The volumeScale argument is ignored: the stub only counts down the clip's length,
            // whereas Unity plays the one-shot at that volume.
            if (clip == null || !isActiveAndEnabled) return;
            oneShots.Add(clip.length);
        }

        public void Stop()
        {
            playing = false;
            paused = false;
            position = 0f;
            oneShots.Clear();
        }

        public void Pause()
        {
            paused = true;
        }

        public void UnPause()
        {
            paused = false;
        }

        void OnEnable()
        {
            if (playOnAwake && clip != null) Play();
        }

        void OnDisable()
        {
            Stop();
        }

        void Update()
        {
            if (AudioListener.pause || paused) return;
            float dt = Time.unscaledDeltaTime * pitch;
            for (int i = oneShots.Count - 1; i >= 0; i--)
            {
                oneShots[i] -= dt;
                if (oneShots[i] <= 0f) oneShots.RemoveAt(i);
            }
            if (!playing) return;
            if (clip == null)
            {
                playing = false;
                return;
            }
            position += dt;
            float len = clip.length;
            if (position < len) return;
            if (loop && len > 0f)
            {
                position %= len;
            }
            else if (!loop)
            {
                playing = false;
                position = 0f;
            }
        }
    }
}
