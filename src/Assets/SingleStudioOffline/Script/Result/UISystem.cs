using UnityEngine;

public class UISystem : MonoBehaviour
{
    public UISprite spSignel;
    public UILabel lbTime;

    public UISprite spWifi;

    public UILabel lbPower;

    public UISprite spPower;

    public GameObject goChargrTips;
    int iPower = 100;
    int iPowerStatus = 3;

    public static long fMsgTime;
    public static int iRMsgTime;
    public bool isGesture;

    private long s_nLastRefeash;
    /// <summary>
    /// DateTime ticks are 100 ns, so 5000 * 1000 ticks is 0.5 s; IsGesture ignores all input for
    /// this long after a right swipe.
    /// </summary>
    private static long s_nRefeashTimeIntrval = 5000 * 1000L;

    public enum TagActive
    {
        NONE,
        UP,
        DOWN,
        LEFT,
        RIGHT,
        UP_LEFT,
        DOWN_LEFT,
        UP_RIGHT,
        DOWN_RIGHT,
    }

    void Start()
    {
        NativeTools.GetTools().OpenPowerListener(BatteryCallBack);
    }

    #region 底层回调
    public void NetworkCallBack(string type, int level)
    {
    }

    public void SemaphoreBack(int level)
    {
    }

    public void BatteryCallBack(int level, int status)
    {
        iPower = level;
        iPowerStatus = status;
    }

    public void OnEnable()
    {


        // Cancel first so enabling again does not stack a second repeating call; refresh once now
        // so the bar is not stale for the first 2 seconds.
        CancelInvoke("RushSystemStatus");
        RushSystemStatus();
        InvokeRepeating("RushSystemStatus", 2.0f, 2.0f);
        if (spSignel)
        {
            spSignel.spriteName = "ui_game_signal_4";
        }
    }

    public void OnDisable()
    {
        // Stops every Invoke on this component, RushSystemStatus included.
        CancelInvoke();
    }
    #endregion
    public void RushSystemStatus()
    {
        // Status 0 shows the tip and any other value hides it; the starting value 3 keeps it
        // hidden until the first battery callback.
        if (iPowerStatus == 0)
        {
            goChargrTips.SetActive(true);
        }
        else
        {
            goChargrTips.SetActive(false);
        }
        if (iPower >= 40)
            spPower.color = Color.green;
        else if (iPower < 20)
            spPower.color = Color.red;
        else
            spPower.color = Color.yellow;

        // Level is treated as a percentage: 55 gives a fill of 0.55 and the text "55%".
        spPower.fillAmount = iPower / 100.0f;
        lbPower.text = string.Format("{0}%", iPower);
        lbTime.text = string.Format("{0:HH:mm}", System.DateTime.Now);
    }

    public void RushPingPic()
    {
        iRMsgTime = Singleton<ServerTime>.Instance.CurServerTime;
        long iCurrTime = System.DateTime.Now.Ticks;
        // fMsgTime is expected in DateTime ticks; 10000 ticks are 1 ms, so a gap of 2,500,000
        // ticks is 250 ms and shows signal 3.
        long iSubTime = iCurrTime - fMsgTime;
        float iShowTime = iSubTime * 1.0f / 10000;
        if (iShowTime <= 100)
        {
            spSignel.spriteName = "ui_game_signal_4";
        }
        else if (iShowTime <= 300)
        {
            spSignel.spriteName = "ui_game_signal_3";
        }
        else if (iShowTime <= 500)
        {
            spSignel.spriteName = "ui_game_signal_2";
        }
        else
        {
            spSignel.spriteName = "ui_game_signal_1";
        }
    }

    public void OnSocketBreak()
    {
        if (spSignel)
        {
            spSignel.spriteName = "ui_game_signal_1";
        }
    }

    /// <summary>
    /// OnGUI runs once per GUI event, possibly several times a frame, so isGesture holds the result
    /// of the latest event only.
    /// </summary>
    private void OnGUI()
    {
        isGesture = IsGesture();
    }

    private Vector2 startPos = Vector2.zero;              //保留起始位置（鼠标在屏幕上的坐标）
    private Vector2 endPos = Vector2.zero;                //保留结束位置（鼠标在屏幕上的坐标）

