using UnityEngine;
using System.Collections.Generic;
public class UIRegisterGetVerNumber : MonoBehaviour
{
    public UIRegister goRegister;

    public UIInput lp_PhoneNumber;
    public UIInput lp_VerNumber;
    public UIButton btnGetVailNum;
    public UILabel lbGetVailNum;

    private int iEndTime;

    public UILabel lbTitle;

    public GameObject goDis;

    public UILabel lbChooseCounty;
    public int iCurChooseCountry = -1;
    private string strCode = string.Empty;
    private List<CfgDef.CFG_Countrycode> lstAllCityName = new List<CfgDef.CFG_Countrycode>();
    public void Init()
    {
        // Re-entering resumes the cooldown from LoginMgr.fVailNumGetTime instead of restarting it.
        lstAllCityName = Singleton<ConfCountrycode>.Instance.GetAllAreaName();

        float fContDownTime = LoginMgr.fVailNumGetTime - Time.realtimeSinceStartup;
        // Rounds the remaining seconds, so 12.6 becomes 13. Zero or negative counts as no
        // cooldown.
        iEndTime = Mathf.RoundToInt(fContDownTime);
        if (iEndTime > 0)
        {
            btnGetVailNum.isEnabled = false;
            // OnDisable cancels this repeat, so hiding the panel stops the countdown until Init
            // recomputes it.
            InvokeRepeating("ChangeDis", 1, 1);
            lbGetVailNum.text = string.Format(StringUtility.Localize(20000166, "{0}秒后重新获取"), iEndTime);
            // The phone field is locked for the whole cooldown.
            this.lp_PhoneNumber.enabled = false;
        }
        else
        {
            btnGetVailNum.isEnabled = true;
            lbGetVailNum.text = StringUtility.Localize(20000167, "获取验证码");
            this.lp_PhoneNumber.enabled = true;
        }

        if (UIRegister.isChangePassWord == true)
        {
            lbTitle.text = StringUtility.Localize(10000082, "修改密码");
        }
        else
        {
            lbTitle.text = StringUtility.Localize(10000136, "手机注册");
        }        

            if (TagDef.isLimit)
            {
                goDis.SetActive(false);
            }
            else
            {
                goDis.SetActive(true);
            }

        // Without the country label, setup stops here, and OnBtnGetVerNumber refuses while strCode
        // is still empty.
        if (lbChooseCounty == null)
        {
            return;
        }

        // Reads the last chosen index, defaulting to 1 when none was saved. -1 means no region is
        // chosen.
        iCurChooseCountry = PlayerPrefs.GetInt("SY_LastChooseCCode", 1);

        if (iCurChooseCountry == -1)
        {
            lbChooseCounty.text = StringUtility.Localize(20000291, "请选择\n地区");
            strCode = string.Empty;
        }
        else
        {
            CfgDef.CFG_Countrycode pInfo = Singleton<ConfCountrycode>.Instance.GetCfgItemByIDX(iCurChooseCountry);
            // A saved index that is no longer found falls back to "choose region" and -1.
            if (pInfo == null)
            {
                lbChooseCounty.text = StringUtility.Localize(20000291, "请选择\n地区");
                strCode = string.Empty;
                iCurChooseCountry = -1;
            }
            else
            {
                lbChooseCounty.text = pInfo.m_strName + "\n+" + pInfo.m_strCode;
                strCode = pInfo.m_strCode;
                // The area code is also copied to LoginMgr, and the password step refuses to
                // submit while it is empty.
                Singleton<GameSystem>.Instance.mClient.mLoginMgr.strAreaCode = strCode;
            }
        }
    }

    void OnDisable()
    {
        CancelInvoke();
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

        UIFormManager.CloseForm<UIRegister>();
    }

    /// <summary>
    /// Requires a chosen region and a non-empty phone number, which is not otherwise checked. The
    /// request type is change password first, then binding when iLoginType is 2, else register.
    /// </summary>
    public void OnBtnGetVerNumber()
    {
        if (iCurChooseCountry == -1 || strCode.Length == 0)
        {
            string str = StringUtility.Localize(20000292, "请选择地区");
            UIMessageBox.ShowMessageOk(StringUtility.Localize(20000020, "提示"), str);
            return;
        }

        string strInput = lp_PhoneNumber.value;
        if (strInput.Length == 0)
        {
            string str = StringUtility.Localize(20000168, "请输入手机号");
            UIMessageBox.ShowMessageOk(StringUtility.Localize(20000020, "提示"), str);
            return;
        }
       
        // The wait block times out after the same length as the resend cooldown.
        UIWaitBlock.ShowUI(StringUtility.Localize(20000170, "获取验证码..."), TagDef.fRegisterWaitTime);

        if (UIRegister.isChangePassWord == true)
        {
            ZSDK.Instance.ZSDKGetVailNum(VailNumType.CHANGEPASS, strCode, strInput);
        }
        else if (LoginMgr.iLoginType == 2)
        {
            ZSDK.Instance.ZSDKGetVailNum(VailNumType.ACCOUNTBINDING, strCode, strInput);
        }
        else
        {
            ZSDK.Instance.ZSDKGetVailNum(VailNumType.REGISTER, strCode, strInput);
        }
    }

