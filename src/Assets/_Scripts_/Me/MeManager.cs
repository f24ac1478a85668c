using System;
using System.Collections.Generic;
using GameProtocol;
using UnityEngine;

public class MeManager
{
    public static MeManager Instance { get; private set; }
    public UIMeTypeEnum OldMeType = UIMeTypeEnum.News;
    public UIMeTypeEnum CurMeType = UIMeTypeEnum.News;
    //动态信息
    private List<ClubNoticeMsg> MineMsg = new List<ClubNoticeMsg>();
    //未处理信息
    private MineNewsMsg MineNews = new MineNewsMsg();
    /// <summary>
    /// Creates the single instance on first call; later calls return the same object. Instance
    /// stays null until this runs, and AddMineMsg and UIMe read it directly.
    /// </summary>
    public static MeManager CreateMeManager()
    {
        if (Instance == null)
        {
            Instance = new MeManager();
        }
        return Instance;
    }
    public List<ClubNoticeMsg> GetMineMsgLists()
    {
        return MineMsg;
    }
    public void AddMineMsg(ClubNoticeMsg mineMsg)
    {
        if (Singleton<GameAudio>.Instance.bMsgTipsOn && !UIFormManager.IsActive<UIGame>())
        {
            PubAudioPlayer.SoundPlay("infos", PubAudioPlayer.ePubAudioType.ui2);
        }
        // The unread count rises on every call, even for a duplicate share notice that is not
        // stored, so it can exceed the list length.
        Instance.GetMineNews().Admin_num++;//先更新未读数量
        bool bShare = false;
        // A share notice is a duplicate when type, extinfo and club_id all match a stored one.
        // Other types are always appended.
        if (mineMsg.type == ClubNoticeType.SHARE_SNG_HAND_TO_CLUB)
        {
            foreach (ClubNoticeMsg it in this.MineMsg)
            {
                if (it.type == mineMsg.type && it.extinfo == mineMsg.extinfo && it.club_id == mineMsg.club_id)
                {
                    bShare = true;
                }
            }
        }
        if (!bShare)
        {
            MineMsg.Add(mineMsg);
        }
        UILobby mLobby = UnityEngine.Object.FindObjectOfType(typeof(UILobby)) as UILobby;
        if ((UnityEngine.Object)mLobby)
        {
            mLobby.UpdateMineNews();//更新主界面消息红点
        }
        UISubMe mSubMe = UnityEngine.Object.FindObjectOfType(typeof(UISubMe)) as UISubMe;
        if ((UnityEngine.Object)mSubMe)
        {
            mSubMe.UpdateAdminNewsNum();
        }
    }
    public void Clear()
    {
        MineMsg.Clear();
        // A new object replaces the old one, so references taken earlier from GetMineNews stop
        // tracking the count.
        MineNews = new MineNewsMsg();
    }
    public MineNewsMsg GetMineNews()
    {
        return MineNews;
    }
}
