using UnityEngine;
using System.Collections.Generic;
using GameProtocol;


/// <summary>
/// Settings panel: sound, voice, message tips and vibration switches, language, password or
/// binding, cache clearing and quit.
/// </summary>
public class UIMe_System : MonoBehaviour
{
	public GameObject Target;
	public GameObject uiQuit;
	///////////////////////////////////////
	
	public UIToggle tgGameSound;
	public UIToggle tgOtherSound;
	public UIToggle tgMsgTips;
	public UIToggle tgShake;
	public UILabel lbVersion;
	public UILabel lbChangeMimaOrBangding;
	////////////////////////////////////////
	//语言设置
	public GameObject goLanguage;
	
	//去评级Appstore
	public GameObject goGoToAppStore;

    //按钮背景
    public UISprite us_QuitBG;
    public UIGrid grid;
	
	
	//当前选中的语言编号
	public UILabel lb_Language;
	
	public GameObject NoneInfo;
	
	List<CfgDef.CFG_Language> lstAllLanguageName = new List<CfgDef.CFG_Language>();
	
	//当前语言编号
	int iCurChooseLanguage=0;
	
	//--------------------+
	//声音选项改版        |
	//--------------------+
	public UISlider		sdGameSound;
	public UISprite		usGameSoundbg;
    public UISlider sdGameTalk;
    public UISprite usGameTalkbg;
    public UISlider sdMsgTips;
    public UISprite usMsgTipsbg;
    public UISlider sdShake;
    public UISprite usShakebg;

	
	//----------------------------------
	public UIMe_System()
	{
	}
	
	public void ReSetLableDis()
	{
		// Only login types 1 and 2 change the label; any other type keeps the existing text.
		if (LoginMgr.iLoginType == 1)
		{
			lbChangeMimaOrBangding.text = StringUtility.Localize(10000082, "修改密码");
		}
		else if (LoginMgr.iLoginType == 2)
		{
			lbChangeMimaOrBangding.text = StringUtility.Localize(20000225, "账号绑定");
		}
	}
	
    void Update()
    {
		if(Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape))
        {
            btnBack();
        }

        // Android back key and a gesture flag on UISystem both lead to btnBack. The flag is
        // cleared first so one gesture triggers it once. The lookup runs every frame.
        UISystem uiSystem = UnityEngine.Object.FindObjectOfType<UISystem>();
        if (uiSystem != null && uiSystem.isGesture)
        {
            uiSystem.isGesture = false;
            btnBack();
        }
    }
#region prives methods
	public void _Show()
	{
		NoneInfo.SetActive(false);
		uiQuit.SetActive(false);
		
		//громкость
		sdGameSound.value					= Singleton<GameAudio>.Instance.bSoundEffOn?1:0;
		
		sdGameTalk.value					= Singleton<GameAudio>.Instance.bGameVoiceOn?1:0;

        sdMsgTips.value = Singleton<GameAudio>.Instance.bMsgTipsOn ? 1 : 0;

        sdShake.value = Singleton<GameAudio>.Instance.bShakeOn ? 1 : 0;

		lbVersion.text = "version : " + TagDef.BundleVersion + "(" + TagDef.BundleVersionCode + ")";
		
		ReSetLableDis();
		
		// The App Store entry is always hidden here, so the count below always drops by at least
		// one.
		goGoToAppStore.SetActive(false);
		if(goLanguage)
		{
			goLanguage.SetActive(TagDef.isOpenLanguage?true:false);
		}
		

		
			
		iCurChooseLanguage = LoginMgr.LanguageID;
		CfgDef.CFG_Language curLanguage = Singleton<ConfLanguage>.Instance.GetCfgItemByIDX(LoginMgr.LanguageID);
		if (curLanguage != null)
		{
			lb_Language.text = curLanguage.m_strName;				
		}			
		
		if(!goGoToAppStore.activeInHierarchy ||  !goLanguage.activeInHierarchy)
        {
            // Counts visible entries starting at 11, one less for each hidden entry. Example:
            // language hidden gives 9.
            int g_iMeSystemObj = 11;
            
			if(!goGoToAppStore.activeInHierarchy)
				g_iMeSystemObj--;
			if(!goLanguage.activeInHierarchy)
				g_iMeSystemObj--;
		
            GameObject m_uiFrame = GameObject.Find("GameFramework");
			UIAnim a_Anim=m_uiFrame.GetComponent<UIAnim>();
			a_Anim.UpdateNoneObj(g_iMeSystemObj, grid, NoneInfo);
            
        }		
		grid.Reposition();

    }
#endregion
	