    public void OnBtnNext()
    {
        // This local shadows UIRegister.strPhoneNum and is copied there only after both checks
        // pass.
        string strPhoneNum = lp_PhoneNumber.value;
        if (strPhoneNum.Length == 0)
        {
            string str = StringUtility.Localize(20000168, "请输入手机号");
            UIMessageBox.ShowMessageOk(StringUtility.Localize(20000020, "提示"), str);
            return;
        }

        string strVailNum = lp_VerNumber.value;
        // Only the length is checked, not that the characters are digits.
        if (strVailNum.Length != 6)
        {
            string str = StringUtility.Localize(20000169, "请输入6位数字验证码");
            UIMessageBox.ShowMessageOk(StringUtility.Localize(20000020, "提示"), str);
            return;
        }

        UIRegister.strPhoneNum = strPhoneNum;
        UIRegister.strVailNum = strVailNum;
        UIWaitBlock.ShowUI(StringUtility.Localize(20000189, "验证中..."), 20.0f);

        if (UIRegister.isChangePassWord == true)
        {
            ZSDK.Instance.ZSDKCheckVailNum(VailNumType.CHANGEPASS, strCode);
        }
        else if (LoginMgr.iLoginType == 2)
        {
            ZSDK.Instance.ZSDKCheckVailNum(VailNumType.ACCOUNTBINDING, strCode);
        }
        else
        {
            ZSDK.Instance.ZSDKCheckVailNum(VailNumType.REGISTER, strCode);
        }
    }

    /// <summary>
    /// Runs once per second. At zero it cancels every invoke on this component and restores the
    /// button and phone field.
    /// </summary>
    public void ChangeDis()
    {
        iEndTime--;
        if (iEndTime <= 0)
        {
            CancelInvoke();
            btnGetVailNum.isEnabled = true;
            lbGetVailNum.text = StringUtility.Localize(20000167, "获取验证码");
            this.lp_PhoneNumber.enabled = true;
            return;
        }
        lbGetVailNum.text = string.Format(StringUtility.Localize(20000166, "{0}秒后重新获取"), iEndTime);
    }

    /// <summary>
    /// Cancels any running repeat before starting a new one, so only one timer decrements iEndTime.
    /// </summary>
    public void RushBtn()
    {
        float fContDownTime = LoginMgr.fVailNumGetTime - Time.realtimeSinceStartup;
        iEndTime = Mathf.RoundToInt(fContDownTime);
        if (iEndTime > 0)
        {
            btnGetVailNum.isEnabled = false;
            CancelInvoke("ChangeDis");
            InvokeRepeating("ChangeDis", 1, 1);
            lbGetVailNum.text = string.Format(StringUtility.Localize(20000166, "{0}秒后重新获取"), iEndTime);
            this.lp_PhoneNumber.enabled = false;
        }
        else
        {
            btnGetVailNum.isEnabled = true;
            CancelInvoke("ChangeDis");
            lbGetVailNum.text = StringUtility.Localize(20000167, "获取验证码");
            this.lp_PhoneNumber.enabled = true;
        }
    }

    public void OnClickChooseArea()
    {
        // The current index is preselected in the popup.
        UIPopupListUnity.ShowUI(lstAllCityName, iCurChooseCountry, base.gameObject, "OnChooseAreaBack", StringUtility.Localize(10000174, "请选择国家或地区"));
    }

    /// <summary>
    /// Choosing the same entry does nothing. The index is saved to PlayerPrefs only when its config
    /// entry is found.
    /// </summary>
    public void OnChooseAreaBack(int iChoose)
    {
        if (iCurChooseCountry != iChoose)
        {
            iCurChooseCountry = iChoose;
            CfgDef.CFG_Countrycode pInfo = Singleton<ConfCountrycode>.Instance.GetCfgItemByAreaName(iCurChooseCountry);

            if (pInfo != null)
            {
                lbChooseCounty.text = pInfo.m_strName + "\n+" + pInfo.m_strCode;
                strCode = pInfo.m_strCode;
                Singleton<GameSystem>.Instance.mClient.mLoginMgr.strAreaCode = strCode;
                PlayerPrefs.SetInt("SY_LastChooseCCode", iCurChooseCountry);
            }
        }
    }
}
