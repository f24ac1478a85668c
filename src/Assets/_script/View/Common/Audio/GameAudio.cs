using UnityEngine;
using CfgDef;
using GameProtocol;

/// <summary>
/// Holds the player's audio and vibration toggles. Each toggle is saved to PlayerPrefs and pushed
/// onto the current PubAudioPlayer.
/// </summary>
public class GameAudio : Singleton<GameAudio>
{
    public float fLobbyMusicVol = 0.35f;
    public bool bSoundEffOn { get; private set; }
    public bool bMusicOn { get; private set; }
    public bool bGameVoiceOn { get; private set; }
    public bool bMsgTipsOn { get; private set; }
    public bool bShakeOn { get; private set; }
    // Use this for initialization
    public override bool Initiate()
    {
        // Keys default to 1, so a fresh install starts with everything on. Any stored value other
        // than 1 reads as off.
        bSoundEffOn = PlayerPrefs.GetInt("NorleVio_Audio", 1) == 1;
        bMusicOn = PlayerPrefs.GetInt("NorleVio_Music", 1) == 1;
        bGameVoiceOn = PlayerPrefs.GetInt("NorleVio_GameVoice", 1) == 1;
        bMsgTipsOn = PlayerPrefs.GetInt("NorleVio_MsgTips", 1) == 1;
        bShakeOn = PlayerPrefs.GetInt("NorleVio_Shake", 1) == 1;
        // Ready is raised only after every flag has been loaded.
        Ready = true;
        return true;
    }

    // 加载每一个场景的时候都会调用

    public void OnSceneLoad()
    {
    }
    private void ApplyAudioSetting()
    {
        // Does nothing while no PubAudioPlayer has awakened. The changed flag is already saved by
        // then.
        if (PubAudioPlayer.GetCurrent())
        {
            PubAudioPlayer.GetCurrent().Music.enabled = bMusicOn;

            // Music restarts only when a game mode is set. Volume is applied after PlayMusic
            // because SetMusicVolume ignores a source without a clip.
            if (bMusicOn && Singleton<GameSystem>.Instance.mClient.curGameMode != null)
            {
                PubAudioPlayer.GetCurrent().PlayMusic(Singleton<GameSystem>.Instance.mClient.curGameMode.GetMusic());
                PubAudioPlayer.GetCurrent().SetMusicVolume(fLobbyMusicVol);
            }

            // Effects are muted by setting volume to 0, not by stopping them, so playing sources
            // continue silently.
            if (bSoundEffOn)
            {
                PubAudioPlayer.GetCurrent().AudioNGUI.volume = 1f;
                foreach (AudioSource audioSrc in PubAudioPlayer.GetCurrent().arAudioSrcPub)
                {
                    if (audioSrc)
                    {
                        audioSrc.volume = 1f;
                    }
                }
            }
            else
            {
                PubAudioPlayer.GetCurrent().AudioNGUI.volume = 0f;
                foreach (AudioSource audioSrc in PubAudioPlayer.GetCurrent().arAudioSrcPub)
                {
                    if (audioSrc)
                    {
                        audioSrc.volume = 0f;
                    }
                }
            }

            if (bGameVoiceOn)
            {
                PubAudioPlayer.GetCurrent().AudioUI1.volume = 1f;
            }
            else
            {
                PubAudioPlayer.GetCurrent().AudioUI1.volume = 0f;
            }

            if (bMsgTipsOn)
            {
                PubAudioPlayer.GetCurrent().AudioUI2.volume = 1f;
            }
            else
            {
                PubAudioPlayer.GetCurrent().AudioUI2.volume = 0f;
            }
        }
    }
    public void SetSoundOn(bool bOn)
    {
        // Returning on an unchanged value skips the pref write and avoids restarting the music
        // track.
        if (bSoundEffOn == bOn)
            return;

        bSoundEffOn = bOn;
        PlayerPrefs.SetInt("NorleVio_Audio", bOn ? 1 : 0);
        ApplyAudioSetting();
    }
    public void SetMusicOn(bool bOn)
    {
        if (bMusicOn == bOn)
            return;

        bMusicOn = bOn;
        PlayerPrefs.SetInt("NorleVio_Music", bOn ? 1 : 0);
        ApplyAudioSetting();
    }
    public void SetGameVoiceOn(bool bOn)
    {
        if (bGameVoiceOn == bOn)
            return;

        bGameVoiceOn = bOn;
        PlayerPrefs.SetInt("NorleVio_GameVoice", bOn ? 1 : 0);
        ApplyAudioSetting();
    }
    public void SetMsgTipsOn(bool bOn)
    {
        if (bMsgTipsOn == bOn)
            return;

        bMsgTipsOn = bOn;
        PlayerPrefs.SetInt("NorleVio_MsgTips", bOn ? 1 : 0);
        ApplyAudioSetting();
    }
    public void SetShakeOn(bool bOn)
    {
        if (bShakeOn == bOn)
            return;

        // Shake has no audio source to update. ShakePhone reads bShakeOn each time it is called.
        bShakeOn = bOn;
        PlayerPrefs.SetInt("NorleVio_Shake", bOn ? 1 : 0);
    }
}
