using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GameProtocol;

/// <summary>
/// Club application input. type chooses where Return goes: 1 re-shows search on Target's UIClub, 2
/// opens UIMe on News, 3 closes Target's UIClub. Any other value does nothing.
/// </summary>
public class UIClub_Add : MonoBehaviour 
{
    //上一个显示的对象
    public GameObject Target;
    public UIInput ul_Input;
    int type = 1;

    void Start()
    {
    }

    public void init(int mType)
    {
        type = mType;
    }

    void Update()
    {
        if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape))
            btnBack();

        // The gesture is ignored while the input field is pressed, so dragging inside the text
        // does not close the form.
        if (!UICamera.IsPressed(ul_Input.gameObject))
        {
            UISystem pSys = GameObject.FindObjectOfType<UISystem>();
            if (pSys != null && pSys.isGesture)
            {
                pSys.isGesture = false;
                btnBack();
            }
        }
    }

    public void SetDefaultContent()
    {
        ul_Input.value = StringUtility.Localize(30030120, "Hi,我是") + Singleton<PlayerMain>.Instance.MainRole.rolebaseinfo.name;
    }

    public void btnSendApply()
    {
        // Filtered words stop the request before anything is sent.
        if (Singleton<WordFilterMgr>.Instance.IsFilted(ul_Input.value))
        {
            HUDInfo.ShowErrorMsg(StringUtility.Localize(20000322, "有非法字符,请检查后重新输入"));
            return;
        }
        if (ClubUtility.SelectSearchClub != null)
        {
            ClubProtocol.SendApplyClub(ClubUtility.SelectSearchClub.club_id, ul_Input.value);
        }
    }

    public void Return()
    {
        if (type == 1)
        {
            UICaptureScreenshot.ShowUI();
            StartCoroutine(LogicBack());
        }
        else if (type == 2)
        {
            MeManager.Instance.CurMeType = UIMeTypeEnum.News;
            UIFormManager.OpenForm<UIMe>(UILayerType.LATER_UP,
                    UIForm.ShowHideDirection.none,
                    UIForm.ShowHideDirection.none,
                    UIAnchorType.CENTER, true);
        }
        else if (type == 3)
        {
            UIClub pUIClub = Target.GetComponent<UIClub>();
            if (pUIClub)
            {
                pUIClub.OnClose();
            }
        }

    }
	
	IEnumerator LogicBack()
	{
		// The re-show waits until the end of the frame in which UICaptureScreenshot.ShowUI ran.
		yield return new WaitForEndOfFrame();
		
		UIClub mClub = Target.GetComponent<UIClub>();
		mClub._ReShowClubUI(UITypeEnum.Search);
	}

    public void btnBack()
    {
        // Back is ignored while a message box, wait block or screenshot UI is showing.
        if (UIFormManager.IsActive<UIMessageBox>() || UIWaitBlock.IsShowed() || UICaptureScreenshot.IsShowed())
        {
            return;
        }
        Return();
    }
}
