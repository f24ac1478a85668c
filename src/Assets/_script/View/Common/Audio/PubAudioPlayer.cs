using UnityEngine;

/// 用于背景，模型的声音
public class PubAudioPlayer : MonoBehaviour
{
    /// <summary>
    /// pub maps to the arAudioSrcPub pool and bSoundEffOn. ui1 maps to AudioUI1 and bGameVoiceOn.
    /// ui2 maps to AudioUI2 and bMsgTipsOn.
    /// </summary>
    public enum ePubAudioType
    {
        pub = 0,
        ui1,
        ui2,
        
    };

    /// <summary>
    /// All static helpers go through this and need an awakened instance. Before any Awake it is
    /// null.
    /// </summary>
    static private PubAudioPlayer sCurrent;

    public AudioSource[] arAudioSrcPub;
    /// <summary>
    /// Pool size, used only when arAudioSrcPub was left empty in the inspector.
    /// </summary>
    private int iAudioSrcPubMax = 20;
    public AudioSource AudioNGUI;  // UI按钮声音
    public AudioSource AudioUI1;
    public AudioSource AudioUI2;
    public AudioSource Music;      // 背景音乐

    static public PubAudioPlayer GetCurrent()
    {
        return sCurrent;
    }

    static public void SoundPlay(string sMusicName, ePubAudioType mAudioType = ePubAudioType.pub)
    {
        PubAudioPlayer.GetCurrent().PlaySound(sMusicName, 1, 1, mAudioType);
    }
    /// <summary>
    /// Main role talks through pool slot 0 at 0.3 volume, others through AudioUI1 at full volume.
    /// The GameAudio toggles are not consulted here. bmute still plays the clip, at zero volume.
    /// </summary>
    static public void PlayRoleTalk(AudioClip ac,bool isMainRole = false, bool bmute = false)
    {
        AudioSource aus= null;
        if (isMainRole)
        {
            aus = PubAudioPlayer.GetCurrent().arAudioSrcPub[0];
        }
        else
        {
            aus = PubAudioPlayer.GetCurrent().AudioUI1;
        }
        if (aus)
        {
            aus.Stop();
            aus.clip = ac;
            if (isMainRole)
            {
                aus.volume = 0.3f;
            }
            else
            {
                aus.volume = 1.0f;
            }
            if (bmute)
            {
                aus.volume = 0.0f;
            }
            aus.Play();
        }
    }
    static public void StopSound(string strname, ePubAudioType etype = ePubAudioType.pub)
    {
        PubAudioPlayer.GetCurrent().FindClipWithNameAndStop(strname, etype);
    }
    static public void ShakePhone()
    {
        if (Singleton<GameAudio>.Instance.bShakeOn)
        {
            Handheld.Vibrate();
        }
    }
    void Awake()
    {
        // The last instance to awake becomes current and replaces any earlier one.
        sCurrent = this;

        if (arAudioSrcPub == null || arAudioSrcPub.Length == 0)
        {
            arAudioSrcPub = new AudioSource[iAudioSrcPubMax];
            for (int i = 0; i < iAudioSrcPubMax; i++)
            {
                arAudioSrcPub[i] = gameObject.AddComponent<AudioSource>();
            }
        }
        if (AudioNGUI == null)
        {
            AudioNGUI = gameObject.AddComponent<AudioSource>();
        }
        if (AudioUI1 == null)
        {
            AudioUI1 = gameObject.AddComponent<AudioSource>();
        }
        if (AudioUI2 == null)
        {
            AudioUI2 = gameObject.AddComponent<AudioSource>();
        }
        if (Music == null)
        {
            Music = gameObject.AddComponent<AudioSource>();
            // This loop setting only covers a source created here. PlayMusic sets loop again for
            // every track.
            Music.loop = true;
        }
    }