    public bool IsGesture()
    {
        // During the cool-down even MouseDown is ignored, so startPos keeps its old value.
        if (System.DateTime.Now.Ticks < s_nLastRefeash + s_nRefeashTimeIntrval)
        {
            return false;
        }

        if (Event.current.type == EventType.MouseDown)
        {
            startPos = Event.current.mousePosition;
        }

        if (Event.current.type == EventType.MouseDrag)
        {
            endPos = Event.current.mousePosition;
            // Once a swipe passes the checks in AnalyzeSwipe, touchEnd is false, so the next drag
            // skips analysis and only sets it back below.
            if (touchEnd == true)    //解决多次调用
            {
                return AnalyzeSwipe(startPos, endPos);    //调用判断方向的函数
            }
        }

        if (Event.current.type == EventType.MouseUp)
        {
            // Releasing clears the direction; until then AnalyzeSwipe refuses to set a new one.
            m_Active = TagActive.NONE;
        }

        if (Event.current.type == EventType.MouseDrag)
        {
            touchEnd = true;

        }
        return false;
    }
    public float angle;
    public TagActive m_Active = TagActive.NONE;
    /// <summary>
    /// Read once when the component is created, so a later change of screen width is not picked up.
    /// </summary>
    float minDistance = Screen.width / 6;
    bool touchEnd = true;              //解决调用多次的bool值

    bool AnalyzeSwipe(Vector2 start, Vector2 end)
    {
        // A swipe must start in the left fifth of the screen and travel at least minDistance, and
        // only while no message box or wait block is up. At 1080 px wide that is start x up to 216
        // and length 180 or more.
        if (Vector2.Distance(start, end) < minDistance || start.x > Screen.width / 5 || UIFormManager.IsActive<UIMessageBox>() || UIWaitBlock.IsShowed())
        {
            return false;    //判断一下，如果滑动的距离小于minDistance，不处理，防止误操作
        }
        if (m_Active != TagActive.NONE)
        {
            return false;
        }
        touchEnd = false;
        Vector3 tempPos = end - start;       //计算鼠标移动的坐标
        float temp = (end.x > start.x) ? 1 : -1;   //判断鼠标滑动的是横坐标
        // Angle to straight up on screen (GUI y grows downwards), 0 to 180; leftward moves are
        // mirrored to 180 to 360, so the angle runs clockwise and 90 means right.
        angle = Vector2.Angle(tempPos, -Vector2.up);
        if (temp == 1)
        {
            angle = angle;
        }
        else if (temp == -1)
        {
            angle = 360 - angle;
        }
      
        //下面是通过向量的角度来判断方向的
        if (angle > 337.5 || angle <= 22.5)
        {
            Debug.Log("up");
            m_Active = TagActive.UP;
        }
        else if (angle > 22.5 && angle <= 67.5)
        {
            Debug.Log("up-right");
            m_Active = TagActive.UP_RIGHT;
        }
        else if (angle > 67.5 && angle <= 112.5)
        {
            // Only a right swipe returns true and starts the cool-down; every other direction is
            // stored in m_Active and returns false.
            Debug.Log("right");
            m_Active = TagActive.RIGHT;
            startPos = endPos;
            s_nLastRefeash = System.DateTime.Now.Ticks;
            return true;
        }
        else if (angle > 112.5 && angle <= 157.5)
        {
            Debug.Log("down-right");
            m_Active = TagActive.DOWN_RIGHT;
        }
        else if (angle > 157.5 && angle <= 202.5)
        {
            Debug.Log("down");
            m_Active = TagActive.DOWN;
        }
        else if (angle > 202.5 && angle <= 247.5)
        {
            Debug.Log("down-left");
            m_Active = TagActive.DOWN_LEFT;
        }
        else if (angle > 247.5 && angle <= 292.5)
        {
            Debug.Log("left");
            m_Active = TagActive.LEFT;
        }
        else if (angle > 292.5 && angle <= 337.5)
        {
            Debug.Log("up-left");
            m_Active = TagActive.UP_LEFT;
        }
        // Measure the next drag from where this one ended.
        startPos = endPos; return false;
    }
}
