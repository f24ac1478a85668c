using GameProtocol;
using System;
using System.Collections;
using System.IO;
using UnityEngine;

public class UIClub_InfoEdit : MonoBehaviour
{
    public GameObject Target;
    int HeadID;
    public UILabel uL_ClubName;
    public UILabel ClubArea;
    public UIInput ClubAbout;
    bool isSelectPhoto = false;
    void OnEnable()
    {
    }
    public void _Show()
    {
        if(Portrait!=null)
        Portrait.SetPortrait(ClubUtility.GetClubIcon(), true);

        GameProtocol.ClubBaseInfo leagueInfo = ClubManager.Instance.GetCurClubInfo(ClubUtility.SelectClubID);
        if (leagueInfo != null)
        {
            if(uL_ClubName!=null)
            uL_ClubName.text = leagueInfo.club_name;
            if(ClubAbout!=null)
            ClubAbout.value = leagueInfo.intro;
            SetCity(Singleton<ConfCity>.Instance.GetCityItem(leagueInfo.club_city));
        }

        goReviseClubName.SetActive(false);
        CfgDef.CFG_Rename mRename = Singleton<ConfRenameCost>.Instance.GetRenameCost(2);
        if (mRename != null)
        {
            // Kept for the balance check and the refreshes in the rename flow. If the config is
            // missing, the cost and balance labels keep their previous text.
            this.mRename = mRename;
            ul_Consume.text = mRename.m_Cost.ToString();
            // Type 100001 selects gold; any other type is shown and checked as diamonds.
            if (mRename.m_Type == 100001)
            {
                ul_Balance.text = StringUtility.Localize(50090010,"金币余额：");
                us_Consume.spriteName = "gold";
                us_Balance.spriteName = "gold";
            }
            else
            {
                ul_Balance.text = StringUtility.Localize(50090011, "钻石余额：");
                us_Consume.spriteName = "diamond";
                us_Balance.spriteName = "diamond";
            }
            if (this.mRename.m_Type == 100001)
            {
                lb_Jewel.text = AvatarUtility.GetPlayerGold().ToString();
            }
            else
            {
                lb_Jewel.text = AvatarUtility.GetPlayerJewel().ToString();
            }
        }
        // Centres the cost row: total width plus a 10-unit gap. For example, widths 100, 30 and 50
        // give 190, so the label starts at -95, the icon at 5 and the value at 45.
        int Width = ul_ThisConsume.width + us_Consume.width + ul_Consume.width + 10;
        ul_ThisConsume.transform.localPosition = new Vector3(-Width / 2, ul_ThisConsume.transform.localPosition.y, ul_ThisConsume.transform.localPosition.z);
        us_Consume.transform.localPosition = new Vector3(ul_ThisConsume.transform.localPosition.x + ul_ThisConsume.width, us_Consume.transform.localPosition.y, us_Consume.transform.localPosition.z);
        ul_Consume.transform.localPosition = new Vector3(us_Consume.transform.localPosition.x + us_Consume.width + 10, ul_Consume.transform.localPosition.y, ul_Consume.transform.localPosition.z);
        int Width1 = ul_Balance.width + us_Balance.width + lb_Jewel.width + 10;
        ul_Balance.transform.localPosition = new Vector3(-Width1 / 2, ul_Balance.transform.localPosition.y, ul_Balance.transform.localPosition.z);
        us_Balance.transform.localPosition = new Vector3(ul_Balance.transform.localPosition.x + ul_Balance.width, us_Balance.transform.localPosition.y, us_Balance.transform.localPosition.z);
        lb_Jewel.transform.localPosition = new Vector3(us_Balance.transform.localPosition.x + us_Balance.width + 10, lb_Jewel.transform.localPosition.y, lb_Jewel.transform.localPosition.z);
    }

    /// <summary>
    /// 文件返回
    /// </summary>
    /// <param name="accessId"></param>
    /// <param name="path"></param>
    public void Club_Icon(string accessId, string path)
    {
        Debug.Log(accessId + ", " + path);
        // A null result returns before any file is written, so the previous portrait stays shown.
        byte[] bytes = Singleton<PortraitManager>.Instance.GetPortraitData(path);
        if (bytes == null)
        {
            return;
        }
        // Always overwrites portrait slot 1 for clubs. The preview updates only if the file exists
        // after writing.
        string filePath = Singleton<PortraitManager>.Instance.GetPortraitFullPath(PortraitType.Club, 1);
        FileStream fs = File.Create(filePath);
        fs.Write(bytes, 0, bytes.Length);
        fs.Flush();
        fs.Close();
        if (File.Exists(filePath))
        {
            if (Portrait != null)
            {
                Portrait.Bytes = bytes;
                Portrait.SetPortrait(1, false);
            }
        }
    }

