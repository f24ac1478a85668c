using UnityEngine;

// 保险牌的单张牌
public class UIInsurance_Member_Outs : MonoBehaviour
{
    public UISprite spPoker;    // 保险牌图片
    public GameObject goTips1;  // 边框
    public GameObject goTips2;  // 选中对号

    bool isChoose;              // 当前是否选择
    int iValue;                 // 当前牌 value
    public UIInsurance uiinsurance;
    bool isCanOpered;           // 是否可以操作
    bool isMustBuy;

    /// <summary>
    /// Every card starts selected, with border and tick both shown.
    /// </summary>
    public void SetInfo(int iCard, bool isCanOper, bool isMustAllChoose, UIAtlas atls)
    {
        goTips1.SetActive(true);
        goTips2.SetActive(true);
        isChoose = true;

        isCanOpered = isCanOper;
        isMustBuy = isMustAllChoose;
        iValue = iCard;
        spPoker.atlas = atls;
        spPoker.spriteName = CardUtility.GetImageById(iCard);
    }
    // 点击牌
    public void OnClickPoler()
    {
        // Clicks are ignored when the player cannot operate, or when all outs must be bought, so
        // the selection stays as set.
        if (isCanOpered == false)
        {
            return;
        }
        if (isMustBuy == true)
        {
            return;
        }

        // Toggles the selection and reports the card value to uiinsurance.
        if (isChoose)
        {
            // 设置无效
            isChoose = false;
            goTips1.SetActive(false);
            goTips2.SetActive(false);

            uiinsurance.OnCancelOut(iValue);
        }
        else
        {
            // 设置有效
            isChoose = true;
            goTips1.SetActive(true);
            goTips2.SetActive(true);

            uiinsurance.OnChooseOut(iValue);
        }
        
    }

    /// <summary>
    /// Changes only the visuals and the flag; uiinsurance is not notified.
    /// </summary>
    public void SetChoose()
    {
        // 设置有效
        goTips1.SetActive(true);
        goTips2.SetActive(true);
        isChoose = true;
    }

    public void CancelChoose()
    {
        // 设置无效
        goTips1.SetActive(false);
        goTips2.SetActive(false);
        isChoose = false;
    }

    public int GetPokerValue()
    {
        return iValue;
    }

}
