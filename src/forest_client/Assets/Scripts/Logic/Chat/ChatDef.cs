using UnityEngine;

public class ChatDef
{
    /// <summary>
    /// Sample rate in Hz. It is used both to start the microphone and to turn sample counts into
    /// seconds, so changing it changes both.
    /// </summary>
    public static int AUDIO_SAMPLE_FREQ = 11025;
}
