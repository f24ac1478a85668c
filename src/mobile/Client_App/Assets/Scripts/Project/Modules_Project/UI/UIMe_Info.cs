using System.IO;
using UnityEngine;
using GameProtocol;

public class UIMe_Info : MonoBehaviour
{
    public UITexture uiHead;
    public UISprite uiHeadDefault;
    public UIInput uiName;
    public UILabel uiArea;
    public UIInput uiEmail;
    public UIInput uiIntroduce;
    public UIButton btBack;
    public UILabel lbButtonSave;
    public UILabel lbTitle;
    public GameObject SexTips;
    public GameObject goName;
    public GameObject goName1;
    public GameObject goReviseName;
    public UIInput in_ReviseName;
    public UILabel ul_ThisConsume;
    public UILabel ul_Consume;
    public UILabel lb_Jewel;
    public UILabel ul_Balance;
    public UISprite us_Consume;
    public UISprite us_Balance;
    private CfgDef.CFG_Rename    mRename = null;
    bool m_bCallFromNewPlayer = true;
    bool isSelectPhoto = false;         // 当前选择的角色头像照片

    public UIPortraitComponent Portrait;

    public UISlider sdSexCheck;                             // 性别选择
    public UISprite usSexCheckbg;                           // 性别背景

    void OnEnable()
    {
    }
    ///////////////////////////////////////////////////////////

    /// <summary>
    ///加载头像
    /// </summary>
    /// <param name="accessId"></param>
    /// <param name="path"></param>
    public void Player_Icon(string accessId, string path)
    {
        Debug.Log(accessId + ", " + path);
        byte[] bytes = Singleton<PortraitManager>.Instance.GetPortraitData(path);
        if (bytes == null)
        {
            return;
        }

        // 头像宽高
        int width = 128;               
        int height = 128;

        // 设置到 UIInput Texture
        Texture2D tPortrait = new Texture2D(width, height);
        tPortrait.LoadImage(bytes);

        if (Portrait)
        {
            Portrait.Bytes = bytes;                 // 保存字节流
            Portrait.ttPortrait.mainTexture = tPortrait;       // 设置到 UITexture 去
        }
    }

    public void Player_Icon( string path )
    {
        byte[] bytes = Singleton<PortraitManager>.Instance.GetPortraitData(path);
        if (bytes == null)
        {
            return;
        }

        //保存一份图片
        string pp = Singleton<PortraitManager>.Instance.GetPortraitFullPath( PortraitType.User, 1 );
        
        {
            //图片缓存到本地
            FileStream fs = File.Create(pp);
            fs.Write(bytes, 0, bytes.Length);
            fs.Flush();
            fs.Close();
        }
        if(File.Exists(pp))
        {
            if (Portrait)
            {
                Portrait.Bytes = bytes;
                Portrait.SetPortrait(1, false);
            }
        }
    }
    ///////////////////////////////////////////////////////////

    void Update()
    {
        if (m_bCallFromNewPlayer)
            return;
#if UNITY_ANDROID
        if( Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape) )
        {
            btnBack();
        }
#endif

