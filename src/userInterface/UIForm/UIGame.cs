using UnityEngine;

public partial class UIGame : UIForm, FriendMgr.Listener, PlayerMain.Listener, RoomMgr.Listener
{

    /// <summary>
    /// Layout values for the table: widget positions, pot and public-card placement, colors for
    /// pot, room info and logo. vPublicCardScale holds a scale factor, not a position.
    /// </summary>
    public struct stPosHV
    {
        public Vector2 vMainPlayer;
        public Vector2 vSpeaker; //广播的坐标
        public Vector2 vRecord; //记分牌的坐标
        public Vector2 vExpression; //表情的坐标
        public Vector2 vStraddle;
        public Vector2 vDelay; //delay
        public Vector2 vPot; //奖池的坐标
        public Vector2 vMainPot; //主池子
        public Vector2 vBasePot;

        public Vector2 vDeskInfo; //牌桌信息
        public Vector2 vBlindInfo; //盲注

        public Vector2 vPublicCard; //公共牌
        public Vector2 vPublicCardScale; // 公共牌放大倍数

        public Color colorPot;
        public Color colorRoomInfo;
        public Color colorLogo;

        public Vector2 vLogo; //Logo

        public Vector2 vMainPlayerChip;

        public Vector2 vInsurance;
        public Vector2 vIsTips;
        public Vector2 vCheckNextPoker;
        public Vector2 vWhoWangCheck;
    };
}
