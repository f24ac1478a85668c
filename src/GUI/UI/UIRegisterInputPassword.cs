using UnityEngine;

public class UIRegisterInputPassword : MonoBehaviour
{
    public UIRegister goRegister;

    public UIInput lp_Password;
    public UIInput lp_Password_Ver;
    public UIInput lp_Email;
    public UIToggle tgAgreement;
    public UIButton btnRegister;

    public GameObject goTips1;
    public GameObject goTips2;
    public GameObject goAboutUS;
    public UILabel lbBtnRegister;

    /// <summary>
    /// The minimum length is checked both on submit and live while typing.
    /// </summary>
    private static int m_iPWMinChars = 6;

    /// <summary>
    /// Clears both tips. The button label depends on the flow: confirm for a password change, bind
    /// when iLoginType is 2, else register.
    /// </summary>
    public void Init()
    {
        goTips1.SetActive(false);
        goTips2.SetActive(false);
        if(UIRegister.isChangePassWord == true)
        {
            tgAgreement.gameObject.SetActive(false);
            goAboutUS.SetActive(false);

            lbBtnRegister.text = StringUtility.Localize(10000085, "确定");
        }
        else
        {
            tgAgreement.gameObject.SetActive(true);
            goAboutUS.SetActive(true);
            if (LoginMgr.iLoginType == 2)
            {
                lbBtnRegister.text = StringUtility.Localize(20000226, "绑定");
            }
            else
            {
                lbBtnRegister.text = StringUtility.Localize(10000093, "注册");
            }
        }
    }

    void Update()
    {
        if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape))
        {
            btnBack();
        }
    }

    public void btnBack()
    {
        if (UIFormManager.IsActive<UIMessageBox>() || UIWaitBlock.IsShowed())
        {
            return;
        }

        goRegister._ReShowRegisterUI(UIRegisterTypeEnum.REG_GET_VER_NUMBER);
    }

    public void OnBtnAgreement()
    {
        goRegister._ReShowRegisterUI(UIRegisterTypeEnum.REG_AGREEMENT);
    }

    /// <summary>
    /// Checks run in order: agreement, area code, length, then match. The first two fail silently
    /// with no tip shown.
    /// </summary>
    public void OnClickSave()
    {
        if (!tgAgreement.value)
        {
            return;
        }

        if (Singleton<GameSystem>.Instance.mClient.mLoginMgr.strAreaCode.Length == 0)
        {
            return;
        }

        string strPWNew1 = lp_Password.value;
        string strPWNew2 = lp_Password_Ver.value;
        string strEmail = lp_Email.value;
        // For example, a 5-character password shows tips1 and stops.
        if (strPWNew1.Length < m_iPWMinChars)
        {
            goTips1.SetActive(true);
            return;
        }
        goTips1.SetActive(false);
        if (strPWNew1 != strPWNew2)
        {
            goTips2.SetActive(true);
            return;
        }
        goTips2.SetActive(false);
        // Stored for login before the request is sent.
        UILogin.UserPassWord = strPWNew2;

        // Uses the same flow order as the code step. Email is sent only on a plain registration.
        if (UIRegister.isChangePassWord == true)
        {
            UIWaitBlock.ShowUI(StringUtility.Localize(20000183, "修改密码..."), 10.0f);
            ZSDK.Instance.ZSDKStartChangePassWord(strPWNew2, Singleton<GameSystem>.Instance.mClient.mLoginMgr.strAreaCode);
        }
        else if (LoginMgr.iLoginType == 2)
        {
            UIWaitBlock.ShowUI(StringUtility.Localize(20000180, "注册中..."), 10.0f);
            ZSDK.Instance.ZSDKStartAccountbinding(strPWNew2, Singleton<GameSystem>.Instance.mClient.mLoginMgr.strAreaCode);
        }
        else
        {
            UIWaitBlock.ShowUI(StringUtility.Localize(20000180, "注册中..."), 10.0f);
            ZSDK.Instance.ZSDKStartRegister(strPWNew2, strEmail, Singleton<GameSystem>.Instance.mClient.mLoginMgr.strAreaCode);
        }
    }

    public void OnCheckAgr()
    {
        // The button's enabled state follows the agreement toggle.
        btnRegister.isEnabled = tgAgreement.value;
    }
    /// <summary>
    /// 第一行输入框的变化
    /// </summary>
    public void OnInputPass1()
    {
        string strPWNew1 = lp_Password.value;
        if(strPWNew1.Length<m_iPWMinChars)
        {
            goTips1.SetActive(true);
        }
        else
        {
            goTips1.SetActive(false);
        }
    }

    /// <summary>
    /// 第二行输入框的变化
    /// </summary>
    public void OnInputPass2()
    {
        string strPWNew1 = lp_Password.value;
        string strPWNew2 = lp_Password_Ver.value;

        // Editing the second field re-runs the length check on the first, so both tips stay
        // current.
        if (strPWNew1.Length < m_iPWMinChars)
        {
            goTips1.SetActive(true);
        }
        else
        {
            goTips1.SetActive(false);
        }

        if (strPWNew1 != strPWNew2)
        {
            goTips2.SetActive(true);
        }
        else
        {
            goTips2.SetActive(false);
        }
    }
}
