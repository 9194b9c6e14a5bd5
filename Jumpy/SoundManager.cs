using UnityEngine;

/// <summary>
/// Plays the level music and the sound effects, and keeps the mute state. Lives on the GameManager
/// object, so it hears every level load.
/// </summary>
public class SoundManager : Singleton<SoundManager>
{
    /// <summary>
    /// Inspector developers.
    /// </summary>
    public AudioSource MusicAudioSource;
    public AudioSource FXAudioSource;
    public AudioClip CollectibleClip;
    public AudioClip ExplosionClip;
    public AudioClip ClickClip;

    /// <summary>
    /// Private members.
    /// </summary>
    private bool m_IsMute;

    public bool IsMute
    {
        get { return m_IsMute; }
    }

    /// <summary>
    /// Disabled audio is muted; enabled audio is unmuted.
    /// </summary>
    public void SetAudioEnabled(bool i_IsEnabled)
    {
        setMute(!i_IsEnabled);
    }

    public void ToggleMute()
    {
        setMute(!m_IsMute);
    }

    /// <summary>
    /// Stops the level music when disabled (its one caller disables it).
    /// </summary>
    public void SetMusicEnabled(bool i_IsEnabled)
    {
        if (!i_IsEnabled && MusicAudioSource != null)
        {
            MusicAudioSource.Stop();
        }
    }

    /// <summary>
    /// Plays a clip of the current level's music (a random one of its clips); nothing plays while
    /// muted. A level without music keeps the clip there is.
    /// </summary>
    public void PlayMusic()
    {
        if (MusicAudioSource == null)
        {
            return;
        }

        LevelSetting levelSetting = GameConfiguration.Instance.GetCurrentLevelSettings();
        if (levelSetting != null && levelSetting.LevelMusic != null && levelSetting.LevelMusic.Length > 0)
        {
            MusicAudioSource.clip = levelSetting.LevelMusic[Random.Range(0, levelSetting.LevelMusic.Length)];
        }

        if (!m_IsMute && MusicAudioSource.clip != null)
        {
            MusicAudioSource.Play();
        }
    }

    /// <summary>
    /// Unity calls this after each level load; GameManager calls it on unmute.
    /// </summary>
    public void OnLevelWasLoaded(int i_LevelID)
    {
        PlayMusic();
    }

    public void PlayCollectibleSound()
    {
        playSoundFX(CollectibleClip);
    }

    public void PlayExplosionSound()
    {
        playSoundFX(ExplosionClip);
    }

    public void PlayClickSound()
    {
        playSoundFX(ClickClip);
    }

    private void playSoundFX(AudioClip i_AudioClip)
    {
        if (!m_IsMute && FXAudioSource != null && i_AudioClip != null)
        {
            FXAudioSource.PlayOneShot(i_AudioClip);
        }
    }

    private void setMute(bool i_IsMute)
    {
        m_IsMute = i_IsMute;

        if (MusicAudioSource != null)
        {
            MusicAudioSource.mute = i_IsMute;
        }

        if (FXAudioSource != null)
        {
            FXAudioSource.mute = i_IsMute;
        }
    }
}
