using UnityEngine;

/// <summary>
/// Holds the chosen card-face and table styles, and mirrors each change into PlayerPrefs so both
/// survive a restart.
/// </summary>
public class TableStyleMgr : Singleton<TableStyleMgr>
{
    //桌子样式 默认样式
    public CfgDef.eumPokerStyle eumCurPokerStyle { get; private set; }
    //牌面花色
    public CfgDef.eumTableStyle eumCurTableStyle { get; private set; }


    public override bool Initiate()
    {
        // A missing key reads as 0 for both styles. Stored ints are cast back without a range
        // check, so any saved value becomes the enum value as is.
        eumCurPokerStyle = (CfgDef.eumPokerStyle)PlayerPrefs.GetInt("NorleVio_PokerStyle", 0);//牌面花色
        eumCurTableStyle = (CfgDef.eumTableStyle)PlayerPrefs.GetInt("NorleVio_TableStyle", 0);//选中的桌面
        Ready = true;
        return true;
    }

    public void SetCurPokerStyle(CfgDef.eumPokerStyle eunStyle)
    {
        // PlayerPrefs is only written when the style actually changes; setting the same value
        // again does nothing.
        if (eumCurPokerStyle != eunStyle)
        {
            eumCurPokerStyle = eunStyle;
            PlayerPrefs.SetInt("NorleVio_PokerStyle", (int)eunStyle);
        }
    }

    public void SetCurTableStyle(CfgDef.eumTableStyle eunStyle)
    {
        if (eumCurTableStyle != eunStyle)
        {
            eumCurTableStyle = eunStyle;
            PlayerPrefs.SetInt("NorleVio_TableStyle", (int)eunStyle);
        }
    }
}

/// <summary>
/// Style picker panel. The toggles only preview a choice; nothing is stored until
/// OnClickSureAndSave.
/// </summary>
public class Tableset : MonoBehaviour
{
    public UIToggle tgPoker1;
    public UIToggle tgPoker2;
    public UIToggle tgPoker3;
    public UIToggle tgTable1;
    public UIToggle tgTable2;
    public UILabel lbPoker1;
    public UILabel lbPoler2;
    public UILabel lbPoler3;
    public UILabel lbTable1;
    public UILabel lbTable2;
    public UISprite spHBtn1;
    public UISprite spHBtn2;
    public UISprite spHBtn3;
    public UISprite spHLogo;
    public UITexture txHTable;
    public UISprite spVBtn1;
    public UISprite spVBtn2;
    public UISprite spVBtn3;
    public UISprite spVLogo;
    public UITexture txVBg;
    public UISprite spVHand;

    public GameObject goUIGame;

    private Color mColorBlueStyle = new Color(83f / 255, 191f / 255, 226f / 255); //53bfe2
    private Color mColorGreenStyle = new Color(44f / 255, 148f / 255, 142f / 255); //2c948e
    private Color mColorChoose = new Color(255f / 255, 220f / 255, 103f / 255); //ffdc67
    private Color mColorNot = new Color(107f / 255, 139f / 255, 178f / 255); //6b8bb2

    /// <summary>
    /// Syncs the toggles with the saved styles. A saved value that matches none of these branches
    /// leaves every toggle and colour as it was.
    /// </summary>
    public void SetUIInfo()
    {
        if ((int)TableStyleMgr.Instance.eumCurPokerStyle == 0)
        {
            tgPoker1.value = true;
            OnChangePokerStyle();
        }
        else if (TableStyleMgr.Instance.eumCurPokerStyle == CfgDef.eumPokerStyle.ColorStyle1)
        {
            tgPoker2.value = true;
            OnChangePokerStyle();
        }
        else if (TableStyleMgr.Instance.eumCurPokerStyle == CfgDef.eumPokerStyle.ColorStyle2)
        {
            tgPoker3.value = true;
            OnChangePokerStyle();
        }

        if ((int)TableStyleMgr.Instance.eumCurTableStyle == 0)
        {
            tgTable1.value = true;
            OnChangeTableStyle();
        }
        else if (TableStyleMgr.Instance.eumCurTableStyle == CfgDef.eumTableStyle.greenStyle)
        {
            tgTable2.value = true;
            OnChangeTableStyle();
        }
    }

