using UnityEngine;
using System.IO;

[AddComponentMenu("GameUI/Chat/ChatAudioRecord")]
public class ChatAudioRecord : MonoBehaviour
{
    public class AudioData
    {
        public float len;
        public MemoryStream ms;
    }
    public AudioData mAudioData { get; private set; }

    bool bStartRecord = false;
    public AudioClip mAudioClip = null;
    public float mCurAudioLen = 0f;

    void Update()
    {
        if (!bStartRecord)
            return;

        // mCurAudioLen grows only while the device is still recording. It therefore stops at
        // MaxTime even while bStartRecord stays true.
        if (!Microphone.IsRecording(""))
            return;

        mCurAudioLen += Time.deltaTime;
    }

    public void BeginRecord(int MaxTime)
    {
        mCurAudioLen = 0f;
        // With loop false the clip is MaxTime seconds long and recording stops on its own. For
        // example, 15 s at 11025 Hz gives 165375 samples.
        mAudioClip = Microphone.Start(null, false, MaxTime, ChatDef.AUDIO_SAMPLE_FREQ);
        bStartRecord = true;
    }

    public void EndRecord()
    {
        Microphone.End(null);
        bStartRecord = false;
        if (mAudioClip != null)
        {
            mAudioData = new AudioData();
            mAudioData.ms = new MemoryStream();
            // The buffer covers the whole clip, including any unrecorded tail after an early stop.
            // CompressAudioRaw trims that quiet tail.
            float[] arSamples = new float[mAudioClip.samples * mAudioClip.channels];
            mAudioClip.GetData(arSamples, 0);
            int nCompressedSamples;
            bool bRet = ChatAudioRecordCompress.CompressAudioRaw(arSamples, mAudioData.ms, out nCompressedSamples);
            // A silent recording leaves mAudioData null, and the stream is released.
            if (!bRet)
            {
                mAudioData.ms.Dispose();
                mAudioData = null;
                return;
            }
            // Length in seconds of the kept audio. For example, 22050 kept samples at 11025 Hz
            // gives 2.0.
            mAudioData.len = (float)nCompressedSamples / ChatDef.AUDIO_SAMPLE_FREQ;
        }
    }

    void OnDisable()
    {
        if (Microphone.IsRecording(null))
        {
            Microphone.End(null);
        }
    }
    public float Volume
    {
        get
        {
            if (Microphone.IsRecording(null))//麦克风在工作
            {
                int wavingLength = 128;
                float[] wavingData = new float[wavingLength];
                //当前的麦克风读取到那个位置
                int micPosition = (Microphone.GetPosition(null) - (wavingLength + 1));
                Debug.Log("startPosition : " + micPosition);
                if (micPosition < 0) return 0;
                mAudioClip.GetData(wavingData, micPosition);
                //计算最大值
                float levelMax = 0;
                for (int i = 0; i < wavingLength; ++i)
                {
                    float wavePeak = wavingData[i];
                    Debug.Log("wavePeak : " + wavePeak);
                    if (levelMax < wavePeak)
                    {
                        levelMax = wavePeak;
                    }
                }
                // Only positive sample values count. A peak of 1.0 maps to 99.
                return levelMax * 99;
            }
            return 0;
        }
    }
}
