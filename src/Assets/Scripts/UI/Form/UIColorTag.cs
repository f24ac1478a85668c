using UnityEngine;
using GameProtocol;

/// <summary>
/// One remark-tag row. Type 0 picks the tag for the event target; type 1 shows a member count and
/// filters the remarks list by this tag.
/// </summary>
public class UIColorTag_Item : MonoBehaviour 
{
    public GameObject goEvent;
    public UISprite us_Color;
    public GameObject goInput;
    public UILabel ul_Num;

    public UIInput Input_TagName;

    private CfgDef.CFG_RemarkTag mTag;
    private int UIType = 0;


    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void Init(CfgDef.CFG_RemarkTag tag, int type, int num = 0)
    {
        mTag = tag;
        UIType = type;
        // Config channels run 0-255 and Color takes 0-1, e.g. (255, 128, 0) gives (1, 0.50, 0).
        us_Color.color = new Color(tag.m_R / 255.0f, tag.m_G / 255.0f, tag.m_B / 255.0f);
        Input_TagName.value = tag.m_TagName;
        // The NONE tag shows a localized "none" text, has no swatch, and cannot be renamed.
        if (tag.m_Type == CfgDef.RemarkTagType.NONE)
        {
            us_Color.gameObject.SetActive(false);
            Input_TagName.value = StringUtility.Localize(20000290, "无");
            
            BoxCollider box = Input_TagName.gameObject.GetComponent<BoxCollider>();
            if (box)
            {
                box.enabled = false;
            }
            goInput.SetActive(false);

        }

        if (UIType == 1)
        {
            ul_Num.text = string.Format(StringUtility.Localize(50090002, "{0}人"), num);
        }
    }

    public void InputEnd()
    {
        int NameLengthInByte = StringUtility.LengthOfByte(Input_TagName.value);

        // The limit is 16 as measured by LengthOfByte. The message equates that to 8 Chinese
        // characters or 16 letters.
        if (NameLengthInByte > 16)
        {
            UIMessageBox.ShowMessageOk(StringUtility.Localize(20000020, "提示"), StringUtility.Localize(50090003, "标签内容不能超过8个汉字，或16个英文字母"));
            return;
        }

        if (Singleton<WordFilterMgr>.Instance.IsFilted(Input_TagName.value))
        {
            HUDInfo.ShowErrorMsg(StringUtility.Localize(50090004, "标签内容有非法字符,请检查后重新输入"));
            return;
        }

        UIWaitBlock.ShowUI(StringUtility.Localize(50090005, "修改标签名称..."), 8.0f, true, false, true);
        SetRemarksTag_Req req = new SetRemarksTag_Req();
        // The tag type is sent as the tag id. OnRevise matches the reply on that same id.
        req.tag_id = (int)mTag.m_Type;
        req.tag_name = Input_TagName.value;

        NetUtility.Send(req, -1, (int)Net.NetConst.EnumPacketType.Net_Game, string.Empty);
        return;
    }

    public void OnRevise(int id)
    {
        if ((int)mTag.m_Type == id)
        {
            mTag.m_TagName = Input_TagName.value;
            Debug.Log("----------:" + mTag.m_TagName);
        }
    }

    public void SelectTag()
    {
        if (UIType == 0)
        {
            // goEvent must handle both LoadTag and CloseTagManager, in that order.
            goEvent.SendMessage("LoadTag", mTag.m_Type);
            goEvent.SendMessage("CloseTagManager");
        }
        else
        {
            UIRemarks remark = goEvent.GetComponent<UIRemarks>();
            if (remark)
            {
                remark.TotleSeanch(1, mTag.m_Type);
            }
           
        }
    }
}