    /// <summary>
    /// Only the first toggle found on is highlighted. With none on, the label colours stay
    /// unchanged.
    /// </summary>
    public void OnChangePokerStyle()
    {
        if (tgPoker1.value)
        {
            lbPoker1.color = mColorChoose;
            lbPoler2.color = mColorNot;
            lbPoler3.color = mColorNot;
        }
        else if (tgPoker2.value)
        {
            lbPoker1.color = mColorNot;
            lbPoler2.color = mColorChoose;
            lbPoler3.color = mColorNot;
        }
        else if (tgPoker3.value)
        {
            lbPoker1.color = mColorNot;
            lbPoler2.color = mColorNot;
            lbPoler3.color = mColorChoose;
        }
    }

    /// <summary>
    /// Swaps button tints, logos, table texture and side art together for both the horizontal and
    /// vertical layouts. A new branch must set all of them, or pieces of the previous style remain.
    /// </summary>
    public void OnChangeTableStyle()
    {
        if (tgTable1.value)
        {
            spHBtn1.color = mColorBlueStyle;
            spHBtn2.color = mColorBlueStyle;
            spHBtn3.color = mColorBlueStyle;
            spVBtn1.color = mColorBlueStyle;
            spVBtn2.color = mColorBlueStyle;
            spVBtn3.color = mColorBlueStyle;
            spHLogo.spriteName = "logo_table_1";
            spVLogo.spriteName = "logo_table_1";
            txHTable.mainTexture = TextureUtility.GetGameRes("ui_game_table");
            txVBg.mainTexture = TextureUtility.GetGameRes("bg_v");
            spVHand.spriteName = "table_side_v";

            lbTable1.color = mColorChoose;
            lbTable2.color = mColorNot;

        }
        else if (tgTable2.value)
        {
            spHBtn1.color = mColorGreenStyle;
            spHBtn2.color = mColorGreenStyle;
            spHBtn3.color = mColorGreenStyle;
            spVBtn1.color = mColorGreenStyle;
            spVBtn2.color = mColorGreenStyle;
            spVBtn3.color = mColorGreenStyle;
            spHLogo.spriteName = "logo_table_green";
            spVLogo.spriteName = "logo_table_green";
            txHTable.mainTexture = TextureUtility.GetGameRes("ui_game_greentable");
            txVBg.mainTexture = TextureUtility.GetGameRes("bg_v_green");
            spVHand.spriteName = "table_side_v_green";

            lbTable2.color = mColorChoose;
            lbTable1.color = mColorNot;
        }
    }

    //获取UI界面选中的样式 并保存
    public void OnClickSureAndSave()
    {
        // As in the preview methods, the first toggle found on wins. With none on, the stored
        // style is left untouched.
        if (tgPoker1.value)
        {
            TableStyleMgr.Instance.SetCurPokerStyle(CfgDef.eumPokerStyle.defaultstyle);
        }
        else if (tgPoker2.value)
        {
            TableStyleMgr.Instance.SetCurPokerStyle(CfgDef.eumPokerStyle.ColorStyle1);
        }
        else if (tgPoker3.value)
        {
            TableStyleMgr.Instance.SetCurPokerStyle(CfgDef.eumPokerStyle.ColorStyle2);
        }

        if (tgTable1.value)
        {
            TableStyleMgr.Instance.SetCurTableStyle(CfgDef.eumTableStyle.blueStyle);
        }
        else if (tgTable2.value)
        {
            TableStyleMgr.Instance.SetCurTableStyle(CfgDef.eumTableStyle.greenStyle);
        }

        // The style is stored before the game UI is told, so an OnStyleChange handler that reads
        // TableStyleMgr sees the new values. SendMessage uses its default options here, which log
        // an error if no component receives it.
        if (goUIGame)
        {
            goUIGame.SendMessage("OnStyleChange");
        }       
        // The panel is hidden, not destroyed, so its toggles keep their state until SetUIInfo runs
        // again.
        OnClickMask();
    }

    public void OnClickMask()
    {
        gameObject.SetActive(false);
    }

}
