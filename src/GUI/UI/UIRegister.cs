using UnityEngine;

public class UIRegister : UIForm
{
    public GameObject goAgreement;
    public UIRegisterGetVerNumber mVailNum;
    public UIRegisterInputPassword mInputPass;
    /// <summary>
    /// These statics are shared by the sub-panels. The phone number and code are written by
    /// UIRegisterGetVerNumber.OnBtnNext, and isChangePassWord selects the flow everywhere.
    /// </summary>
    public static string strPhoneNum = null;
    public static string strVailNum;

    public static bool isChangePassWord;
    /// <summary>
    /// Passing true switches the whole flow to changing the password. Both flows always start at
    /// the code step.
    /// </summary>
    public void InitUi(bool isForgetPass = false)
    {
        isChangePassWord = isForgetPass;
        _ReShowRegisterUI(UIRegisterTypeEnum.REG_GET_VER_NUMBER);
    }

    /// <summary>
    /// Exactly one of the three panels is left active. The agreement panel has no Init, and an
    /// unknown value changes nothing.
    /// </summary>
    public void _ReShowRegisterUI(UIRegisterTypeEnum UI_Type)
    {
        switch (UI_Type)
        {
            case UIRegisterTypeEnum.REG_GET_VER_NUMBER:
                {
                    mVailNum.gameObject.SetActive(true);
                    mInputPass.gameObject.SetActive(false);
                    goAgreement.SetActive(false);
                    mVailNum.Init();
                }
                break;
            case UIRegisterTypeEnum.REG_INPUT_PASSWORD:
                {
                    mVailNum.gameObject.SetActive(false);
                    mInputPass.gameObject.SetActive(true);
                    goAgreement.SetActive(false);
                    mInputPass.Init();
                }
                break;
            case UIRegisterTypeEnum.REG_AGREEMENT:
                {
                    mVailNum.gameObject.SetActive(false);
                    mInputPass.gameObject.SetActive(false);
                    goAgreement.SetActive(true);
                }
                break;
            default:
                break;
        }
    }

    public void OnGetVailCode()
    {
        // Stores the absolute end of the cooldown so that re-entering the code panel resumes it.
        // For example, at time 100 with a wait of 60 it stores 160.
        LoginMgr.fVailNumGetTime = Time.realtimeSinceStartup + TagDef.fRegisterWaitTime;
        if (mVailNum != null && mVailNum.gameObject.activeInHierarchy)
        {
            mVailNum.RushBtn();
        }
    }

    //修改密码成功返回登陆
    public void OnChangePassOK()
    {

        string strContent = StringUtility.Localize(20000204, "密码修改成功,请重新登陆");
        UIMessageBox.ShowMessageOk(StringUtility.Localize(20000020, "提示"), strContent, base.gameObject, "OnSureQuit");

    }

    public void OnSureQuit(UIMessageBox.Message msg)
    {
        // Both ok and cancel close the form and return to login.
        if (msg.result == UIMessageBox.eResult.ok || msg.result == UIMessageBox.eResult.cancel)
        {
            OnClose();
            Singleton<GameSystem>.Instance.mClient.ReturnToLogin();
        }
    }

    public void OnCheckVailOk()
    {
        // The verified phone number becomes the login user id before the password step.
        UILogin.UserID = strPhoneNum;
        _ReShowRegisterUI(UIRegisterTypeEnum.REG_INPUT_PASSWORD);
    }
}
