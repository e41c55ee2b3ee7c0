using UnityEngine;

/// <summary>
/// Plays the music and the sound effects, loading clips through ResManager from ResDir + name.
/// Kept across scenes; a second one destroys itself. Nothing sounds while SetManager.SoundMute is
/// set.
/// </summary>
public class SoundManager : SingleMono<SoundManager>
{
    public string ResDir = "Audio/";
    public AudioSource musicAudioSource;
    private AudioSource effectAudioSource;

    public float BGMVolume
    {
        get { return musicAudioSource.volume; }
        set { musicAudioSource.volume = value; }
    }

    protected override void Awake()
    {
        if (Instance != null && Instance != this)
        {
            Destroy(gameObject);
            return;
        }
        base.Awake();
        DontDestroyOnLoad(gameObject);
        musicAudioSource = gameObject.AddComponent<AudioSource>();
        musicAudioSource.playOnAwake = false;
        musicAudioSource.loop = true;
        effectAudioSource = gameObject.AddComponent<AudioSource>();
        effectAudioSource.playOnAwake = false;
    }

    AudioClip Load(string name)
    {
        return ResManager.Instance.LoadPrefab(ResDir + name) as AudioClip;
    }

    public void PlayAudio(string name)
    {
        if (SetManager.Instance.SoundMute) return;
        effectAudioSource.PlayOneShot(Load(name));
    }

    public void PlayAudio(string name, Vector3 position)
    {
        if (SetManager.Instance.SoundMute) return;
        AudioSource.PlayClipAtPoint(Load(name), position);
    }

    /// <summary>
    /// Loads the clip name and plays it as the looping music.
    /// </summary>
    public void PlayBGM(string name)
    {
        musicAudioSource.clip = Load(name);
        musicAudioSource.mute = SetManager.Instance.SoundMute;
        musicAudioSource.Play();
    }

    /// <summary>
    /// Takes up the current mute state and keeps the loaded music playing.
    /// </summary>
    public void PlayBGM()
    {
        musicAudioSource.mute = SetManager.Instance.SoundMute;
        if (!musicAudioSource.isPlaying) musicAudioSource.Play();
    }

    /// <summary>
    /// Stops the music and unloads it, so the garage starts it again.
    /// </summary>
    public void StopBGM()
    {
        musicAudioSource.Stop();
        musicAudioSource.clip = null;
    }
}
