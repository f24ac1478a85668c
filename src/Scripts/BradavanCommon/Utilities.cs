using UnityEngine;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System;

/// <summary>
/// 工具类
/// </summary>
public static class Utilities
{
    /// <summary>
    /// 绘制圆环
    /// </summary>
    /// <param name="origin">原点</param>
    /// <param name="radius">半径</param>
    /// <param name="iSection">段数</param>
    public static void DrawCycle(Vector3 origin, float radius, int iSection)
    {
        // Fewer than three sections cannot form a ring, so nothing is drawn.
        if(iSection < 3)
        {
            return;
        }
        // The angle step in radians. For example, 6 sections give about 1.047.
        float error = 2 * Mathf.PI / iSection;
        Vector3 [] arPoints = new Vector3[iSection]; 
        for(int n = 0; n != iSection; ++n)
        {
            // The ring lies in the XZ plane at the origin's height.
            arPoints[n] = new Vector3(origin.x + radius * Mathf.Cos(n * error),
                                      origin.y,
                                      origin.z + radius * Mathf.Sin(n * error));
        }
        for(int n = 0; n != iSection; ++n)
        {
            Vector3 start = arPoints[n % iSection];
            // The modulo wraps the last point back to the first, closing the ring.
            Vector3 end = arPoints[(n + 1) % iSection];
            // Gizmos draw only from OnDrawGizmos or OnDrawGizmosSelected.
            Gizmos.DrawLine(start, end);
        }
    }

