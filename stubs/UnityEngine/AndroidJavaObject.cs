// Stands in for UnityEngine.AndroidJavaObject and AndroidJavaClass, the bridge to Java on
// Android (the platform SDK, the IME plugin, display metrics). There is no Java VM here: every
// call does nothing and returns the type's default, except the native plugin's (com.unity3d.player.
// NativeTools) clipboard, which is the device's: CopyTextToClipboard keeps the text and prints it;
// its picture pick, GetPicture, which gives the device folder's stubs/device/picture.png; its
// address book, GetAddressList, the text of stubs/device/addressbook.json; and sendSMS, which keeps
// each message (number and text) in Sms, prints it and reports it sent.
using System;
using System.IO;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        private readonly string m_ClassName;

        public static string Clipboard { get; private set; }

        public static readonly System.Collections.Generic.List<string> Sms = new System.Collections.Generic.List<string>();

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
                string picture = Path.GetFullPath(Device.File("picture.png"));
                return File.Exists(picture) ? (T)(object)picture : default(T);
            }
            if (m_ClassName == "com.unity3d.player.NativeTools" && methodName == "GetAddressList")
            {
                return File.Exists(Device.File("addressbook.json")) ? (T)(object)File.ReadAllText(Device.File("addressbook.json")) : default(T);
            }
            if (m_ClassName == "com.unity3d.player.NativeTools" && methodName == "sendSMS")
            {
                Sms.Add(args[0] + " " + args[1]);
                Debug.Log("sms to " + args[0] + ": " + args[1]);
                return (T)(object)true;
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