        if ( UICamera.IsPressed( uiName.gameObject ) == false &&
            UICamera.IsPressed( uiEmail.gameObject ) == false &&
            UICamera.IsPressed( uiIntroduce.gameObject ) == false &&
            UICamera.IsPressed( in_ReviseName.gameObject ) == false)
        { 
            UISystem uiSystem = GameObject.FindObjectOfType<UISystem>();
            if (uiSystem && uiSystem.isGesture)
            {
                uiSystem.isGesture = false;
                btnBack();
            }
        }
    }

    public void InitMeInfo(bool bNewPlayer = false)
    {
        RoleBaseInfo role = AvatarUtility.GetPlayBaseInfo();
        if (role == null)
        {
            return;
        }
        // Portrait
        if (Portrait)
        {
            // 这个地方是可能有修改头像动作的 要确保没修改时 发送协议有的 《玩家信息》
            Portrait.SetPortrait(AvatarUtility.GetPlayBaseInfo().icon, true);
        }
        uiName.value = role.name;
        goReviseName.SetActive(false);
        CfgDef.CFG_Rename t_Rename = Singleton<ConfRenameCost>.Instance.GetRenameCost(1);
        if (t_Rename != null)
        {
            mRename = t_Rename; 
            ul_Consume.text = t_Rename.m_Cost.ToString();
            if (t_Rename.m_Type == 100001)
            {
                ul_Balance.text = StringUtility.Localize(50090010, "金币余额：");//金币余额：
                us_Consume.spriteName = "gold";
                us_Balance.spriteName = "gold"; 
            }
            else 
            {
                ul_Balance.text = StringUtility.Localize(50090011, "钻石余额：");//钻石余额：
                us_Consume.spriteName = "diamond";
                us_Balance.spriteName = "diamond"; 
            }
            if (mRename.m_Type == 100001)
            {
                lb_Jewel.text = (AvatarUtility.GetPlayerGold()).ToString();
            }
            else
            {
                lb_Jewel.text = (AvatarUtility.GetPlayerJewel()).ToString();
            }
        }
        int ui_Cos = ul_ThisConsume.width + us_Consume.width + ul_Consume.width + 10;
        ul_ThisConsume.transform.localPosition = new Vector3(-ui_Cos / 2, ul_ThisConsume.transform.localPosition.y, ul_ThisConsume.transform.localPosition.z);
        us_Consume.transform.localPosition = new Vector3( ul_ThisConsume.transform.localPosition.x + ul_ThisConsume.width, us_Consume.transform.localPosition.y, us_Consume.transform.localPosition.z);
        ul_Consume.transform.localPosition = new Vector3(us_Consume.transform.localPosition.x + us_Consume.width + 10, ul_Consume.transform.localPosition.y, ul_Consume.transform.localPosition.z);

        int ui_Bal = ul_Balance.width + us_Balance.width + lb_Jewel.width + 10;
        ul_Balance.transform.localPosition = new Vector3(-ui_Bal / 2, ul_Balance.transform.localPosition.y, ul_Balance.transform.localPosition.z);
        us_Balance.transform.localPosition = new Vector3(ul_Balance.transform.localPosition.x + ul_Balance.width, us_Balance.transform.localPosition.y, us_Balance.transform.localPosition.z);
        lb_Jewel.transform.localPosition = new Vector3(us_Balance.transform.localPosition.x + us_Balance.width + 10, lb_Jewel.transform.localPosition.y, lb_Jewel.transform.localPosition.z);

        if (TagDef.isLimit)
        {
            sdSexCheck.gameObject.SetActive(false);
            SexTips.SetActive(false);
        }
        else
        {
            SexTips.SetActive(true);
            sdSexCheck.gameObject.SetActive(true);
            sdSexCheck.value = role.sex ? 0 : 1;
        }
        uiEmail.value = role.email;
        uiIntroduce.value = role.desc;
        SetCity(Singleton<ConfCity>.Instance.GetCityItem(role.city));

        bool isEnabled = ClientSwitchUtility.GetSwitch(ClientSwitchType.EMAIL);
        if (isEnabled)
        {
            uiEmail.gameObject.SetActive(true);
        }
        else
        {
            uiEmail.gameObject.SetActive(false);
        }
        m_bCallFromNewPlayer = bNewPlayer;
        if (m_bCallFromNewPlayer)
        {
            btBack.gameObject.SetActive(false);
            lbButtonSave.text = StringUtility.Localize(40010004, "下一步");       // 下一步
            lbTitle.text = StringUtility.Localize(40010002, "完善资料");
            uiName.value = string.Empty;
        }
        else
        {
            btBack.gameObject.SetActive(true);
            lbButtonSave.text = StringUtility.Localize(40010003, "保存");       // 保存
            lbTitle.text = StringUtility.Localize(40010001, "个人资料");            // 个人资料
            // 名字确定已经存在 不让改
            var myinput = goName.GetComponent<UIInput>();
            if (myinput)
            {
                myinput.enabled = false;
            }
        }

        isSelectPhoto = false;
    }

    public void SetCity( CfgDef.CFG_City tCity )
    {
        if (tCity!=null)
        {
            uiArea.text = tCity.m_Name;
        }
        else 
        {
            uiArea.text = StringUtility.Localize(40010008, "请选择地区");     // 请选择地区
        }
    }

    public void btnBack()
    {
        if (UIFormManager.IsActive<UIMessageBox>() || UIWaitBlock.IsShowed())
        {
            return;
        }
        UIFormManager.OpenForm<UILobby>(UILayerType.LATER_DOWN, UIForm.ShowHideDirection.none, UIForm.ShowHideDirection.right_out, UIAnchorType.CENTER, true, null, true);
    }

    // 不关闭界面的返回 就是重置头像用的
    public void OnBack()
    {
        if (Portrait)
        {
            // 头像数据还原（切换未保存时不还原数据，再切换回来头像丢失）
            Portrait.setDefault();
        }
    }

    public void btnCity()
    {
        UIFormManager.OpenForm<UICity>(UILayerType.LATER_UP, UIForm.ShowHideDirection.none, UIForm.ShowHideDirection.none, UIAnchorType.CENTER, true);
    }
    public void ConfirmSave()
    {
        //保存数据
        RoleBaseInfo role = Singleton<PlayerMain>.Instance.MainRole.rolebaseinfo;
        if (role != null)
        {
            role.name = uiName.value;
            role.sex = sdSexCheck.value == 0 ? true : false;
            role.email = uiEmail.value;
            role.desc = uiIntroduce.value;
        }

        CfgDef.CFG_City city = Singleton<ConfCity>.Instance.GetCityItem(uiArea.text);
        if (role != null && city != null)
        {
            role.city = city.m_ID;
        }
        else if (role != null)
        {
            role.city = 0;
        }
        if (m_bCallFromNewPlayer)
        {
            // 确定之后 重置个人头像
            if (Portrait)
            {
                Portrait.setDefault();
            }
            UIMe ui = (UIMe)UIFormManager.OpenForm<UIMe>(UILayerType.LATER_UP, UIForm.ShowHideDirection.none, UIForm.ShowHideDirection.none, UIAnchorType.CENTER, true);
            if (ui)
            {
                ui._ReShowMeUI(UIMeTypeEnum.FindClub); //被创建时候赋值不能有值
            }

            // 重置 头像 控件
            if (Portrait)
            {
                Portrait._OnDisable();
            }
            
        }
        else
        {
            btnBack();
        }
    }
    
    public void OnClickSave()
    {
        // 检查名字长度
        int nameByteCount = StringUtility.LengthOfByte(uiName.value);
        if (nameByteCount > 16)     // 32也改成16试试看（按照服务器长度规则来）
        {
            UIMessageBox.ShowMessageOk(StringUtility.Localize(20000020, "提示"),
                StringUtility.Localize(30030001, "名字超长"), null);
            return;
        }
        if (uiName.value == string.Empty)
        {
            UIMessageBox.ShowMessageOk(StringUtility.Localize(20000020, "提示"),
                StringUtility.Localize(40010007, "请输入名字"), null);
            return;
        }
       
        // 检查邮件长度
        nameByteCount = StringUtility.LengthOfByte(uiEmail.value);
        if (nameByteCount > 32)
        {
            UIMessageBox.ShowMessageOk(StringUtility.Localize(20000020, "提示"),
                 StringUtility.Localize(30030002, "名字超长"), null);
            return;
        }
        // 检查简介长度
        nameByteCount = StringUtility.LengthOfByte(uiIntroduce.value);
        if (nameByteCount > 60)
        {
            UIMessageBox.ShowMessageOk(StringUtility.Localize(20000020, "提示"),
                 StringUtility.Localize(30030003, "名字超长"), null);
            return;
        }
        // 检查昵称敏感词
        if (Singleton<WordFilterMgr>.Instance.IsFilted(uiName.value))
        {
            HUDInfo.ShowErrorMsg(StringUtility.Localize(20000128, "昵称有非法字符,请检查后重新输入"));
            return;
        }

        // 检查邮件敏感词
        if (Singleton<WordFilterMgr>.Instance.IsFilted(uiEmail.value))
        {
            HUDInfo.ShowErrorMsg(StringUtility.Localize(20000315, "邮件有非法字符,请检查后重新输入"));
            return;
        }
        // 检查简介敏感词
        if (Singleton<WordFilterMgr>.Instance.IsFilted(uiIntroduce.value))
        {
            HUDInfo.ShowErrorMsg(StringUtility.Localize(20000316, "个人签名有非法字符,请检查后重新输入"));
            return;
        }

        if ((m_bCallFromNewPlayer && (uiArea.text == StringUtility.Localize(40010008, "请选择地区")) ||
            ( Singleton<ConfCity>.Instance.GetCityItem(uiArea.text)==null|| 
             Singleton<ConfCity>.Instance.GetCityItem(uiArea.text).m_ID == 0)))
        {
            UIMessageBox.ShowMessageOk(StringUtility.Localize(20000020, "提示"),
               StringUtility.Localize(40010006, "请选择一个地区"), null);
            return;
        }

        if (isSelectPhoto)          // 有修改头像的情况下
        {
            isSelectPhoto = false;

                byte[] data = Portrait.Bytes;
                if (data != null)
                {
                    Singleton<PortraitManager>.Instance.UploadPortrait(PortraitType.User, AvatarUtility.GetPlayerID(), data, PortraitMsg);
                }

        }
        else
        {
            // 确认之后发送协议
            SetRoleInfo_Req req = new SetRoleInfo_Req();
            req.id = AvatarUtility.GetPlayerID();
            req.name = uiName.value;
            req.sex = sdSexCheck.value == 0?true:false;
            req.email = uiEmail.value;
            req.desc = uiIntroduce.value;
            req.icon = AvatarUtility.GetPlayBaseInfo().icon;     // 没换头像时保留原头像
            CfgDef.CFG_City tCity = Singleton<ConfCity>.Instance.GetCityItem(uiArea.text);
            if (tCity != null)
            {
                req.city = tCity.m_ID;
            }
            else
            {
                req.city = 0;
            }
            NetUtility.Send<SetRoleInfo_Req>(req, -1, 2, string.Empty);
        }
    }

    public void PortraitMsg(PortraitType mUploadType, int mUploadOwnerId, int ResourceId)
    {
        if (mUploadType == PortraitType.User)
        {
            if (AvatarUtility.GetPlayBaseInfo() != null)
                AvatarUtility.GetPlayBaseInfo().icon = ResourceId;
        }
        //发送协议
        SetRoleInfo_Req req = new SetRoleInfo_Req();
        req.id = AvatarUtility.GetPlayerID();
        req.name = uiName.value;
        req.sex = sdSexCheck.value == 0 ? true : false;
        req.email = uiEmail.value;
        req.desc = uiIntroduce.value;
        req.icon = ResourceId;
        CfgDef.CFG_City tCity = Singleton<ConfCity>.Instance.GetCityItem(uiArea.text);
        if (tCity != null)
        {
            req.city = tCity.m_ID;
        }
        else
        {
            req.city = 0;
        }
        NetUtility.Send<SetRoleInfo_Req>(req, -1, 2, string.Empty);
    }

    public void OnSexCheck()
    {
        if (sdSexCheck.value >= 0.5)
        {
            usSexCheckbg.spriteName = "switch_female";
        }
        else
        {
            usSexCheckbg.spriteName = "switch_on";
        }
    }

    public void OnSexCheckReleaseFg()
    {
        // 变化要确认一遍
        if (sdSexCheck.value >= 0.5)
        {
            //设置位置让它到斜面另一侧，通过下次的帧更新进行动作
            sdSexCheck.value = 1.0f;
            Invoke("SexCheck_ResetSlideerToOne", 0.05f);
        }
        else
        {
            //设置位置让它到斜面另一侧，通过下次的帧更新进行动作
            sdSexCheck.value = 0;
            Invoke("SexCheck_ResetSlideerToZero", 0.05f);
        }
    }

    public void SexCheck_ResetSlideerToZero()
    {
        //性别选择客户端保持和服务器一致
        sdSexCheck.value = 0f;
    }

    public void SexCheck_ResetSlideerToOne()
    {
        //性别选择客户端保持和服务器一致
        sdSexCheck.value = 1f;
    }

    /// <summary>
    ///   Select or take a new Picture by your self.
    /// </summary>
    public void OnClickBtnChangePhoto()
    {
        isSelectPhoto = true;
        //获取头像
        NativeTools.GetTools().GetPicture(128, 128, Player_Icon);
    }

    /// <summary>
    /// 打开改名界面
    /// </summary>
    public void OpenReviseName()
    {
        if (m_bCallFromNewPlayer==false)
        {
            goReviseName.SetActive(true);
            in_ReviseName.value = uiName.value;
            if (mRename != null)
            {
                if (mRename.m_Type == 100001)
                {
                    lb_Jewel.text = (AvatarUtility.GetPlayerGold()).ToString();
                }
                else
                {
                    lb_Jewel.text = (AvatarUtility.GetPlayerJewel()).ToString(); 
                }
            }
        }
    }

    /// <summary>
    /// 改名成功
    /// </summary>
    public void SuccessRevise()
    {
        if (mRename != null)
        {
            if (mRename.m_Type == 100001)
            {
                lb_Jewel.text = (AvatarUtility.GetPlayerGold()).ToString();
            }
            else
            {
                lb_Jewel.text = (AvatarUtility.GetPlayerJewel()).ToString();
            }
        }
        uiName.value = in_ReviseName.value;
        RoleBaseInfo role = Singleton<PlayerMain>.Instance.MainRole.rolebaseinfo;
        if (role != null)
        {
            role.name = uiName.value;
        }
        CloseReviseName(); 
    }

    /// <summary>
    /// 关闭改名界面
    /// </summary>
    public void CloseReviseName()
    {
        goReviseName.SetActive(false);
    }

    /// <summary>
    /// 请求改名
    /// </summary>
    public void OnReviseName()
    {
        if (mRename != null)
        {
            if (mRename.m_Type == 100001)
            {
                if (AvatarUtility.GetPlayerGold() < mRename.m_Cost)
                {
                    UIMessageBox.ShowMessageOk(StringUtility.Localize(20000020, "提示"),
                        StringUtility.Localize(50090012, "金币不足"), null);
                    return;
                }
            }
            else
            {
                if (AvatarUtility.GetPlayerJewel() < mRename.m_Cost)
                {
                    UIMessageBox.ShowMessageOk(StringUtility.Localize(20000020, "提示"),
                        StringUtility.Localize(50090013, "钻石不足"), null);
                    return;
                } 
            }
        }

        int nameByteCount = StringUtility.LengthOfByte(in_ReviseName.value);
        if (nameByteCount > 16)     // 32也改成16试试看（按照服务器长度规则来）
        {
            UIMessageBox.ShowMessageOk(StringUtility.Localize(20000020, "提示"),
                StringUtility.Localize(30030001, "名字超长"), null);
            return;
        }
        if (in_ReviseName.value == string.Empty)
        {
            UIMessageBox.ShowMessageOk(StringUtility.Localize(20000020, "提示"),
                StringUtility.Localize(40010007, "请输入名字"), null);
            return;
        }
        // 检查昵称敏感词
        if (Singleton<WordFilterMgr>.Instance.IsFilted(in_ReviseName.value))
        {
            HUDInfo.ShowErrorMsg(StringUtility.Localize(20000128, "昵称有非法字符,请检查后重新输入"));
            return;
        }
        RoleBaseInfo role = AvatarUtility.GetPlayBaseInfo();
        if (role == null)
        {
            return;
        }
        UIWaitBlock.ShowUI(StringUtility.Localize(20000037, "同步操作中..."), 8f, true, false, true); //同步操作中...
        NetUtility.Send<GameProtocol.ModifyRoleName_Req>(new GameProtocol.ModifyRoleName_Req()
        {
            id = role.roleid,
            name = in_ReviseName.value
        }, -1, 10, string.Empty);
    }

    /// <summary>
    /// 纹理着色
    /// </summary>
    /// <param name="texture"></param>
    /// <returns></returns>
    public Texture2D HandleTexture(Texture2D texture)
    {
        Color[] tintColor = new Color[]{ 
			Color.red,
			Color.green,
			Color.blue
		};
        int mipCount = Mathf.Min(3, texture.mipmapCount);
        // tint each mip level
        for (int mip = 0; mip < mipCount; ++mip)
        {
            Color[] cols = texture.GetPixels(mip);
            for (int i = 0; i < cols.Length; ++i)
            {
                cols[i] = Color.Lerp(cols[i], tintColor[mip], 0.33f);
            }
            texture.SetPixels(cols, mip);
        }
        // actually apply all our modifications
        texture.Apply(false);
        return texture;
    }
}
