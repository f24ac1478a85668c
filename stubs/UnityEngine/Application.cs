// Stands in for UnityEngine.Application: the platform the program really runs on, the data
// folders (all under RootFolder, which the host may set), and the app-level switches the game
// sets; OpenURL and CaptureScreenshot only report, as there is no browser or renderer.
using System.IO;
using System.Runtime.InteropServices;

namespace UnityEngine
{
    public static class Application
    {
        private static string s_RootFolder = Path.Combine(Path.GetTempPath(), "GameClient");

        public static string RootFolder
        {
            get { return s_RootFolder; }
            set { s_RootFolder = value; }
        }

        public static string dataPath
        {
            get { return Folder("Data"); }
        }

        public static string persistentDataPath
        {
            get { return Folder("Persistent"); }
        }

        private static string s_StreamingAssetsPath;

        // The shipped files beside the Resources folder (src/Assets/StreamingAssets), as a build
        // carries them; settable.
        public static string streamingAssetsPath
        {
            get
            {
                if (s_StreamingAssetsPath == null && Resources.RootFolder != null)
                {
                    string p = Path.Combine(Path.GetDirectoryName(Resources.RootFolder), "StreamingAssets");
                    s_StreamingAssetsPath = Directory.Exists(p) ? p.Replace('\\', '/') : null;
                }
                return s_StreamingAssetsPath ?? Folder("StreamingAssets");
            }
            set { s_StreamingAssetsPath = value; }
        }

        private static string Folder(string name)
        {
            string path = Path.Combine(s_RootFolder, name).Replace('\\', '/');
            Directory.CreateDirectory(path);
            return path;
        }

        public static RuntimePlatform platform
        {
            get
            {
                if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
                {
                    return RuntimePlatform.WindowsPlayer;
                }
                return RuntimeInformation.IsOSPlatform(OSPlatform.OSX) ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;
            }
        }

        public static NetworkReachability internetReachability
        {
            get { return NetworkReachability.ReachableViaLocalAreaNetwork; }
        }

        public static int targetFrameRate { get; set; } = -1;

        public static bool runInBackground { get; set; }

        public static void Quit()
        {
            Debug.Log("Application.Quit (the host decides when to stop)");
        }

        public static void OpenURL(string url)
        {
            Debug.Log("Application.OpenURL (no browser here): " + url);
        }

        // No renderer: the screenshot is a blank 1x1 image.
        public static void CaptureScreenshot(string filename)
        {
            File.WriteAllBytes(filename, Texture2D.BlankPng);
        }
    }

    public enum RuntimePlatform
    {
        OSXPlayer = 1,
        WindowsPlayer = 2,
        WindowsEditor = 7,
        Android = 11,
        LinuxPlayer = 13
    }

    public enum NetworkReachability
    {
        NotReachable = 0,
        ReachableViaLocalAreaNetwork = 2
    }
}
