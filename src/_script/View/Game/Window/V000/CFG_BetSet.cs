using System.Collections.Generic;
using UnityEngine;
using GameProtocol;

namespace CfgDef
{
    // 逐个包含配置表 
    // 游戏基础配表4个
    public class CFG_BetSet      //局型
    {
         /// <summary>
         /// Plain data rows. None of these config classes check their fields, and int fields start
         /// at 0.
         /// </summary>
         public int idx;          //index
         public int m_SmallBlind; //小盲注
         public int m_BigBlind;   //大盲注
         public int m_MinTotalBlind; //入场手数   
         public int m_ServiceCharge; //入场服务费
     };
    public class CFG_RoomSet
    {
         public int m_SetType;      //配置类型
         public int m_SetNum;       //配置数量
    };
    public class CFG_PlayerLocation    //桌子坐标配置
    {
        /// <summary>
        /// Vector2 fields are structs and start at (0, 0), never null.
        /// </summary>
        public int         m_DeskType;
        public int         m_idx;
        public Vector2     m_DealerLocation;
        public Vector2     m_HanderPockerLocation;
        public Vector2     m_PlayerRaiseLocation;
        public Vector2     m_PlayerInfo;
        public Vector2     m_HanderDlind;
        public int         m_RaiseDir;
    };
    public class CFG_BuyBlindCost        // 买入手数对应的价格表
    {
        public int m_BuyNum;
        public int m_BuyCost;
    };
    // 返回给逻辑层的数据结构
    public class ClientRoomInfo
    {
        public int m_RoomID;
        public int m_RoomShowID;

        /// <summary>
        /// There is no constructor, so the protocol references and the player list stay null until
        /// assigned.
        /// </summary>
        public GameProtocol.RoomBaseInfo m_RoomBaseInfo;
        public GameProtocol.PotInfo m_RoomPotInfo;
        public GameProtocol.RoomOptions m_RoomSetInfo;
        public List<RoleInfoInRoom> m_RoomPlayersInfoList;            //参与游戏玩家列表 属性要抽取公共的
        public GameProtocol.PosInfo m_RoomPosInfo;
        public GameProtocol.GameInfo m_RoomGameInfo;
    };
    //商场配置表
    public class CFG_Shop
    {
        public int              m_ID;
        public int              m_Shop;             //1为钻石用的商城，2为游戏币用的商城，3为筹码用购买
        public int              m_Type;
        public int              m_status;           //0不显示1为推荐商品
        public string       m_Icon;
        public string       m_Name;
        public string       m_Brief;
        public int              m_Cost;
        public int              m_Time;            //多少分钟
        public int              m_Counter1;
        public int              m_C1_A;
        public int              m_Counter2;
        public int              m_C2_A;
        public int              m_Counter3;
        public int              m_C3_A;
        public int              m_Counter4;
        public int              m_C4_A;
    }
    
    //充值表
    public class CFG_Charge
    {
        public int              m_ID;
        public string       m_Icon;      //图片地址
        public string       m_Name;      //名字
        public string       m_Brief;     //简介
        public string       m_Price;     //价格
        public int              m_Diamond;   //钻石数
        public int              m_Counter1;   //赠送数量
        public int              m_C1_A;
        public int              m_Counter2;   //赠送数量
        public int              m_C2_A;
        public int              m_Counter3;   //赠送数量
        public int              m_C3_A;
    }
    /// <summary>
    /// VIP卡图片
    /// </summary>
    public class CFG_VipCardPic
    {
        /// <summary>
        /// VIP等级
        /// </summary>
        public int m_nVipLevel;
        /// <summary>
        /// 图片名称
        /// </summary>
        public string m_strPicName;
    };

    
    // 城市表
    public class CFG_City
    {
        public int m_ID;
        public int m_Level;
        public int m_Type;
        public int m_MotherID;
        public string m_Name;
        public int m_Limit;
    }

    public class CFG_ReView
    {
        public int m_ServerTime;
        public int m_TotalBet;
        public int m_Insurance;
        public int m_JackPot;
        public int m_IsOmhaGame;
        /// <summary>
        /// The constructor creates both lists, so readers can iterate or Add without null checks.
        /// </summary>
        public List<int> m_CommunityPockers;
        public List<CFG_ReRoleInfo> m_lstAllRoleInfo;

