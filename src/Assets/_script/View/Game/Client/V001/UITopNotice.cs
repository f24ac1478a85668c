using System;
using UnityEngine;
using GameProtocol;

/// <summary>
/// Scrolling top banner. Queued notices are shown one at a time, and each slides right to left
/// across the screen repeat_num times.
/// </summary>
public class UITopNotice : UIForm
{
    public UISprite spBg;
    public UILabel lbTxt;
    static public void AddNotice_Public(Notice_BoardCast nb)
    {
        // Broadcasts older than CurServerTime minus 10 are dropped. Update checks the same bound
        // again when a queued notice is popped.
        if (nb.time < Singleton<ServerTime>.Instance.CurServerTime - 10) return;
        // The banner is found by name under Anchor_Center on every call. Without it the notice is
        // silently discarded.
        GameObject goAC = UnityEngine.GameObject.Find("Anchor_Center");
        if (goAC == null) return;
        Transform tfTop = goAC.transform.Find("UITopNotice");
        if (tfTop == null) return;
        GameObject goUITopNotice = tfTop.gameObject;
        if (goUITopNotice != null)
        {
            UITopNotice UITopNotice = goUITopNotice.GetComponent<UITopNotice>();
            if (UITopNotice != null)
            {
                UITopNotice.AddNotice(nb);
            }
        }
    }
    static public void AddNotice_GameTimer(string str)
    {
        GameObject goAC = UnityEngine.GameObject.Find("Anchor_Center");
        if (goAC == null) return;
        Transform tfTop = goAC.transform.Find("UITopNotice");
        if (tfTop == null) return;
        GameObject goUITopNotice = tfTop.gameObject;
        if (goUITopNotice != null)
        {
            UITopNotice UITopNotice = goUITopNotice.GetComponent<UITopNotice>();
            if (UITopNotice != null)
            {
                Notice_BoardCast nb = new Notice_BoardCast();
                nb.content = str;
                nb.repeat_num = 1;
                // speed is the length of one pass in milliseconds; Update multiplies it by 10,000
                // to compare with 100 ns ticks. Here it is 3.5 s before PopNewNotice widens it.
                nb.speed = 3500;
                nb.sound_name = string.Empty;
                // Colors are packed as RRGGBBAA. -1 is 0xFFFFFFFF, which is opaque white text.
                nb.color = -1;
                nb.color_bk = 0x004B04FF;
                nb.time = Singleton<ServerTime>.Instance.CurServerTime;
                UITopNotice.AddNotice(nb);
            }
        }
    }
    static public void AddNotice_PushMessage(string str)
    {
        GameObject goAC = UnityEngine.GameObject.Find("Anchor_Center");
        if (goAC == null) return;
        Transform tfTop = goAC.transform.Find("UITopNotice");
        if (tfTop == null) return;
        GameObject goUITopNotice = tfTop.gameObject;
        if (goUITopNotice != null)
        {
            UITopNotice UITopNotice = goUITopNotice.GetComponent<UITopNotice>();
            if (UITopNotice != null)
            {
                Notice_BoardCast nb = new Notice_BoardCast();
                nb.content = str;
                nb.repeat_num = 1;
                nb.speed = 5000;
                nb.sound_name = string.Empty;
                nb.color = -1;
                uint ucs_color_bk = 0x802222FF; //红色
                // The literal exceeds int.MaxValue, so it is held as uint and cast. The cast keeps
                // the same 32 bits.
                nb.color_bk = (int)ucs_color_bk;
                nb.time = Singleton<ServerTime>.Instance.CurServerTime;
                UITopNotice.AddNotice(nb);
            }
        }
    }
    static public void AddNotice_Career(string str)
    {
        GameObject goAC = UnityEngine.GameObject.Find("Anchor_Center");
        if (goAC == null) return;
        Transform tfTop = goAC.transform.Find("UITopNotice");
        if (tfTop == null) return;
        GameObject goUITopNotice = tfTop.gameObject;
        if (goUITopNotice != null)
        {
            UITopNotice UITopNotice = goUITopNotice.GetComponent<UITopNotice>();
            if (UITopNotice != null)
            {
                Notice_BoardCast nb = new Notice_BoardCast();
                nb.content = str;
                nb.repeat_num = 1;
                nb.speed = 5000;
                // Plays through the ui2 channel, so it is silent when message tips are off.
                nb.sound_name = "career";
                uint ucs_color_bk;
                nb.color = -1;
                ucs_color_bk = 0x315C51FF;
                nb.color_bk = (int)ucs_color_bk;
                nb.time = Singleton<ServerTime>.Instance.CurServerTime;
                UITopNotice.AddNotice(nb);
            }
        }
    }

