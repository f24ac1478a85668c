// Stands in for UnityEngine.AndroidJavaObject and AndroidJavaClass, the bridge to Java on
// Android (the platform SDK, the IME plugin, display metrics). There is no Java VM here: every
// call does nothing and returns the type's default, except the native plugin's (com.unity3d.player.
// NativeTools) clipboard, which is the device's: CopyTextToClipboard keeps the text and prints it;
// and its picture pick, GetPicture, which gives the device folder's stubs/device/picture.png.
using System;
using System.IO;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        private readonly string m_ClassName;

        public static string Clipboard { get; private set; }

        public AndroidJavaObject(string className, params object[] args)
        {
            m_ClassName = className;
            Debug.Log("AndroidJavaObject " + className + ": no Java VM here, calls do nothing");
        }

        public void Call(string methodName, params object[] args)
        {
        }

        public T Call<T>(string methodName, params object[] args)
        {
            return default(T);
        }

        public void CallStatic(string methodName, params object[] args)
        {
            if (m_ClassName == "com.unity3d.player.NativeTools" && methodName == "CopyTextToClipboard")
            {
                Clipboard = (string)args[0];
                Debug.Log("clipboard: " + Clipboard);
            }
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            if (m_ClassName == "com.unity3d.player.NativeTools" && methodName == "GetPicture")
            {
                string picture = Path.GetFullPath(Path.Combine(Resources.RootFolder, "..", "..", "..", "stubs", "device", "picture.png"));
                return File.Exists(picture) ? (T)(object)picture : default(T);
            }
            return default(T);
        }

        public T Get<T>(string fieldName)
        {
            return default(T);
        }

        public T GetStatic<T>(string fieldName)
        {
            return default(T);
        }

        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
