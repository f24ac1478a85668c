using System;
using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// Bridges the Android soft keyboard to Unity listeners through static calls on the Java object
/// created in Awake.
/// </summary>
public class IMEPlugin : MonoBehaviour
{

    static private IMEPlugin _plugin;

    private AndroidJavaObject androidObj;

    public List<Listener> lstListener = new List<Listener>();

    public interface Listener
    {
        void IMEHeight(string height);

        void IMEInput(string str);

        void IMEDel();

        void IMEEnter();
    }

    public static IMEPlugin Plugin()
    {
        // Unity's bool test is also false for a destroyed component, so a destroyed plugin is
        // replaced here.
        if (!_plugin)
        {
            GameObject go = GameObject.Find("IMEPlugin");
            if (!go)
            {
                go = new GameObject("IMEPlugin");
                // Only a newly created object survives scene loads; one found by name keeps its
                // own lifetime.
                DontDestroyOnLoad(go);
            }
            _plugin = go.AddComponent<IMEPlugin>();
        }
        return _plugin;
    }

    private void Awake()
    {
        androidObj = new AndroidJavaObject("c.IMEPlguin");
        androidObj.CallStatic("activePlguin");
    }

    // 弹出输入法对话框
    public void OpenIME()
    {
        androidObj.CallStatic("openIME");
    }

    // 关闭输入法对话框
    public void CloseIME()
    {
        androidObj.CallStatic("closeIME");
    }

    // 获取当前键盘是关还是开
    public bool IsActiveToShow()
    {
        return androidObj.CallStatic<bool>("isActiveToShow");
    }

    public void InputHeight(String height)
    {
        Debug.Log("inputHeight:" + height);
        // Listeners must not add or remove listeners inside a callback: changing the list during
        // this foreach throws.
        foreach (Listener lsn in lstListener)
        {
            lsn.IMEHeight(height);
        }
    }

    public void SoftInput(String chars)
    {
        Debug.Log("softInput:" + chars);
        foreach (Listener lsn in lstListener)
        {
            lsn.IMEInput(chars);
        }
    }

    public void DelKey()
    {
        Debug.Log("DelKey:");
        foreach (Listener lsn in lstListener)
        {
            lsn.IMEDel();
        }
    }

    public void EnterKey()
    {
        Debug.Log("EnterKey:");
        foreach (Listener lsn in lstListener)
        {
            lsn.IMEEnter();
        }
    }

    void OnApplicationPause()
    {
        CloseIME();
    }

    public void AddListener(Listener lsn)
    {
        // Duplicates are ignored, so each listener is notified once per event.
        if (!lstListener.Contains(lsn))
        {
            lstListener.Add(lsn);
        }
    }

    public void RemoveListener(Listener lsn)
    {
        if (lstListener.Contains(lsn))
        {
            lstListener.Remove(lsn);
        }
    }


}
