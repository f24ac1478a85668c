using UnityEngine;

public class DebugMacro
{
    public static int DebugChanllenge = 0;

    /// <summary>
    /// Static and writable, so any caller can change these at runtime.
    /// </summary>
    public static bool DoRevertEnc = true;
    public static int DebugNetWork = 0;
}
