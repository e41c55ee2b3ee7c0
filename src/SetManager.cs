using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's settings. Created by GameContext.
/// </summary>
public class SetManager
{
    public static SetManager Instance;

    /// <summary>
    /// Sources muted and unmuted with SoundMute, such as the race car's engine.
    /// </summary>
    public List<AudioSource> audioList = new List<AudioSource>();
    public bool UseMirrors;
    /// <summary>
    /// The camera dropdown's index, the race's camera view.
    /// </summary>
    public int CameraType;
    /// <summary>
    /// 0 tilt, 1 buttons, 2 wheel.
    /// </summary>
    public int ControlType;
    /// <summary>
    /// Times the rate prompt has been shown.
    /// </summary>
    public int RateNum;

    private bool soundMute;

    public SetManager()
    {
        Instance = this;
    }

    /// <summary>
    /// Mutes or unmutes the sources in audioList and stores the state as "Mute", which
    /// LineCarAudio reads for the engine sound. Sources destroyed with their scene are skipped.
    /// </summary>
    public bool SoundMute
    {
        get { return soundMute; }
        set
        {
            soundMute = value;
            foreach (AudioSource source in audioList)
            {
                if (source) source.mute = value;
            }
            PreviewLabs.PlayerPrefs.SetBool("Mute", value);
        }
    }

    /// <summary>
    /// Shows or hides the race car's mirror camera at once.
    /// </summary>
    public void SetUseMirrors(bool use)
    {
        UseMirrors = use;
        GameMgr.Instance.lineCarControl.backCamera.SetActive(use);
    }
}
