/*
 * Plays one-shot clips through one AudioSource, which is added on the first play, and stores the
 * music and sound mute flags in PlayerPrefs as 1 or 0. Initialize restores both flags and must run
 * first, or both read as unmuted. IsMute reports only the sound flag.
 */
using UnityEngine;

// Plays Sound/<name> clips; the mute flags are kept in PlayerPrefs.
public class SoundManager : MonoSingleton<SoundManager>
{
    public enum ESourcePointType
    {
        None,
    }

    private const string MUSIC_MUTE_KEY = "MusicMute";
    private const string SOUND_MUTE_KEY = "SoundMute";

    private bool _musicMute;
    private bool _soundMute;
    private AudioSource _source;

    public void Initialize()
    {
        _musicMute = PlayerPrefs.GetInt(MUSIC_MUTE_KEY) == 1;
        _soundMute = PlayerPrefs.GetInt(SOUND_MUTE_KEY) == 1;
    }

    public void SetMusicMute(bool mute)
    {
        _musicMute = mute;
        PlayerPrefs.SetInt(MUSIC_MUTE_KEY, mute ? 1 : 0);
    }

    public void SetSoundMute(bool mute)
    {
        _soundMute = mute;
        PlayerPrefs.SetInt(SOUND_MUTE_KEY, mute ? 1 : 0);
    }

    public bool IsMute()
    {
        return _soundMute;
    }

    public void PlayerSound(string name, float volume, ESourcePointType point)
    {
        if (_soundMute)
        {
            return;
        }
        // Loads the clip from Resources/Sound/<name> on every call; PlayOneShot lets overlapping
        // clips share the single source.
        var clip = ResourceManager.Instance.Load<AudioClip>("Sound/" + name);
        if (_source == null)
        {
            _source = gameObject.AddComponent<AudioSource>();
        }
        _source.PlayOneShot(clip, volume);
    }
}
