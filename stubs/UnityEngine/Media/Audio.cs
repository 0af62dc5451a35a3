// Stand-in for Unity's audio: clips are names with a length, sources hold their settings and log each play ("sound CLIP VOLUME"); no sound is made.
using System;
using System.Globalization;

namespace UnityEngine
{
    public enum FFTWindow { Triangle }

    public sealed class AudioClip : Object
    {
        float _length;

        AudioClip() { }
        /// <summary>Stand-in only: a blank clip of that name, length seconds long (0: no end).</summary>
        public AudioClip(string name, float length = 0f) { this.name = name; _length = length; }

        public float length => _length;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float pitch = 1f;
        public float time;
        public bool loop, bypassEffects, bypassListenerEffects, bypassReverbZones;
        float _volume = 1f;
        bool _playing, _paused;

        public float volume { get => _volume; set => _volume = Mathf.Clamp01(value); }
        public bool isPlaying => _playing && !_paused;

        public void Play()
        {
            if (!CanPlay(clip)) return;
            _playing = true;
            _paused = false;
            Log(clip, _volume);
        }
        public void Stop() { _playing = false; _paused = false; time = 0f; }
        public void Pause() => _paused = _playing;
        public void PlayOneShot(AudioClip clip) => PlayOneShot(clip, 1f);
        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (CanPlay(clip)) Log(clip, _volume * volumeScale);
        }

        // Nothing is heard here, so the output and its spectrum are silent.
        public void GetSpectrumData(float[] samples, int channel, FFTWindow window) => Array.Clear(samples, 0, samples.Length);
        public void GetOutputData(float[] samples, int channel) => Array.Clear(samples, 0, samples.Length);

        bool CanPlay(AudioClip c)
        {
            if (c == null) return false;
            if (isActiveAndEnabled) return true;
            Debug.LogWarning("Can not play a disabled audio source");
            return false;
        }

        static void Log(AudioClip c, float volume) => Engine.Log("sound " + c.name + " " + volume.ToString("F2", CultureInfo.InvariantCulture));

        // Playback runs on unscaled time at the source's pitch; a clip with a length ends or loops.
        internal override void EngineUpdate()
        {
            if (!isPlaying || clip == null || clip.length <= 0f) return;
            time += Time.unscaledDeltaTime * pitch;
            if (time < clip.length) return;
            if (loop) time %= clip.length;
            else Stop();
        }
    }
}
