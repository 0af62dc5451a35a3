/*
 * In Start, asks the persistent MusicManager to fade to a clip picked at random from the array,
 * with the serialized volume, loop and start-position options. With _startOnlyIfNotAlreadyPlaying
 * set, it first takes the pending clip, or the current clip if none is pending, and makes no
 * request if that clip is already in this array.
 */
using UnityEngine;
using System;

public class MusicStarter : MonoBehaviour
{
    [SerializeField] private AudioClip[] _musicAudioClips; 
    [SerializeField] private float _volume;

    [SerializeField] private bool _startOnlyIfNotAlreadyPlaying;

    [SerializeField] private bool _loop = true;
    [SerializeField] private bool _randomStartPosition = true;

    private void Start()
    {
        Check.Array(_musicAudioClips);

        if(_startOnlyIfNotAlreadyPlaying)
        {
            // Fluid gaps between music clips in different scenes

            var clip = PersistentSingleton<MusicManager>.Instance.NextMusicAudioClip != null ? PersistentSingleton<MusicManager>.Instance.NextMusicAudioClip : PersistentSingleton<MusicManager>.Instance.CurrentMusicAudioClip;

            var idx = Array.IndexOf(_musicAudioClips, clip);

            if(idx == -1)
            {
                // The integer overload of Random.Range excludes its upper bound, so every index
                // from 0 to Length - 1 can be picked.
                var musicAudioClip = _musicAudioClips[UnityEngine.Random.Range(0, _musicAudioClips.Length)];
                PersistentSingleton<MusicManager>.Instance.FadeToMusic(musicAudioClip, _volume, _loop, _randomStartPosition);
            }          
        }
        else
        {
            var musicAudioClip = _musicAudioClips[UnityEngine.Random.Range(0, _musicAudioClips.Length)];
            PersistentSingleton<MusicManager>.Instance.FadeToMusic(musicAudioClip, _volume, _loop, _randomStartPosition);
        }
    }
}
