using UnityEngine;

///<summary>
///H5版本的平台主包剪贴板
///</summary>
public class DORSALIO_Clipboard
{
    //复制字符串参数content(e.g.微信号)到剪贴板 
    public static void CopyToClipboard(string content)
    {
        // The text goes to NativeTools as is, with no null or empty check here.
        NativeTools.GetTools().CopyTextToClipboard(content); 
    }       
}
