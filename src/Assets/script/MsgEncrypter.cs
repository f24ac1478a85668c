using System.Runtime.InteropServices;
using UnityEngine;

public class MsgEncrypter
{
    protected static MsgEncrypter s_Instance = null;
    /// <summary>
    /// Lazy instance. The native encrypt_init runs only on first access.
    /// </summary>
    public static MsgEncrypter Instance()
    {
        if (s_Instance == null)
        {
            s_Instance = new MsgEncrypter();
            encrypt_init();
        }
        return s_Instance;
    }

    [DllImport("native", CallingConvention = CallingConvention.Cdecl)]
    private static extern void encrypt_init();
    [DllImport("native", CallingConvention = CallingConvention.Cdecl)]
    private static extern void encrypt(byte[] buffer, int len);
    [DllImport("native", CallingConvention = CallingConvention.Cdecl)]
    private static extern void desrypt(byte[] buffer, int len);

    /// <summary>
    /// Works on buf in place. On platforms rejected by CanUseEncrypt the bytes are left as they
    /// are.
    /// </summary>
    public void Enc(byte[] buf, int len)
    {
        if (MsgEncrypter.CanUseEncrypt())
        {

            MsgEncrypter.encrypt(buf, len);
        }
    }
    public void Dec(byte[] buf, int len)
    {
        if (MsgEncrypter.CanUseEncrypt())
        {
            desrypt(buf, len);
        }
    }

    /// <summary>
    /// Enc and Dec share this gate, so on a given platform both transform or neither does.
    /// </summary>
    public static bool CanUseEncrypt()
    {
        return (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.Android);
    }
}