    Notice_BoardCast m_nbNow = null;
    /// <summary>
    /// Non-generic queue; entries are cast back to Notice_BoardCast on dequeue.
    /// </summary>
    System.Collections.Queue m_quNotice = new System.Collections.Queue();
    float m_fTxtX;
    long m_lStartTicks = 0;
    // Use this for initialization
    public void Start()
    {
        ShowIt(false);
    }
    public void ShowIt(bool b)
    {
        lbTxt.gameObject.SetActive(b);
        spBg.gameObject.SetActive(b);
    }
    public void AddNotice(Notice_BoardCast nb)
    {
        m_quNotice.Enqueue(nb);
    }
    // 取出新的广播数据
    public bool PopNewNotice()
    {
        if (m_quNotice.Count <= 0)
        {
            return false;
        }


        m_nbNow = (Notice_BoardCast)m_quNotice.Dequeue();
        Vector2 v = UIGame.GetScreenAdpWH();
        // Each pass starts with the label at half the adapted screen width.
        m_fTxtX = v.x / 2;
        float fY = lbTxt.transform.localPosition.y;
        float fZ = lbTxt.transform.localPosition.z;
        lbTxt.transform.localPosition = new Vector3(m_fTxtX, fY, fZ);
        lbTxt.text = m_nbNow.content;
        uint ucsColor = (uint)m_nbNow.color;
        uint ucr, ucg, ucb, uca;
        // Unpack RRGGBBAA: red is in the top byte, alpha in the bottom one.
        ucr = (ucsColor >> 24) & 0x000000FF;
        ucg = (ucsColor >> 16) & 0x000000FF;
        ucb = (ucsColor >> 8) & 0x000000FF;
        uca = (ucsColor >> 0) & 0x000000FF;
        lbTxt.color =  new Color(ucr / 255.0f, ucg / 255.0f, ucb / 255.0f, uca / 255.0f);
        ucsColor = (uint)m_nbNow.color_bk;
        ucr = (ucsColor >> 24) & 0x000000FF;
        ucg = (ucsColor >> 16) & 0x000000FF;
        ucb = (ucsColor >> 8) & 0x000000FF;
        uca = (ucsColor >> 0) & 0x000000FF;
        spBg.color = new Color(ucr / 255.0f, ucg / 255.0f, ucb / 255.0f, uca / 255.0f);

        if (m_nbNow.sound_name != string.Empty)
        {
            PubAudioPlayer.SoundPlay(m_nbNow.sound_name, PubAudioPlayer.ePubAudioType.ui2);
        }
        
        // Wall-clock ticks, so changing the device clock shifts the scroll.
        m_lStartTicks = DateTime.Now.Ticks;
        float fLbW = lbTxt.width;
        // Pass length scales with distance, since the label travels the screen width plus its own
        // width. For example, speed 5000, label 640 and screen 1280 give 5000 × 1.5 = 7500 ms. The
        // field is overwritten, so repeats reuse it without scaling again.
        float fV = m_nbNow.speed * (1 + (fLbW/v.x));
        m_nbNow.speed = (int)fV;
        return true;
    }
    // Update is called once per frame
    public void Update()
    {
        // Idle frames hide the banner and pop the next notice. A popped notice that is already
        // stale is dropped before it scrolls.
        if (m_nbNow == null)
        {
            ShowIt(false);
            PopNewNotice();
            if (m_nbNow != null && m_nbNow.time < Singleton<ServerTime>.Instance.CurServerTime - 10)
            {
                m_nbNow = null;
                m_lStartTicks = 0;
            }
                // Returning here delays the first movement to the next frame.
                return;
        }
        ShowIt(true);
        Vector2 v = UIGame.GetScreenAdpWH();
        long lNow = DateTime.Now.Ticks;
        long lDalt = lNow - m_lStartTicks;
        if (lDalt > m_nbNow.speed * 10000)
        {
            m_fTxtX = v.x / 2;
            m_nbNow.repeat_num -= 1;
            // The check comes after decrementing, so a repeat_num of 0 or less still gets one
            // pass.
            if (m_nbNow.repeat_num <= 0)
            {
                m_nbNow = null;
                m_lStartTicks = 0;
            }
            else
            {
                m_lStartTicks = DateTime.Now.Ticks;
            }
            return;
        }
        // f runs from 0 to 1 across a pass, and x moves from v.x/2 to -v.x/2 - width, so the text
        // leaves fully. For example, screen 1280, label 640, f 0.5 gives x = 640 - 1920 × 0.5 =
        // -320.
        float f = ((float)lDalt) / ((float)(m_nbNow.speed * 10000));
        float fLbW = lbTxt.width;
        float fPlNum = (v.x + fLbW);
        m_fTxtX = v.x / 2 - (fPlNum * f);
        float fY = lbTxt.transform.localPosition.y;
        float fZ = lbTxt.transform.localPosition.z;
        lbTxt.transform.localPosition = new Vector3(m_fTxtX, fY, fZ);
    }
}