    public static void DebugLog(System.Object message)
    {
        // message must not be null, because ToString is called on it.
        Debug.Log(System.DateTime.Now.ToString() + " " + message.ToString());
    }
    public static void DebugLogWarning(System.Object message)
    {
        Debug.LogWarning(System.DateTime.Now.ToString() + " " + message.ToString());
    }
    public static void DebugLogError(System.Object message)
    {
        Debug.LogError(System.DateTime.Now.ToString() + " " + message.ToString());
    }
    public class DisplayMetricsAndroid
    {
        /// <summary>  
        /// for Convert dp 2 pixel or pixel 2 dp.  
        /// dp = pixel / Density  
        /// </summary>  
        public static float Density { get; protected set; }
        /// <summary>  
        /// density dpi  
        /// </summary>  
        public static int DensityDPI { get; protected set; }
        /// <summary>  
        /// screen height  
        /// </summary>  
        public static int HeightPixels { get; protected set; }
        /// <summary>  
        ///  screen width  
        /// </summary>  
        public static int WidthPixels { get; protected set; }
        /// <summary>  
        /// for SP  
        /// </summary>  
        public static float ScaledDensity { get; protected set; }
        /// <summary>  
        ///screen phisics density  
        /// </summary>  
        public static float XDPI { get; protected set; }
        public static float YDPI { get; protected set; }
        /// <summary>
        /// The static constructor runs once, on first access. On other platforms every value stays
        /// 0.
        /// </summary>
        static DisplayMetricsAndroid()
        {
            // only run at andoid system.  
            if (Application.platform != RuntimePlatform.Android) { return; };


            // Each using block releases its JNI reference when it exits.
            using (var UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (var DisplayMetricsClass = new AndroidJavaClass("android.util.DisplayMetrics"))
                {
                    using (var DisplayMetrics = new AndroidJavaObject("android.util.DisplayMetrics"))
                    {
                        using (var Activity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
                        {
                            using (var WindowManager = Activity.Call<AndroidJavaObject>("getWindowManager"))
                            {
                                using (var Display = WindowManager.Call<AndroidJavaObject>("getDefaultDisplay"))
                                {
                                    Display.Call("getMetrics", DisplayMetrics);

                                    Density = DisplayMetrics.Get<float>("density");
                                    DensityDPI = DisplayMetrics.Get<int>("densityDpi");
                                    HeightPixels = DisplayMetrics.Get<int>("heightPixels");
                                    WidthPixels = DisplayMetrics.Get<int>("widthPixels");
                                    ScaledDensity = DisplayMetrics.Get<float>("scaledDensity");
                                    XDPI = DisplayMetrics.Get<float>("xdpi");
                                    YDPI = DisplayMetrics.Get<float>("ydpi");
                                }
                            }
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// 得到经对相应目录
    /// </summary>
    /// <param name="path">全路径</param>
    /// <param name="name">相应的父目录</param>
    /// <param name="fileName">文件名</param>
    /// <returns>经对路径</returns>
    public static string GetRelativePath(string path, string name, string fileName)
    {
        // name must occur in path, or Substring throws. Example: "C:\a\Assets\x\f.png", "Assets",
        // "f.png" gives "Assets/x". Only the length of "\" + fileName is cut from the end; its
        // text is not checked.
        int nPos = path.IndexOf(name);
        string relativePath = path.Substring(nPos);
        fileName = @"\" + fileName;
        relativePath = relativePath.Substring(0, relativePath.Length - fileName.Length);
        relativePath = relativePath.Replace(@"\", "/");
        return relativePath;
    }

    public static string GetRelativePath(string path, string filterName)
    {
        // The filter name and the separator after it are both dropped. Example:
        // "C:\a\Assets\x\f.png" with "Assets" gives "x/f.png".
        int nPos = path.IndexOf(filterName);
        nPos = nPos + filterName.Length + 1;
        string relativePath = path.Substring(nPos);
        relativePath = relativePath.Substring(0, relativePath.Length);
        relativePath = relativePath.Replace(@"\", "/");
        return relativePath;
    }

    public static string GetRelativePath(string path)
    {
        // Drops the last '/'-separated part. "a/b/c.txt" gives "a/b", and a path with no '/' gives
        // an empty string.
        string [] arrayParts = path.Split(new char[] { '/' });
        string relativePath = string.Empty;
        for (int i = 0; i < arrayParts.Length - 1; ++i )
        {
            relativePath += arrayParts[i];
            relativePath += "/";
        }
        if(relativePath.Length > 0)
        {
            relativePath = relativePath.Substring(0, relativePath.Length - 1);
        }
        return relativePath;
    }
    /// <summary>
    /// 取得显示去掉扩展名的文件名
    /// </summary>
    /// <param name="path">全路径</param>
    /// <returns>显示名称</returns>
    public static string GetNameExplictExt(string path)
    {
        string[] arrayParts = path.Split(new char[] { '/' });
        string displayName = string.Empty;
        if(arrayParts.Length > 0)
        {
            // Cuts at the first dot, so "a/b.tar.gz" gives "b". A last part with no dot makes
            // Substring throw.
            int nPos = arrayParts[arrayParts.Length - 1].IndexOf(".");
            displayName = arrayParts[arrayParts.Length - 1].Substring(0, nPos);
        }
        return displayName;
    }

    /// <summary>
    /// 得到文件名
    /// </summary>
    /// <param name="name">名称</param>
    /// <param name="ext">后缀名</param>
    /// <returns>文件名</returns>
    public static string GetFileName(string name, string ext)
    {
        // Cuts at the first occurrence of ext anywhere in name. "a.png" with ".png" gives "a". If
        // ext is absent, Substring throws.
        int nPos = name.IndexOf(ext);
        string fileName = name.Substring(0, nPos);
        return fileName;
    }

    /// <summary>  
    /// 判断目录是否存在
    /// </summary>  
    /// <param name="dir">绝对路径</param>
    /// <returns>true or false</returns>  
    public static bool IsExistsDir(string dir)
    {
        //文件夹路径  
        if (Directory.Exists(@dir))
        {
            return true;
        }
        return false;
    }

    /// <summary>  
    /// 创建文件夹  
    /// </summary>  
    /// <param name="dir">绝对路径</param>
    /// <returns>true or false</returns>  
    public static bool CreateSpecDir(string dir)
    {
        //文件夹路径  
        if (!Directory.Exists(@dir)) //如果不存在此文件夹路径，则创建  
        {
            // Returns true only when this call created the directory, and false if it already
            // existed.
            Directory.CreateDirectory(@dir);//创建此文件夹  
            return true;
        }
        return false;
    }

    /// <summary>
    /// 判断文件是否存在
    /// </summary> 
    /// <param name="dir">绝对路径</param>
    /// <returns>true 存在 or false</returns> 
    public static bool IsExistsFile(string dir)
    {
        //文件路径
        if (File.Exists(@dir))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 删除指定文件
    /// </summary>
    /// <param name="dir">绝对路径</param>
    /// <returns></returns>
    public static bool DeleteSpecFile(string dir)
    {
        //文件路径  
        if (File.Exists(@dir))
        {
            File.Delete(@dir);
            return true;
        }
        return false;
    }

    /// <summary>
    /// 计算MD5
    /// </summary>
    /// <param name="data"></param>
    /// <returns></returns>
    public static string MD5Str(string data)
    {
        // Encoding.Default depends on the platform, so non-ASCII input can hash differently from
        // Md5_16, which uses UTF-8. The output is uppercase hex.
        byte[] byteArr = Encoding.Default.GetBytes(data);
        MD5 md5 = new MD5CryptoServiceProvider();
        byte[] md5Value = md5.ComputeHash(byteArr);
        string md5Str = string.Empty;
        md5Str = BitConverter.ToString(md5Value).Replace("-", string.Empty);
        return md5Str;
    }

    public static string MD5File(string fileName)
    {
        // The algorithm names are matched case-insensitively in HashData.
        return HashFile(fileName, "md5");
    }
    public static string SHA1File(string fileName)
    {
        return HashFile(fileName, "sha1");
    }
    public static string HashFile(string fileName, string arg)
    {
        if (!File.Exists(fileName))
        {
            // A missing file gives an empty string rather than an exception.
            return string.Empty;
        }

        FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read);
        byte[] buf = HashData(fs, arg);
        fs.Close();
        return ByteArrayToHexString(buf);
    }

    public static long GetFileSize(string path)
    {
          long lSize = 0;
          // Reading Length throws FileNotFoundException when the file does not exist.
          FileInfo fi = new FileInfo(path);
          if (fi != null)
          {
              lSize = fi.Length;
          }
        return lSize;
    }
    //用字符chr2替换字符chr1
    public static string ReSetStrContent(string str, char chr1, char chr2)
    {
        // Every chr1 becomes chr2 and the length is unchanged. Each step builds a new string.
        string strName = string.Empty;
        for(int i = 0; i < str.Length; ++i)
        {
            if(str[i] != chr1)
            {
                strName += str[i];
            }
            else
            {
                strName += chr2;
            }
        }
        return strName;
    }

    public static byte[] HashData(Stream stream, string arg)
    {
        if (arg == null)
        {
            throw new ArgumentNullException("arg 不能为 null");
        }

        HashAlgorithm ha;
        // Only "sha1" and "md5", in any letter case, are accepted. Any other value throws.
        if (string.Compare(arg, "sha1", true) == 0)
        {
            ha = SHA1.Create();
        }
        else if (string.Compare(arg, "md5", true) == 0)
        {
            ha = MD5.Create();
        }
        else
        {
            throw new Exception("arg 只能使用 sha1 或 md5");
        }

        return ha.ComputeHash(stream);
    }
    public static string ByteArrayToHexString(byte[] buf)
    {
        // Uppercase hex without dashes. For example, {0x0A, 0xFF} gives "0AFF".
        return System.BitConverter.ToString(buf).Replace("-", string.Empty);
    }
}
