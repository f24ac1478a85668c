using System;
using System.Collections;
using GameProtocol;
using System.Collections.Generic;
using UnityEngine;

public class UIMe_Exchange : MonoBehaviour
{
    public GameObject Target;

    public UILabel lb_SeriesNum;
    public UIInput uIn_SeriesNum;

    private void Start()
    {
        
    }
    private void Update()
    {
        if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape))
        {
            btnBack();
        }
        // The gesture is ignored while the code label is pressed, so touching the input does not
        // navigate back.
        if (!UICamera.IsPressed(lb_SeriesNum.gameObject))
        {
            UISystem mSys = UnityEngine.Object.FindObjectOfType(typeof(UISystem)) as UISystem;
            if ((UnityEngine.Object)mSys && mSys.isGesture)
            {
                mSys.isGesture = false;
                btnBack();
            }
        }
    }
    public void btnBack()
    {
        if (UIFormManager.IsActive<UIMessageBox>() || UIWaitBlock.IsShowed() || UICaptureScreenshot.IsShowed())
        {
            return;
        }
        UICaptureScreenshot.ShowUI();
        StartCoroutine(LogicBack());
    }
    IEnumerator LogicBack()
    {
        yield return new WaitForEndOfFrame();
        UIMe mMe = Target.GetComponent<UIMe>() as UIMe;
        // Back returns to the Activity page, not System, and clears the shown code.
        mMe._ReShowMeUI(UIMeTypeEnum.Activity);
        lb_SeriesNum.text = string.Empty;
    }
    public void OnClickSubExchange()
    {
        if (uIn_SeriesNum.value.Length <= 0)
        {
            UIMessageBox.ShowMessageOk(StringUtility.Localize(20000020, "提示"), StringUtility.Localize(20000318, "请输入礼包码"));
            return;
        }
        // The limit of 8 is measured with StringUtility.LengthOfByte, not value.Length.
        int iLength = StringUtility.LengthOfByte(uIn_SeriesNum.value);
        if (iLength > 8)
        {
            UIMessageBox.ShowMessageOk(StringUtility.Localize(20000020, "提示"), StringUtility.Localize(20000319, "礼包码不能超过8个字符或数字"));
            return;
        }

        UIWaitBlock.ShowUI(StringUtility.Localize(20000037, "同步操作中..."), 8f, true, false, true);
        GetGiftBagByCode_Req code = new GetGiftBagByCode_Req();
        code.gift_code = uIn_SeriesNum.value;
        NetUtility.Send<GameProtocol.GetGiftBagByCode_Req>(code, -1, 2, string.Empty);
        // The input is cleared right after sending, so a second press hits the empty check instead
        // of resending.
        uIn_SeriesNum.value = string.Empty;
    }
    public void OnGetGiftBagByCodeRes(GetGiftBagByCode_Res res)
    {
        string strGift = StringUtility.Localize(20000198, "领取成功\n");
        int index = 0;
        foreach (GameProtocol.ItemAndNum itemNum in res.gift)
        {
            string strItem = string.Empty;
            // Only ids 100001, 100002 and 100003 get a localized name. Any other id gets an empty
            // name and shows as just " +num".
            if (itemNum.item_id == 100001)
            {
                strItem = StringUtility.Localize(20000118, "金币");
            }
            else if (itemNum.item_id == 100002)
            {
                strItem = StringUtility.Localize(20000119, "钻石");
            }
            else if (itemNum.item_id == 100003)
            {
                strItem = StringUtility.Localize(20000197, "记分牌");
            }
            strGift += strItem + " +" + itemNum.num;
            index += 1;
            // The separator goes only between items, so three gifts get two separators. An empty
            // gift list shows only the success line.
            if (index < res.gift.Count)
            {
                strGift += "，";
            }
        }
        UIMessageBox.ShowMessageOk(StringUtility.Localize(20000020, "提示"), strGift, this.gameObject);
    }
}
