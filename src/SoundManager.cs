using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays sounds as one-shots and one music track at a time; clips are indexed by their type.
/// </summary>
public class SoundManager : MonoBehaviour
{
    [SerializeField] public AudioSource soundSource;
    [SerializeField] public AudioSource musicSource;
    [SerializeField] public List<AudioClip> soundClips;
    [SerializeField] public List<AudioClip> musicClips;

    public void PlaySound(SoundTypes.SoundType soundType) => soundSource.PlayOneShot(soundClips[(int)soundType]);

    public void PlayMusic(MusicTrackTypes.MusicTrackType musicTrackType)
    {
        if (RG.data.settingsMusic == 0)
        {
            return;
        }

        musicSource.clip = musicClips[(int)musicTrackType];
        musicSource.Play();
    }

    public bool IsCurrentMusicPlaying() => musicSource.isPlaying;
}
