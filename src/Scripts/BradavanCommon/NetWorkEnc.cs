using UnityEngine;

public class NetWorkEnc
{
    public static int enc_len = 0x0001;
    public static int enc_name_len = 0x0010;
    public static int enc_name = 0x0100;
    public static int enc_buf = 0x1000;
    /// <summary>
    /// The OR of the four flags. enc defaults to enc_buf alone.
    /// </summary>
    public static int enc_mask = 0x1111;

    public static int enc = enc_buf;
}
