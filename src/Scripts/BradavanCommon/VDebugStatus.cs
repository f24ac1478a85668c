using UnityEngine;

/// <summary>
/// 查看相应的数据信息
/// </summary>
public class VDebugStatus  
{
    GUIText gui;
    private float lastInterval;
    private float frames = 0.0f;

    private float updateInterval = 1.0f;
    public VDebugStatus()
    {
        // realtimeSinceStartup ignores Time.timeScale.
        lastInterval = Time.realtimeSinceStartup;
        frames = 0;
    }

    public void Disable()
    {
        if (gui)
        {
            // Destroys the whole object holding the text, immediately rather than at the end of
            // the frame.
            GameObject.DestroyImmediate(gui.gameObject);
        }
    }
    //设置调试状态
    public void SetDebugStatus(string field, string info)
    {
        if (gui)
        {
            gui.text = info;
        }
    }

    public void Update()
    {
    }
}