     //播放声音
     public void PlaySound(string sFile,float fVolume, float pitch,ePubAudioType etype)
     {
         // A disabled category drops the request outright. Nothing is queued for later.
         if (etype == ePubAudioType.pub && !Singleton<GameAudio>.Instance.bSoundEffOn)
         {
             return;
         }
         else if (etype == ePubAudioType.ui1 && !Singleton<GameAudio>.Instance.bGameVoiceOn)
         {
             return;
         }
         else if (etype == ePubAudioType.ui2 && !Singleton<GameAudio>.Instance.bMsgTipsOn)
         {
             return;
         }

         // The source is chosen before the clip is loaded, so a missing clip leaves every source
         // untouched.
         AudioSource aus_play = _GetAudioSrc4Play(sFile, etype);
         if (aus_play == null)
         {
             return;
         }

        // Clips are looked up under "Audio/". PlayMusic uses "SetupRes/Audio/" for login tracks.
        AudioClip acPlay = AudioResourceMgr.Instance().GetPrefab("Audio/" + sFile);
        if (acPlay == null)
        {
            return;
        }
        // Stopping first makes a reused source restart from the beginning with the new clip.
        aus_play.Stop();
        aus_play.clip = acPlay;
        // This overrides the 0 or 1 that ApplyAudioSetting wrote, so the caller's volume wins
        // until the next apply.
        aus_play.volume = fVolume;
        aus_play.Play();
        
     }
     public void FindClipWithNameAndStop(string strname, ePubAudioType etype)
     {

         if (etype == ePubAudioType.pub)
         {
             // Only the first pool source playing that clip is stopped. Duplicates keep playing.
             for (int i = 0; i < arAudioSrcPub.Length; i++)
             {
                 if (arAudioSrcPub[i].isPlaying && arAudioSrcPub[i].clip.name == strname)
                 {
                     arAudioSrcPub[i].Stop();
                     break;
                 }
             }
         }
         else if (etype == ePubAudioType.ui1)
         {
             if (AudioUI1.isPlaying && AudioUI1.clip != null && AudioUI1.clip.name == strname)
             {
                 AudioUI1.Stop();
             }
         }
         else if (etype == ePubAudioType.ui2)
         {
             if (AudioUI2.isPlaying && AudioUI2.clip != null && AudioUI2.clip.name == strname)
             {
                 AudioUI2.Stop();
             }
         }
         
     }
     //找个没用的AuidoSrc来用
     private AudioSource _GetAudioSrc4Play(string sFile, ePubAudioType etype)
     {
         // For pub the order is: first idle source, else one already playing the same file so it
         // restarts, else slot 0 is cut off. ui1 and ui2 have one source each, so a new sound
         // always cuts the previous one.
         AudioSource aus_play = null;
         if (etype == ePubAudioType.pub)
         {
             for (int i = 0; i < arAudioSrcPub.Length; i++)
             {
                 if (arAudioSrcPub[i].isPlaying == false)
                 {
                     aus_play = arAudioSrcPub[i];
                     break;
                 }
             }
             if (aus_play == null)
             {
                 for (int i = 0; i < arAudioSrcPub.Length; i++)
                 {
                     if (arAudioSrcPub[i].isPlaying && sFile == arAudioSrcPub[i].clip.name)
                     {
                         aus_play = arAudioSrcPub[i];
                         break;
                     }
                 }
             }
             if (aus_play == null)
             {
                 aus_play = arAudioSrcPub[0];
             }
         }
         else if(etype == ePubAudioType.ui1)
         {
             aus_play = AudioUI1;
         }
         else if (etype == ePubAudioType.ui2)
         {
             aus_play = AudioUI2;
         }
         return aus_play;
     }


    public void PlayMusic(string sFile, bool login = false)
    {
        if (Music == null)
        {
            return;
        }
        // With music off the request is dropped, not remembered.
        if (!Singleton<GameAudio>.Instance.bMusicOn)
        {
            return;
        }
        AudioClip acPlay = null;
        if (login)
        {
            acPlay = AudioResourceMgr.Instance().GetPrefab("SetupRes/Audio/" + sFile);
        }
        else
        {
            acPlay = AudioResourceMgr.Instance().GetPrefab("Audio/" + sFile);
        }

        if (acPlay == null)
        {
            return;
        }
        Music.clip = acPlay;
        Music.Play();
        Music.loop = true;
    }

	public void SetMusicTime(float fSec)
	{
		if (Music && Music.clip != null)
		{
			Music.time = fSec;
		}
	}

    public void SetMusicVolume(float fVol)
    {
        // A source without a clip keeps its old volume, so callers must assign the clip first.
        if (Music && Music.clip != null)
        {
            Music.volume = fVol;
        }
    }
	
	public bool IsPlayingMusic()
	{
		if (Music && Music.isPlaying)
		{
			return true;
		}
		return false;
	}
    /// <summary>
    /// Clips stay assigned after stopping, and volumes are not reset.
    /// </summary>
    public void StopAllSound()
    {
        for (int i = 0; i < arAudioSrcPub.Length; i++)
        {
            if (arAudioSrcPub[i].isPlaying)
            {
                arAudioSrcPub[i].Stop();
            }
        }
        if (AudioNGUI.isPlaying)
        {
            AudioNGUI.Stop();
        }
        if (AudioUI1.isPlaying)
        {
            AudioUI1.Stop();
        }
        if (AudioUI2.isPlaying)
        {
            AudioUI2.Stop();
        }
        if (Music.isPlaying)
        {
            Music.Stop();
        }
    }

    static public void AllSoundClear()
    {
        PubAudioPlayer.GetCurrent().StopAllSound();
    }

}
