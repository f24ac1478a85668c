using UnityEngine;

public class BanBtnItem : MonoBehaviour
{
    public UILabel lbType;
    public int iType;
    public RoomInfoItem minfo;
    public bool isCheck = false;
    public UISprite spBtnOn;
    public UISprite spBtnOff;
    public void OnClickBtn()
    {
        // Flip the state before redrawing, so the on/off sprites and the value passed to minfo
        // both reflect the new state.
        isCheck = !isCheck;
        RushBtn();

        if (minfo)
        {
            minfo.RushGrInfo(iType, isCheck);
        }
    }

    public void RushBtn()
    {
        if (isCheck)
        {
            spBtnOn.gameObject.SetActive(true);
            spBtnOff.gameObject.SetActive(false);
        }
        else
        {
            spBtnOn.gameObject.SetActive(false);
            spBtnOff.gameObject.SetActive(true);
        }
    }
}