    /// <summary>
    /// Same as the two-argument overload but without the log line.
    /// </summary>
    public void Club_Icon( string path)
    {
        byte[] bytes = Singleton<PortraitManager>.Instance.GetPortraitData(path);
        if (bytes == null)
        {
            return;
        }
        string filePath = Singleton<PortraitManager>.Instance.GetPortraitFullPath(PortraitType.Club, 1);
        FileStream fs = File.Create(filePath);
        fs.Write(bytes, 0, bytes.Length);
        fs.Flush();
        fs.Close();
        if (File.Exists(filePath))
        {
            if (Portrait != null)
            {
                Portrait.Bytes = bytes;
                Portrait.SetPortrait(1, false);
            }
        }
    }
    void Update()
    {
        if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape))
        {
            btnBack();
        }

        // A gesture only closes the panel while neither text input is being pressed. The flag is
        // cleared first, so one gesture triggers one back.
        if (!UICamera.IsPressed(ClubAbout.gameObject) && !UICamera.IsPressed(in_ReviseClubName.gameObject))
        {
            var system = UnityEngine.Object.FindObjectOfType<UISystem>();
            if (system != null && (system).isGesture)
            {
                system.isGesture = false;
                btnBack();
            }
        }
    }
    #region 修改名字
    public GameObject goReviseClubName;
    public UIInput in_ReviseClubName;
    public UILabel ul_ThisConsume;
    public UILabel ul_Consume;
    public UILabel lb_Jewel;
    public UILabel ul_Balance;
    public UISprite us_Consume;
    public UISprite us_Balance;
    CfgDef.CFG_Rename mRename;
    public void OpenReviseClubName()
    {
        goReviseClubName.SetActive(true);
        in_ReviseClubName.value = uL_ClubName.text;
        if (this.mRename != null)
        {
            if (this.mRename.m_Type == 100001)
            {
                lb_Jewel.text = AvatarUtility.GetPlayerGold().ToString();
            }
            else
            {
                lb_Jewel.text = AvatarUtility.GetPlayerJewel().ToString();
            }
        }
    }
    public void CloseReviseClubName()
    {
        goReviseClubName.SetActive(false);
    }
    /// <summary>
    /// Checks run in this order: balance, byte length, empty, word filter. Nothing is deducted
    /// here; SuccessReviseClubName re-reads the balance afterwards.
    /// </summary>
    public void OnReviseClubName()
    {
        // With no rename cost loaded, no balance check is made.
        if (this.mRename != null)
        {
            if (this.mRename.m_Type == 100001)
            {
                if (AvatarUtility.GetPlayerGold() < mRename.m_Cost)//金币够？
                {
                    UIMessageBox.ShowMessageOk(StringUtility.Localize(20000020, "提示"), StringUtility.Localize(50090012, "金币不足"));
                    return;
                }
            }
            else
            {
                if (AvatarUtility.GetPlayerJewel() < mRename.m_Cost)//钻石够？
                {
                    UIMessageBox.ShowMessageOk(StringUtility.Localize(20000020, "提示"), StringUtility.Localize(50090013, "钻石不足"));
                    return;
                }
            }
        }
        int length = StringUtility.LengthOfByte(in_ReviseClubName.value);

        // The limit is counted by StringUtility.LengthOfByte, not by characters.
        if (length > 16)
        {
            UIMessageBox.ShowMessageOk(StringUtility.Localize(20000020, "提示"), StringUtility.Localize(30030005, "名字超长"));
            return;
        }

        if (in_ReviseClubName.value == string.Empty)
        {

            UIMessageBox.ShowMessageOk(StringUtility.Localize(20000020, "提示"), StringUtility.Localize(40010007, "请输入名字"));
            return;
        }

        if (Singleton<WordFilterMgr>.Instance.IsFilted(in_ReviseClubName.value))
        {
            HUDInfo.ShowErrorMsg(StringUtility.Localize(20000128, "昵称有非法字符,请检查后重新输入"));
            return;
        }
        GameProtocol.ClubBaseInfo leagueInfo = ClubManager.Instance.GetCurClubInfo(ClubUtility.SelectClubID);
        if (leagueInfo == null) return;
        UIWaitBlock.ShowUI(StringUtility.Localize(20000037, "同步操作中..."),8);
        NetUtility.Send(new GameProtocol.ModifyClubName_Req(){
                club_id = leagueInfo.club_id,
                club_name = in_ReviseClubName.value,
            });

    }

    public void SuccessReviseClubName()
    {
        if (this.mRename != null)
        {
            if (this.mRename.m_Type == 100001)
            {
                lb_Jewel.text = AvatarUtility.GetPlayerGold().ToString();
            }
            else
            {
                lb_Jewel.text = AvatarUtility.GetPlayerJewel().ToString();
            }
        }
        // The cached club info is updated too, so later reads of the current club show the new
        // name.
        uL_ClubName.text = in_ReviseClubName.value;
        GameProtocol.ClubBaseInfo info = ClubManager.Instance.GetCurClubInfo(ClubUtility.SelectClubID);
        if (info != null)
        {
            info.club_name = uL_ClubName.text;
        }
        CloseReviseClubName();
    }
    #endregion
    #region 头像功能
    public UIPortraitComponent Portrait;
    public void btnGoIcon()
    {
        // Marks the picture as changed so btnSave uploads Portrait.Bytes before sending the info.
        isSelectPhoto = true;
        NativeTools.GetTools().GetPicture(128, 128, Club_Icon);
    }
    #endregion

    #region 选城市
    //CitySelect
    public void SetCity(CfgDef.CFG_City tCity)
    {
        if (ClubArea != null)
        {
            ClubArea.text = tCity.m_Name;
        }
    }
    #endregion
    public void btnSave()
    {
        // Checks the displayed name, not the rename input; renaming goes through its own request.
        if (Singleton<WordFilterMgr>.Instance.IsFilted(uL_ClubName.text))
        {
            HUDInfo.ShowErrorMsg(StringUtility.Localize(20000128, "昵称有非法字符,请检查后重新输入"));
            return;
        }
        if (Singleton<WordFilterMgr>.Instance.IsFilted(ClubAbout.value))
        {
            HUDInfo.ShowErrorMsg(StringUtility.Localize(20000317, "介绍有非法字符,请检查后重新输入"));
            return;
        }
        int length = StringUtility.LengthOfByte(uL_ClubName.text);

        if (length > 16)
        {
            UIMessageBox.ShowMessageOk(StringUtility.Localize(20000020, "提示"), StringUtility.Localize(30030005, "名字超长"));
            return;
        }
        length = StringUtility.LengthOfByte(ClubAbout.value);
        if (length > 120)
        {

            UIMessageBox.ShowMessageOk(StringUtility.Localize(20000020, "提示"), StringUtility.Localize(30030006, "介绍超长"));
            return;
        }


        // After a new picture is picked, the info request is deferred to PortraitMsg so it can
        // carry the uploaded resource id. The flag is cleared before the upload starts, so a
        // second save sends the current icon instead.
        if (isSelectPhoto)
        {

            isSelectPhoto = false;
            var bytes = Portrait.Bytes;
            if (bytes != null)
            {
                //发送请求上传头像
                Singleton<PortraitManager>.Instance.UploadPortrait(PortraitType.Club, ClubUtility.SelectClubID, bytes, PortraitMsg);
            }
        }
        else
        {
            //发送ModifyClubInfo(客户端修改俱乐部信息请求)
            UIClub csc = Target.GetComponent<UIClub>();
            csc._ReShowClubUI(UITypeEnum.Club_Admin);

            if (Portrait != null) {
                Portrait._OnDisable();
            }
            if (Portrait != null)
            {
                Portrait.setDefault();
            }
            // The city id is looked up from the displayed city name, so ClubArea must hold a name
            // ConfCity knows.
            ClubProtocol.SendModifyClubInfo(ClubUtility.SelectClubID, ClubUtility.GetClubIcon(), uL_ClubName.text, Singleton<ConfCity>.Instance.GetCityItem(ClubArea.text).m_ID, ClubAbout.value);
        }
    }
    public void PortraitMsg(PortraitType mUploadType, int mUploadOwnerId, int ResourceId)
    {
        if (mUploadType == PortraitType.Club)
        {
            // Only club uploads write the new resource id into the cached club info.
            ClubManager.Instance.GetCurClubInfo(mUploadOwnerId).club_icon = ResourceId;
        }
        UIClub csc = Target.GetComponent<UIClub>();
        csc._ReShowClubUI(UITypeEnum.Club_Admin);
        if (Portrait != null)
        {
            Portrait._OnDisable();
        }
        if (Portrait != null)
        {
            Portrait.setDefault();
        }
        ClubProtocol.SendModifyClubInfo(ClubUtility.SelectClubID, ResourceId, uL_ClubName.text, Singleton<ConfCity>.Instance.GetCityItem(ClubArea.text).m_ID, ClubAbout.value);
    }
    /// <summary>
    /// 修改联盟信息通知
    /// </summary>
    /// <param name="club_info"></param>
    public void ModifyClubInfo(GameProtocol.ClubBaseInfo club_info)
    {
        uL_ClubName.text = club_info.club_name;
        SetCity(Singleton<ConfCity>.Instance.GetCityItem(club_info.club_city));
        ClubAbout.value = club_info.intro;
    }
    /// <summary>
    /// 选城市
    /// </summary>
    public void btnArea()
    {
        UIFormManager.OpenForm<UICity>(UILayerType.LATER_UP, UIForm.ShowHideDirection.none, UIForm.ShowHideDirection.none, UIAnchorType.CENTER);
        if (Portrait != null)
        {
            Portrait._OnDisable();
        }
    }
    public void btnBack()
    {
        // Back is ignored while a message box, wait block or capture overlay is up.
        if (UIFormManager.IsActive<UIMessageBox>() || UIWaitBlock.IsShowed() || UICaptureScreenshot.IsShowed()) return;
        UICaptureScreenshot.ShowUI();
        StartCoroutine(LogicBack());
    }

    private IEnumerator LogicBack()
    {
        // The panel switches only after the current frame has finished rendering.
        yield return new WaitForEndOfFrame();

        UIClub csc = Target.GetComponent<UIClub>();
        csc._ReShowClubUI(UITypeEnum.Club_Admin);
        if (Portrait != null)
        {
            Portrait.setDefault();
        }
    }
}