        public CFG_ReView()
        {
            m_ServerTime = 0;
            m_TotalBet = 0;
            m_Insurance = 0;
            m_JackPot = 0;
            m_IsOmhaGame = 0;
            m_CommunityPockers = new List<int>();
            m_lstAllRoleInfo = new List<CFG_ReRoleInfo>();
        }
    };
    public class CFG_ReRoleInfo
    {
        public string m_RoleName;
        public string m_CardType;
        public int m_WinNum;
        public List<int> m_lstCard;
        public int m_RoleId;
        public int m_Head;
        public int m_isFold;
        public int m_isShowPoker;
        public int m_iBuyInsurance;
        public int m_iPayNum;//赔付
        public int m_iDeuceSevenNum;
        /// <summary>
        /// Strings start empty rather than null and the card list is created. m_Head is left at its
        /// default 0.
        /// </summary>
        public CFG_ReRoleInfo()
        {
            m_RoleName = string.Empty;
            m_CardType = string.Empty;
            m_WinNum = 0;
            m_lstCard = new List<int>();
            m_RoleId = 0;
            m_isFold = 0;
            m_isShowPoker = 0;
            m_iBuyInsurance = 0;
            m_iPayNum = 0;
            m_iDeuceSevenNum = 0;
        }
    };
    public class CFG_ResCode
    {
        public int m_Id;
        public int m_Type;
        /// <summary>
        /// m_Msg starts as an empty string, never null.
        /// </summary>
        public string m_Msg = string.Empty;
    }
    public class CFG_Delay
    {
        public int m_Times;
        public int m_Type;
        public int m_Cost;
        public int m_ICoust;
    }
    //表情
    public class CFG_Expression
    {
        public int m_Idx;
        public string m_Icon = string.Empty;
        public int m_Times;
        public int m_Framerate;
        public string m_AtlsName = string.Empty; 
    }
    //奥马哈三张发牌规则
    public class CFG_MoreCard
    {
        public int m_iSB;
        public int m_iCostType;
        public int m_iFlop;
        public int m_iTurn;
        public int m_iRiver;
    }
    public class CFG_Action
    {
        public int m_idx;
        public string m_Name = string.Empty;
        public string m_Action = string.Empty;
        public int m_Type;
        public int m_Cost;
        public int m_Num;
        public int m_Frame;
        /// <summary>
        /// Scales start at 1.0, unlike the other numeric fields, which start at 0.
        /// </summary>
        public float m_Scale1 = 1.0f;
        public float m_Scale2 = 1.0f;
    }
    //生涯表
    public class CFG_Career
    {
        public int m_idx;
        public int m_hands;
        public int m_gold;
        public int m_diamond;
        public string m_title = string.Empty;
        public string m_desc = string.Empty;
        public string m_message = string.Empty;
    }
    //房间变化
    public class CFG_DelayGame
    {
        public int m_SB;
        public int m_Minutes;
        /// <summary>
        /// Starts as an empty array, so Length is 0 rather than a null reference.
        /// </summary>
        public int[] m_Cost = new int[0];
    }
    /// <summary>
    /// 房间权限表
    /// </summary>
    public class CFG_Promission
    {
        public int m_SB;
        public bool m_bRoomNum;
        public bool m_bMinCarry;
        public bool m_bMaxCarry;
        public bool m_bMaxBuy;
        public bool m_bAnte;
        public bool m_bStraddle;
        public bool m_bIP;
        public bool m_bGPS;
        public bool m_27Play;
        public bool m_bPause;
        public bool m_bBanRoomSpeak;
        public bool m_bLock;
        public bool m_bBlackList;
        public bool m_bKick;
        public bool m_bSetMaxBuy;
        public bool m_bBanSitdown;
        public bool m_bBanSpeak;
    }
    /// <summary>
    /// 牌局记录
    /// </summary>
    public class RoomNoteMessage
    {
        public int m_iRommid;       //房间ID
        public int m_iRoomNum;      //房间号
        public string m_strRoomName = string.Empty; //房间名字
        public int m_iMessageType;  //消息类型
        /// <summary>
        /// Starts at -2, not 0, so an unset value is distinguishable from 0.
        /// </summary>
        public int m_iNewMax = -2;      //新的带入上限
        public string m_strInfo = string.Empty;      //信息提示
        public string m_strResult = string.Empty;    //结果
        public string m_strNewMax = string.Empty;    //新带入上限
        public int m_iMsgTime;      //时间
    }
    public class CreaterTask
    {
         public int m_iTaskID;          //任务ID
         public int m_iRoomID;          //房间ID
         public string m_strRoomName = string.Empty;      //房间名字
         public int m_iTaskType;        //任务类型
         public int m_iRoleID;          //申请角色ID
         public string m_strRoleName = string.Empty;      //申请角色名字
         public int m_iRoleHead;        //申请角色头像
         public string  m_strApplyMsg = string.Empty;        //申请备注
         public int m_iApplyMax;        //申请带入上限
         public int m_iCurMax;          //当前带入上限
         public int m_iCurBuy;          //当前买入
         public int m_iResult;          //操作结果   -1 拒绝 1 同意
         public int m_iMsgTime;         // 时间
    }
    public class CardTypeTips
    {
        public string m_strTypeName = string.Empty;  //牌型名称
        public long m_iPokersValue = 0;       //牌的大小
        /// <summary>
        /// Both lists are created up front and start empty.
        /// </summary>
        public List<int> m_lstCardIdx = new List<int>();
        public int  m_iPosid;          //玩家ID
        public List<Poker> m_lstChooseCard = new List<Poker>();  //用来显示选牌动画（card的UiModel，用来显示动画）
    };
    public class EndDate
    {
        public bool isShowAni;
        public bool isWait;
        /// <summary>
        /// The result list is created up front and starts empty.
        /// </summary>
        public List<GameProtocol.SettltNode> result = new List<GameProtocol.SettltNode>();
    };
    public class PosAndBet
    {
        public int m_iPosID;        //玩家ID
        public int m_iPosBet;       //玩家下注
    };
    
    
    /// <summary>
    /// 个人排行榜数据
    /// </summary>
    public class RankRoleDate
    {
        public int m_iRoleID;           //玩家ID
        public string m_strName = string.Empty;         //玩家名字
        public int m_iRank;             //排名
        public int m_iIcon;             //玩家头像
    }
    /// <summary>
    /// 俱乐部排行榜数据
    /// </summary>
    public class RankClubDate
    {
        public int m_iClubID;           //俱乐部ID
        public string m_strName = string.Empty;         //俱乐部名字
        public int m_iRank;             //排名
        public int m_iIcon;             //俱乐部头像
    }
    /// <summary>
    /// 附近的人数据
    /// </summary>
    public class NearRoleDate
    {
        public int m_iRoleID;       //玩家ID
        public string m_strName = string.Empty;     //玩家名字
        /// <summary>
        /// Defaults to true until set.
        /// </summary>
        public bool m_bMale = true;     //玩家性别    true 男   false  女
        public int m_iIcon;         //玩家头像
        public int m_iDistance;     //距离
        public string m_strSign = string.Empty;     //个性签名
    }
    /// <summary>
    /// 附近的房间数据
    /// </summary>
    public class NearGameDate
    {
        /// <summary>
        /// IDs, times and blinds start at -1 rather than 0 until filled. The icons, seat counts,
        /// m_iBeginTime and m_iDistance start at 0.
        /// </summary>
        public int m_iRoomID = -1;      //房间ID
        public int m_iCreateID = -1;    //创建者ID
        public string m_strCName = string.Empty;    //创建者名字
        public int m_iClubID = -1;      //俱乐部ID
        public string m_strClubName = string.Empty;     //俱乐部名字
        public int m_iClubIcon;         //俱乐部头像
        public int m_iCIcon;        // 创建者头像
        public int m_iinvitation = -1;  //是否需要邀请
        public int m_iTime = -1;    //游戏时间
        public int m_iBeginTime;    //开始时间
        public int m_iPosNum ; //总坐数
        public int m_iSitNum;   //已入座数
        public string m_strRoomName = string.Empty;     //房间名
        public int m_isb = -1;      //小盲
        public int m_ibb = -1;      //大盲
        public int m_iDistance;     //距离
    }
    /// <summary>
    /// 附近的俱乐部数据
    /// </summary>
    public class NearClubDate
    {
        public int m_iClubID;       //俱乐部ID
        public int m_iClubIcon;     //俱乐部头像
        public string m_strClubName = string.Empty;     //俱乐部名字
        public int m_iCurNum;       //当前人数
        public int m_iClubLevel;    //俱乐部等级
        public int m_iClubCity;     //俱乐部城市
        public int m_iCreateID;     //俱乐部创建者ID
        public int m_iDistance;     //距离
    }
    /// <summary>
    /// 赔率信息
    /// </summary>
    public class CFG_Odds
    {
        public int m_iNum;          //数量
        public float m_fPay;        //德州赔率
        public float m_fOmhaPay;    //奥马哈赔率
    }
    public class EveryPotBetAndPosID
    {
        public int m_iBet;
        public List<int> lstPosID = new List<int>();
        /// <summary>
        /// The field initializer already creates lstPosID. The constructor replaces it with another
        /// empty list, so a new instance always starts empty.
        /// </summary>
        public EveryPotBetAndPosID()
        {
            m_iBet = 0;
            lstPosID = new List<int>();
            lstPosID.Clear();
        }
        /// <summary>
        /// Keeps the same list instance, so anyone holding lstPosID sees it emptied.
        /// </summary>
        public void ClearDate()
        {
            m_iBet = 0;
            lstPosID.Clear();
        }
    };
    public class OperEventInfo
    {
        public bool isMainRole;     //是否是主角操作
        public bool isDelay;        //有没有延时选择
    };
}
