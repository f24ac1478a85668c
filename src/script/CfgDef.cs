using System.Collections.Generic;
using UnityEngine;
using GameProtocol;

namespace CfgDef
{
    public class FlopAniInfo
    {
        public GameObject goMove0;                  // 移动的父节点
        public GameObject goMove1;                  // 移动的对象
        public UISprite goMove2;                    // 移动的背面图片
        /// <summary>
        /// Both targets start at the zero vector.
        /// </summary>
        public Vector3 end2 = new Vector3();           // 目的地0
        public Vector3 end3 = new Vector3();           // 目的地1
        
        public float ftime;
        public bool isCheckNext;
    }

    public class CommmuityPokersInfo
    {
        public List<int> mcards = new List<int>();
        public bool isCheckNext;
        /// <summary>
        /// Defaults to DEAL_Total until set.
        /// </summary>
        public DealEnum mType = DealEnum.DEAL_Total; //动画完成对象
    }

    /// <summary>
    /// Derives from the empty PopupListBase so it can be passed where that base type is expected.
    /// </summary>
    public class CFG_Countrycode : PopupListBase
    {
        public int m_idx;
        public string m_strName;
        public string m_strCode;
    }
    // 国家语言
    public class CFG_Language
    {
        public int m_idx;
        public string m_strName;
    }
    /// <summary>
    /// Has no members; it serves only as a common base type.
    /// </summary>
    public class PopupListBase
    {

    }

    public class TwoCirclesResut
    {
        public Vector2 mv2Point1 = new Vector2();
        public Vector2 mv2Point2 = new Vector2();
        public TwoCirclesType mType;
    }

    public class CFG_RemarkTag
    {
        public RemarkTagType m_Type;            //玩家备注标签
        public int m_R;
        public int m_G;
        public int m_B;
        public string m_TagName;                //标签描述
    }
    public class CFG_Rename
    {
        public int m_Id;        //昵称序号
        public int m_Type;      //昵称类型:1,姓;2,名
        public int m_Cost;      //购买价格
    }

    public class DateEndPreFlop
    {
        public int iCount;      //动画播放的次数
        public float fWaitTime; //延时处理的时间
        public bool bAni;       //是否为等待动画播放后在进行数据的处理
        public int iMsgTime;    //当前数据处理的ID
    }

    public class DateOnDeal
    {
        /// <summary>
        /// Defaults to DEAL_Hold until set.
        /// </summary>
        public DealEnum eumDealTyep=DealEnum.DEAL_Hold; //发牌的类型
        public List<int> lstCards = new List<int>();    //发牌的数据

        public bool bAni;       //是否为等待动画播放后在进行数据的处理
        public int iMsgTime;    //当前数据处理的ID
        public bool bWait;       //是否为等待动画播放后在进行数据的处理
    }
    public class DateInsuranceResult
    {
        public int iPlayerID;       //玩家的DBID
        /// <summary>
        /// Created up front, so it is not null until replaced.
        /// </summary>
        public RoleInfoInRoom mRoleInfo = new RoleInfoInRoom(); //玩家的详细资料

        public int iResult = 0;     //查看结果

        public int iMsgTime;        //当前数据处理的ID
    }

}
