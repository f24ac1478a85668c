using GameProtocol;
using System;
using UnityEngine;

/// <summary>
/// Hosts the Me sub-pages. _ReShowMeUI keeps exactly one of them active, as recorded in
/// MeManager.CurMeType.
/// </summary>
public class UIMe : UIForm, CityMgr.Listener
{
    //===========================界面==================
    public GameObject uiNews;//消息动态
    public GameObject uiInfo;//城市信息
    public GameObject uiHistory;//系统战绩
    public GameObject uiDetailed;//掌上通战绩
    public GameObject uiSystem;//系统设置
    public GameObject uiFeedback;//意见反馈
    public GameObject uiAbout;//关于
    public GameObject uiExchange;//兑换码界面
    public GameObject uiFindClub;//俱乐部查找
    public GameObject uiActivity;//活动中心界面
    private void Start()
    {
        
    }
    protected override void _OnShow()
    {
        base._OnShow();

        // Added on show and removed on both hide and close, so city updates arrive only while the
        // form is shown.
        CityMgr.Instance().AddListener(this);

        // Reopening restores the last sub-page because CurMeType lives in the MeManager singleton.
        // MeManager.CreateMeManager must have run first.
        _ReShowMeUI(MeManager.Instance.CurMeType);
    }
    protected override void _OnHide()
    {
        CityMgr.Instance().RemoveListener(this);
        base._OnHide();
    }
    public override void OnClose()
    {
        CityMgr.Instance().RemoveListener(this);
        base.OnClose();
    }
    public override void _OnBack()
    {
        // A UIMe_Info in the scene gets its own OnBack before the form's default back handling.
        UIMe_Info mInfo = UnityEngine.Object.FindObjectOfType(typeof(UIMe_Info)) as UIMe_Info;
        if ((UnityEngine.Object)mInfo)
        {
            mInfo.OnBack();
        }
        base._OnBack();
    }
    #region ===========================三级主界面切换（消息，个人信息，战绩）==================
    //城市
    public void OnUpdateCity(CfgDef.CFG_City city)
    {
        // The Info page receives the city even while it is hidden.
        uiInfo.GetComponent<UIMe_Info>().SetCity(city);
    }

    public void _ReShowMeUI(UIMeTypeEnum MeUI_Type)
    {
        // OldMeType takes the previous page even when the same type is chosen again, and then both
        // are equal.
        MeManager.Instance.OldMeType = MeManager.Instance.CurMeType;
        MeManager.Instance.CurMeType = MeUI_Type;
        // Every page is turned off first so that only the chosen one stays on. An unlisted type
        // leaves all of them hidden.
        uiNews.SetActive(false);
        uiInfo.SetActive(false);
        uiHistory.SetActive(false);
        uiDetailed.SetActive(false);
        uiSystem.SetActive(false);
        uiFeedback.SetActive(false);
        uiAbout.SetActive(false);
        uiExchange.SetActive(false);
        uiFindClub.SetActive(false);
        uiActivity.SetActive(false);
        switch (MeUI_Type)
        {
            case UIMeTypeEnum.News:
                {
                    uiNews.SetActive(true);
                    // Unlike History, System and Feedback, there is no null check here, so uiNews
                    // must carry a UIMe_News.
                    UIMe_News mMe_New = uiNews.GetComponent<UIMe_News>();
                    mMe_New._Show();
                }
                break;
            case UIMeTypeEnum.Info:
                {
                    uiInfo.SetActive(true);
                }
                break;
            case UIMeTypeEnum.History:
                {
                    uiHistory.SetActive(true);
                    UIMe_History mMe_History = uiHistory.GetComponent<UIMe_History>();
                    if (mMe_History != null)
                    {
                        mMe_History.InitHistoryUi(true);
                    }
                }
                break;
            case UIMeTypeEnum.Detailed:
                {
                    uiDetailed.SetActive(true);
                }
                break;
            case UIMeTypeEnum.System:
                {
                    uiSystem.SetActive(true);
                    UIMe_System mMe_System = uiSystem.GetComponent<UIMe_System>();
                    if (mMe_System != null)
                    {
                        mMe_System._Show();
                    }
                }
                break;
            case UIMeTypeEnum.Feedback:
                {
                    uiFeedback.SetActive(true);
                    UIMe_Feedback mMe_Feedback = uiFeedback.GetComponent<UIMe_Feedback>();
                    if (mMe_Feedback != null)
                    {
                        mMe_Feedback._Show();
                    }
                }
                break;
            case UIMeTypeEnum.About:
                {
                    uiAbout.SetActive(true);

                }
                break;
            case UIMeTypeEnum.Exchange:
                {
                    uiExchange.SetActive(true);

                }
                break;
            case UIMeTypeEnum.FindClub:
                {
                    uiFindClub.SetActive(true);
                }
                break;
            case UIMeTypeEnum.Activity:
                {
                    uiActivity.SetActive(true);
                }
                break;
            default:
                break;
        }
    }
    public void ReSetSystemUI()
    {
        // Does nothing when the System page has no UIMe_System.
        UIMe_System uiSystem = this.uiSystem.GetComponent<UIMe_System>();
        if (uiSystem != null)
        {
            uiSystem.ReSetLableDis();
        }
    }
    #endregion
}
