using UnityEngine;

public class UIDismissClub : UIForm
{
	public UILabel ul_Verification;

	public UILabel ul_GetVerification;

	public UIInput in_VerificationCode;

	public UIButton ub_GetVerification;

	public UIButton ub_Dismiss;

	public UISprite us_Dismiss;

	private int ClubID;

	private int iEndTime;

	private Color cClick = new Color(1f, 1f, 1f);

	private Color cNotClick = new Color(116f / 255f, 116f / 255f, 116f / 255f);

	private int iCurChooseCountry;

	private string iUserName;

	public void Init(int club_id)
	{
		in_VerificationCode.enabled = false;
		ub_Dismiss.enabled = false;
		us_Dismiss.color = cNotClick;
		ClubID = club_id;
		// The deadline is an absolute realtimeSinceStartup held in a static field, so reopening
		// the form resumes the countdown. For example, a deadline of 130.4 at time 100 shows 30
		// seconds.
		float num = LoginMgr.fDismissClubVailNumGetTime - Time.realtimeSinceStartup;
		iEndTime = Mathf.RoundToInt(num);
		if (iEndTime > 0)
		{
			ub_GetVerification.isEnabled = false;
			ul_GetVerification.text = string.Format(StringUtility.Localize(20000166, "{0}秒后重新获取"), iEndTime);
			in_VerificationCode.enabled = true;
			ub_Dismiss.enabled = true;
			us_Dismiss.color = cClick;
			ul_Verification.text = string.Format(StringUtility.Localize(30030165, "已向创始人{0}的注册手机发送了验证码"), ClubUtility.GetClubFounderName());
			// The first tick comes after 1 s, then one tick every second.
			InvokeRepeating("ChangeDis", 1f, 1f);
		}
		else
		{
			ub_GetVerification.isEnabled = true;
			ul_GetVerification.text = StringUtility.Localize(20000167, "获取验证码");
		}
	}

	public void BtnGetVerificationCode()
	{
		// With no stored prefs, the country index defaults to 1 and the user name to empty. A
		// missing country entry means no request is sent.
		iCurChooseCountry = PlayerPrefs.GetInt("SY_LastChooseCCode", 1);
		iUserName = PlayerPrefs.GetString("SYUserID", string.Empty);
		CfgDef.CFG_Countrycode cfgItemByIDX = Singleton<ConfCountrycode>.Instance.GetCfgItemByIDX(iCurChooseCountry);
		if (cfgItemByIDX != null)
		{
			ZSDK.Instance.ZSDKGetExitClubVaildNum(cfgItemByIDX.m_strCode, iUserName, ClubID);
		}
	}

	public void ChangeDis()
	{
		// Each tick lowers the count by one second. At 0 all invokes stop and fetching is allowed
		// again.
		iEndTime--;
		if (iEndTime <= 0)
		{
			CancelInvoke();
			ub_GetVerification.isEnabled = true;
			ul_GetVerification.text = StringUtility.Localize(20000167, "获取验证码");
		}
		else
		{
			ul_GetVerification.text = string.Format(StringUtility.Localize(20000166, "{0}秒后重新获取"), iEndTime);
		}
	}

	public void RushBtn()
	{
		// Starts a fresh TagDef.fRegisterWaitTime cooldown, then unlocks code entry and the
		// dismiss button whatever the outcome.
		LoginMgr.fDismissClubVailNumGetTime = Time.realtimeSinceStartup + TagDef.fRegisterWaitTime;
		float num = LoginMgr.fDismissClubVailNumGetTime - Time.realtimeSinceStartup;
		iEndTime = Mathf.RoundToInt(num);
		if (iEndTime > 0)
		{
			ub_GetVerification.isEnabled = false;
			// Cancelling first keeps only one repeating tick alive; two would count down twice per
			// second.
			CancelInvoke("ChangeDis");
			InvokeRepeating("ChangeDis", 1f, 1f);
			ul_GetVerification.text = string.Format(StringUtility.Localize(20000166, "{0}秒后重新获取"), iEndTime);
		}
		else
		{
			ub_GetVerification.isEnabled = true;
			CancelInvoke("ChangeDis");
			ul_GetVerification.text = StringUtility.Localize(20000167, "获取验证码");
		}
		in_VerificationCode.enabled = true;
		ub_Dismiss.enabled = true;
		us_Dismiss.color = cClick;
		ul_Verification.text = string.Format(StringUtility.Localize(30030165, "已向创始人{0}的注册手机发送了验证码"), ClubUtility.GetClubFounderName());
	}

	public void BtnDismiss()
	{
		if (string.IsNullOrEmpty(in_VerificationCode.value))
		{
			UIMessageBox.ShowMessageOk(StringUtility.Localize(20000020, "提示"), StringUtility.Localize(30030169, "请输入验证码"));
			return;
		}
		iCurChooseCountry = PlayerPrefs.GetInt("SY_LastChooseCCode", 1);
		iUserName = PlayerPrefs.GetString("SYUserID", string.Empty);
		CfgDef.CFG_Countrycode cfgItemByIDX = Singleton<ConfCountrycode>.Instance.GetCfgItemByIDX(iCurChooseCountry);
		if (cfgItemByIDX != null)
		{
			ZSDK.Instance.ZSDKExitClubVaildNums(cfgItemByIDX.m_strCode, iUserName, in_VerificationCode.value, ClubID);
		}
	}

	public void ExitClubVaildNumCall(int Code)
	{
		// The received Code goes straight into the exit request with the stored ClubID.
		ClubProtocol.SendExitClub(ClubID, Code);
	}

	public override void OnClose()
	{
		mDirection = ShowHideDirection.right_out;
		isDestroy = true;
		base.OnClose();
	}
}