#region public methods
	public void btnBack()
	{
		// 如果有msgbox就先不弹出界面
		if (UIFormManager.IsActive<UIMessageBox>()
			|| UIWaitBlock.IsShowed()||UIFormManager.IsActive<UILanguageList>())
			return;
		
		UIFormManager.OpenForm<UILobby>(UILayerType.LATER_DOWN
                                        , UIForm.ShowHideDirection.none
                                        , UIForm.ShowHideDirection.right_out
                                        , UIAnchorType.CENTER
                                        , true
                                        , null
                                        , true
                                        , null);
	}
	
	public void OnClickChooseLanguage()
	{
		// The language list is loaded only when empty and then reused.
		if(lstAllLanguageName==null ||lstAllLanguageName.Count==0)
		{
			lstAllLanguageName=Singleton<ConfLanguage>.Instance.GetAllLanguageName();
		}
	
		// The result comes back by the method name "OnChooseLanguageBack" on this object; renaming
		// that method breaks the callback.
		UILanguageList.ShowUI(lstAllLanguageName,iCurChooseLanguage,gameObject,"OnChooseLanguageBack",StringUtility.Localize(10000175, "请选择语言"));
	}
	
	/// <summary>
	/// iChoose is looked up as an index. Nothing changes unless it differs from the current choice
	/// and maps to an item whose m_idx differs from the active language.
	/// </summary>
	public void OnChooseLanguageBack(int iChoose)
	{
		if(iCurChooseLanguage !=iChoose)
		{
			iCurChooseLanguage=iChoose;
			//换界面显示上的语言
			CfgDef.CFG_Language itemLanguage = Singleton<ConfLanguage>.Instance.GetCfgItemByIDX(iCurChooseLanguage);
			if (itemLanguage != null && LoginMgr.LanguageID != itemLanguage.m_idx)
			{
				lb_Language.text = itemLanguage.m_strName;
				LoginMgr.LanguageID = itemLanguage.m_idx;
				// The choice is saved under "SY_LastChooseLanguage".
				PlayerPrefs.SetInt("SY_LastChooseLanguage",itemLanguage.m_idx);

				//更换界面语言
				ConfigMgr.UpdateLanguage();
				Singleton<BaseDataMgr>.Instance.LanguageChange();

				//更换道具表语言
				Singleton<ConfStore>.Instance.LanguageChange();

				//更换充值表语言
				Singleton<ConfCharge>.Instance.LanguageChange();

				//更换城市表语言
				Singleton<ConfCity>.Instance.LanguageChange();

				//更换region表语言
				Singleton<ConfResCode>.Instance.LanguageChange();

				//更换职业表语言
				Singleton<ConfCareer>.Instance.LanguageChange();

				//更换地区码表语言
				Singleton<ConfCountrycode>.Instance.LanguageChange();
				
				// Tables are switched before all forms are hidden and UIMe is reopened on the
				// System section, so reopened forms show the new language.
				Singleton<UIFormManager>.Instance.HideAllForms();

				UIMe uiMe = UIFormManager.OpenForm<UIMe>(UILayerType.LATER_UP
                                                         , UIForm.ShowHideDirection.none
                                                         , UIForm.ShowHideDirection.none
                                                         , UIAnchorType.CENTER
                                                         , true
                                                         , null
                                                         , true
                                                         , null);
                      
				uiMe._ReShowMeUI(UIMeTypeEnum.System);
                
			}
		}
	}
	
	// 打开反馈面板
	public void btnFeedback()
	{
		// Feedback and About reuse the UIMe found on Target.
		UIMe a_Me=Target.GetComponent<UIMe>();
	
		a_Me._ReShowMeUI(UIMeTypeEnum.Feedback);
	}
	
	// 打开关于面板
	public void btnAbout()
	{
		UIMe a_Me=Target.GetComponent<UIMe>();
	
		a_Me._ReShowMeUI(UIMeTypeEnum.About);
	}	
	
	public void btnQuit()
	{
		uiQuit.SetActive(true);
	}
	
	public void btnQuitSure()
	{
		Debug.Log("退出游戏！");
		// Confirming quit calls the ZSDK logout; no other cleanup happens here.
		ZSDK.Instance.ZSDKLogout();

	}
	
	public void btnQuitCancel()
	{
		uiQuit.SetActive(false);
	}
	
	public void OnCheckSound()
	{
		if(tgGameSound.value)
		{
			//开启
			Singleton<GameAudio>.Instance.SetSoundOn(true);
		}
		else
		{
			//关闭
			Singleton<GameAudio>.Instance.SetSoundOn(false);
		}
	}

	public void OnGameSound()
	{
		// Dragging only changes the switch background at the 0.5 midpoint; the setting is applied
		// on release.
		if(sdGameSound.value >= 0.5f)
		{
			usGameSoundbg.spriteName = "switch_on";
		}
		else
		{
			usGameSoundbg.spriteName = "switch_off";
		}
    }
    
    /// <summary>
    /// On release a value of exactly 0 or 1 is applied as is. Anything else counts as on from 0.5
    /// up, is applied at once, and the slider snaps to 0 or 1 after 0.05 s. Example: releasing at
    /// 0.7 turns sound on and sets the slider to 1. The other three switches follow the same rule.
    /// </summary>
    public void OnGameSoundReleaseFg()
    {
		//0或者1是已经修正完成
		if(sdGameSound.value == 0 || 
			sdGameSound.value == 1)
		{	
			if(sdGameSound.value == 0)
			{
				Singleton<GameAudio>.Instance.SetSoundOn(false);
			}
			else
			{
				Singleton<GameAudio>.Instance.SetSoundOn(true);
			}
			return;
		}
		//修正设置
		if(sdGameSound.value >= 0.5f)
		{
			Singleton<GameAudio>.Instance.SetSoundOn(true);
			// Invoke targets these reset methods by name, so the strings must match the method
			// names.
			Invoke("GameSound_ResetSlideerToOne",0.05f);
		}
		else
		{
			Singleton<GameAudio>.Instance.SetSoundOn(false);
			Invoke("GameSound_ResetSlideerToZero",0.05f);
		}
    }
    public void GameSound_ResetSlideerToZero()
	{
		sdGameSound.value = 0;
	}

	public void GameSound_ResetSlideerToOne()
	{
		sdGameSound.value = 1;
    }

    public void OnCheckGameTalk()
    {
        if (tgOtherSound.value)
        {
            //开启
            Singleton<GameAudio>.Instance.SetGameVoiceOn(true);
        }
        else
        {
            //关闭
            Singleton<GameAudio>.Instance.SetGameVoiceOn(false);
        }
    }

    public void OnGameTalk()
    {
        if (sdGameTalk.value >= 0.5f)
        {
            usGameTalkbg.spriteName = "switch_on";
        }
        else
        {
            usGameTalkbg.spriteName = "switch_off";
        }

    }

    public void OnGameTalkReleaseFg()
    {
        //0或者1是已经修正完成
        if (sdGameTalk.value == 0 ||
            sdGameTalk.value == 1)
        {
            if (sdGameTalk.value == 0)
            {
                Singleton<GameAudio>.Instance.SetGameVoiceOn(false);
            }
            else
            {
                Singleton<GameAudio>.Instance.SetGameVoiceOn(true);
            }
            return;
        }
        //修正设置
        if (sdGameTalk.value >= 0.5f)
        {
            Singleton<GameAudio>.Instance.SetGameVoiceOn(true);
            Invoke("GameTalk_ResetSlideerToOne", 0.05f);
        }
        else
        {
            Singleton<GameAudio>.Instance.SetGameVoiceOn(false);
            Invoke("GameTalk_ResetSlideerToZero", 0.05f);
        }
    }
    public void GameTalk_ResetSlideerToZero()
    {
        sdGameTalk.value = 0;
    }

    public void GameTalk_ResetSlideerToOne()
    {
        sdGameTalk.value = 1;
    }
    //--消息提示
    public void OnCheckMsgTips()
    {
        if (tgMsgTips.value)
        {
            //开启
            Singleton<GameAudio>.Instance.SetMsgTipsOn(true);
        }
        else
        {
            //关闭
            Singleton<GameAudio>.Instance.SetMsgTipsOn(false);
        }
    }

    public void OnMsgTips()
    {
        if (sdMsgTips.value >= 0.5f)
        {
            usMsgTipsbg.spriteName = "switch_on";
        }
        else
        {
            usMsgTipsbg.spriteName = "switch_off";
        }

    }

    public void OnMsgTipsReleaseFg()
    {
        //0或者1是已经修正完成
        if (sdMsgTips.value == 0 ||
            sdMsgTips.value == 1)
        {
            if (sdMsgTips.value == 0)
            {
                Singleton<GameAudio>.Instance.SetMsgTipsOn(false);
            }
            else
            {
                Singleton<GameAudio>.Instance.SetMsgTipsOn(true);
            }
            return;
        }
        //修正设置
        if (sdMsgTips.value >= 0.5f)
        {
            Singleton<GameAudio>.Instance.SetMsgTipsOn(true);
            Invoke("MsgTips_ResetSlideerToOne", 0.05f);
        }
        else
        {
            Singleton<GameAudio>.Instance.SetMsgTipsOn(false);
            Invoke("MsgTips_ResetSlideerToZero", 0.05f);
        }
    }
    public void MsgTips_ResetSlideerToZero()
    {
        sdMsgTips.value = 0;
    }

    public void MsgTips_ResetSlideerToOne()
    {
        sdMsgTips.value = 1;
    }
    //--震动
    public void OnCheckShake()
    {
        if (tgShake.value)
        {
            //开启
            Singleton<GameAudio>.Instance.SetShakeOn(true);
        }
        else
        {
            //关闭
            Singleton<GameAudio>.Instance.SetShakeOn(false);
        }
    }

    public void OnShake()
    {
        if (sdShake.value >= 0.5f)
        {
            usShakebg.spriteName = "switch_on";
        }
        else
        {
            usShakebg.spriteName = "switch_off";
        }
    }

    public void OnShakeReleaseFg()
    {
        //0或者1是已经修正完成
        if (sdShake.value == 0 ||
            sdShake.value == 1)
        {
            if (sdShake.value == 0)
            {
                Singleton<GameAudio>.Instance.SetShakeOn(false);
            }
            else
            {
                Singleton<GameAudio>.Instance.SetShakeOn(true);
            }
            return;
        }
        //修正设置
        if (sdShake.value >= 0.5f)
        {
            Singleton<GameAudio>.Instance.SetShakeOn(true);
            Invoke("Shake_ResetSlideerToOne", 0.05f);
        }
        else
        {
            Singleton<GameAudio>.Instance.SetShakeOn(false);
            Invoke("Shake_ResetSlideerToZero", 0.05f);
        }
    }

    public void Shake_ResetSlideerToZero()
    {
        sdShake.value = 0;
    }

    public void Shake_ResetSlideerToOne()
    {
        sdShake.value = 1;
    }

    public void OnClickChangePassword()
	{
		UIRegister uiRegister = UIFormManager.OpenForm<UIRegister>(UILayerType.LATER_UP
                                                                   , UIForm.ShowHideDirection.none
                                                                   , UIForm.ShowHideDirection.none
                                                                   , UIAnchorType.CENTER
                                                                   , true
                                                                   , null
                                                                   , true
                                                                   , null);
		if(uiRegister != null)
		{
			// Login type 1 initialises the register form with true; every other type uses false.
			if(LoginMgr.iLoginType == 1)
			{
				uiRegister.InitUi(true);
			}
			else
			{
				uiRegister.InitUi(false);
			}
		}
	}

    public void OnClickClearBuffer()
    {
        // The answer returns by the method name "OnClear" on this object.
        UIMessageBox.ShowMessage(StringUtility.Localize(20000020, "提示"), StringUtility.Localize(40010017, "是否清理头像缓存？"), gameObject, "OnClear", null);
    }

    public void OnClear(UIMessageBox.Message msg)
    {
        // Runs only when the user confirms.
        if (msg.result == UIMessageBox.eResult.ok)
        {
            //1、删除聊天头像缓存
            if (System.IO.Directory.Exists(Singleton<PortraitManager>.Instance.GetRootPath()))
            {
                // Deletes files directly in the cache folder only; subfolders stay.
                string[] allFile = System.IO.Directory.GetFiles(Singleton<PortraitManager>.Instance.GetRootPath());
                foreach (string file in allFile)
                {
                    System.IO.File.Delete(file);
                }
            }

            //2、删除联盟头像缓存
            if (System.IO.Directory.Exists(AvatarUtility.GetClubRootPath()))
            {
                string[] allFile = System.IO.Directory.GetFiles(AvatarUtility.GetClubRootPath());
                foreach (string file in allFile)
                {
                    System.IO.File.Delete(file);
                }
            }
            //3、删除聊天记录
            foreach (KeyValuePair<int, ClubBaseInfo> pair in ClubManager.Instance.GetClubList())
            {
                // Clubs without chat data are skipped; the chat count is zeroed for every club
                // news entry.
                ChatManager.ChatMsgList chatData = ChatManager.Instance().GetClubChatData(pair.Value.club_id);
                if (chatData != null)
                {
                    chatData.Clean_AllList();
                }
            }
            foreach (KeyValuePair<int, NewsMsg> pair in ClubManager.Instance.GetClubNewsList())
            {
                pair.Value.chat_num = 0;
            }

            HUDInfo.ShowErrorMsg(StringUtility.Localize(40010018, "清理成功。"));
        }

    }

    public void OnClickGoToAppStore()
    {
        //打开APPSTORE
        Application.OpenURL("http://itunes.apple.com/app/id0000000000");
	}
#endregion
	
}
