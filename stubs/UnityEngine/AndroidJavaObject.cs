// Stands in for UnityEngine.AndroidJavaObject and AndroidJavaClass, the bridge to Java on
// Android (the platform SDK, the IME plugin, display metrics). There is no Java VM here: every
// call does nothing and returns the type's default. The native plugin's clipboard
// (com.unity3d.player.NativeTools CopyTextToClipboard) is the device's: it keeps the text and prints it.
using System;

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
