using System.Collections.Generic;
using CfgDef;
using GameProtocol;
using UnityEngine;

/// <summary>
/// Holds the friend entries, the player's remarks (note text and tag), remark requests that still
/// wait for a server reply, and the per-room chat listen lists. ClearData resets all of these
/// together.
/// </summary>
public class FriendMgr : Singleton<FriendMgr>
{
    /// <summary>
    /// Index entries for the friend list, in display order: two symbol entries ahead of A to Z, 28
    /// in all. UIFrends_List builds one filter item per entry in this order.
    /// </summary>
    public static string[] A_Z = new string[] { "↑", "#", "A", "B", "C", "D", "E", "F", "G", "H", "I", "J", "K", "L", "M", "N", "O", "P", "Q", "R", "S", "T", "U", "V", "W", "X", "Y", "Z" };

    #region 搭子头像以及昵称数据逻辑部分
    /// <summary>
    /// Keyed by FrendBaseInfo.id, so an entry's id must not change while it is stored here.
    /// </summary>
    private Dictionary<int, FrendBaseInfo> Frends_List = new Dictionary<int, FrendBaseInfo>();

    /// <summary>
    /// Returns the live dictionary, not a copy. Adding or removing friends while a caller is
    /// iterating it throws InvalidOperationException.
    /// </summary>
    public Dictionary<int, FrendBaseInfo> GetFrendsList()
    {
        return Frends_List;
    }

    /// <summary>
    /// The first entry for an id wins, and a later add with the same id is ignored. Use
    /// UpdateFrendData to replace an entry.
    /// </summary>
    public void addFrend(FrendBaseInfo info)
    {
        if (!Frends_List.ContainsKey(info.id))
        {
            Frends_List.Add(info.id, info);
        }
    }

    public void RemoveFrend(int _id)
    {
        if (Frends_List.ContainsKey(_id))
        {
            Frends_List.Remove(_id);
        }
    }

    /// <summary>
    /// Returns null for an unknown id.
    /// </summary>
    public FrendBaseInfo GetCurFrendInfo(int _id)
    {
        FrendBaseInfo info = null;
        Frends_List.TryGetValue(_id, out info);
        return info;
    }

    /// <summary>
    /// Replaces only an existing entry. An unknown id is ignored, not added.
    /// </summary>
    public void UpdateFrendData(FrendBaseInfo Frend_info)
    {
        if (Frends_List.ContainsKey(Frend_info.id))
        {
            Frends_List[Frend_info.id] = Frend_info;
        }
    }

    public void ClearAllFrendsData()
    {
        Frends_List.Clear();
    }
    #endregion

    #region 备注数据
    /// <summary>
    /// 玩家id与备注及分类的映射表, 本地保存
    /// </summary>
    private Dictionary<int, Remarks> m_MappingPlayerIdName = new Dictionary<int, Remarks>();

    /// <summary>
    /// Remarks sent to the server that have no reply yet. OnRemarkSuccess and OnRemarkFaild take
    /// entries out by role_id.
    /// </summary>
    private List<Remarks> m_lstTempRemarks = new List<Remarks>();

    /// <summary>
    /// 所有已备注玩家的映射表 角色ID - Remarks
    /// </summary>
    public Dictionary<int, Remarks> GetMappingRemarks()
    {
        return m_MappingPlayerIdName;
    }

    #endregion
    #region 监听玩家聊天

    /// <summary>
    /// 房间号和要监听的玩家ID的清单<房间号，<玩家列表>>
    /// </summary>
    private Dictionary<int, List<int>> m_DaPlayerListen = new Dictionary<int, List<int>>();


    /// <summary>
    /// Tag names written into ConfTagColor by InitRemarksTag or UpdateRemarksTag are not reset
    /// here.
    /// </summary>
    public void ClearData()
    {
        lstListener.Clear();
        m_MappingPlayerIdName.Clear();
        m_DaPlayerListen.Clear();
        m_lstTempRemarks.Clear();
        ClearAllFrendsData();
    }

    /// <summary>
    /// 监听，用于界面显示列表，需要添加删除机制
    /// </summary>
    public List<Listener> lstListener = new List<Listener>();

    public interface Listener
    {
        /// <summary>
        /// 显示玩家详细信息
        /// </summary>
        /// <param name="mrole">获取的玩家数据</param>
        void OnShowOtherRoleInfo(RoleInfo mrole);

        /// <summary>
        /// 备注成功
        /// </summary>
        /// <param name="iPlayerID">角色ID</param>
        /// <param name="strRemark">备注名</param> 
        /// <param name="reTag">玩家标签信息</param> 
        void ChanagePlayerRemark(int iPlayerID, string strRemark, RemarkTagType reTag);
    }

    /// <summary>
    /// 系统登陆成功后的初始化角色备注信息
    /// </summary>
    public void InitFriendList(List<Remarks> remarks)
    {
        // A null or empty list leaves the stored remarks and the pending requests untouched.
        if (remarks == null || remarks.Count == 0)
        {
            return;
        }

        foreach (Remarks vip in remarks)
        {
            // If the list has several entries for the same role_id, the last one is kept.
            AddMsgMapping(vip.role_id, vip);
        }

        // Pending requests are dropped after the full load. A reply arriving later finds no
        // pending entry and is ignored.
        m_lstTempRemarks.Clear();
    }

    /// <summary>
    /// 系统登陆成功后的初始化角色备注分类名称信息
    /// </summary>
    public void InitRemarksTag(List<RemarksTag> tags)
    {
        if (tags == null || tags.Count == 0)
        {
            return;
        }

        foreach (RemarksTag tag in tags)
        {
            ///跟新默认角色备注分类的名称
            CFG_RemarkTag reTag = ConfTagColor.Instance.GetRemarkTag((RemarkTagType)tag.tag_id);
            if (reTag != null)
            {
                reTag.m_TagName = tag.tag_name;
            }
        }
    }

    /// <summary>
    /// 玩家更改了自己角色备注分类的名称(客户端跟新)
    /// </summary>
    /// <param name="res">res</param>
    public void UpdateRemarksTag(SetRemarksTag_Res res)
    {
        ///跟新角色备注分类的名称
        CFG_RemarkTag reTag = ConfTagColor.Instance.GetRemarkTag((RemarkTagType)res.tag_id);
        // Same rule as InitRemarksTag: an unknown tag_id changes nothing.
        if (reTag != null)
        {
            reTag.m_TagName = res.tag_name;
        }
    }

    /// <summary>
    /// 根据玩家的ID ，找备注
    /// </summary>
    public Remarks GetRemarkByPlayerID(int idx)
    {
        // Null when the player has no stored remark.
        Remarks remark = null;
        if (m_MappingPlayerIdName.ContainsKey(idx))
        {
            remark = m_MappingPlayerIdName[idx];
        }
        return remark;
    }

    /// <summary>
    /// 根据玩家的ID ，找备注名
    /// </summary>
    public string GetRemarkNameByPlayerID(int idx)
    {
        // 赋默认值无备注
        string strRemarkName = null;
        // Null both when there is no remark and when the remark text is empty, even if the remark
        // still has a tag.
        if (m_MappingPlayerIdName.ContainsKey(idx))
        {
            Remarks remark = m_MappingPlayerIdName[idx];
            if (remark != null)
            {
                if (!string.IsNullOrEmpty(remark.remarks))
                {
                    strRemarkName = remark.remarks;
                }
            }

        }
        return strRemarkName;
    }

    /// <summary>
    /// 根据玩家的ID ，找备注分类
    /// </summary>
    public RemarkTagType GetRemarkTagByPlayerID(int idx)
    {
        // 赋默认值无备注
        RemarkTagType rType = RemarkTagType.NONE;
        // NONE for an unknown player. A stored tag_id is cast as it stands, with no range check.
        if (m_MappingPlayerIdName.ContainsKey(idx))
        {
            Remarks remark = m_MappingPlayerIdName[idx];
            if (remark != null)
            {
                rType = (RemarkTagType)remark.tag_id;
            }
        }
        return rType;
    }


    /// <summary>
    /// 备注成功
    /// </summary>
    /// <param name="iPlayerID">RoleID</param>
    public void OnRemarkSuccess(int iPlayerID)
    {
        // A reply with no pending request is ignored.
        if (m_lstTempRemarks == null || m_lstTempRemarks.Count == 0)
        {
            return;
        }

        Remarks remark = null;
        // Only the first pending entry for the role is taken. With several requests pending for
        // one player, each reply consumes the oldest one, because the list keeps insertion order.
        foreach (var vip in m_lstTempRemarks)
        {
            if (vip.role_id == iPlayerID)
            {
                remark = vip;
                break;
            }
        }

        if (remark != null)
        {
            m_lstTempRemarks.Remove(remark);
            // The old mapping is removed first. A remark whose text is empty and whose tag_id is 0
            // therefore clears the player's remark instead of being stored.
            if (m_MappingPlayerIdName.ContainsKey(remark.role_id))
            {
                m_MappingPlayerIdName.Remove(remark.role_id);
            }
            if (remark.remarks != string.Empty || remark.tag_id != 0)
            {
                AddMsgMapping(remark.role_id, remark);
            }

            // Listeners are notified after the map is updated, so they read the new state; they
            // are also notified when the remark was cleared. A listener must not add or remove
            // listeners inside the callback, or the foreach throws.
            foreach (Listener lsn in lstListener)
            {
                if (lsn != null)
                {
                    lsn.ChanagePlayerRemark(remark.role_id, remark.remarks, (RemarkTagType)remark.tag_id);
                }
            }

            // Finds only an active UIRemarks, so the count is refreshed only when that view is
            // open.
            UIRemarks urk = GameObject.FindObjectOfType<UIRemarks>();
            if (urk)
            {
                urk.UpdateRemarksNum();
            }
        }
    }

    /// <summary>
    /// 备注失败
    /// </summary>
    /// <param name="iPlayerID">roleID</param>
    public void OnRemarkFaild(int iPlayerID)
    {
        // On failure only the pending entry is dropped; the stored remark stays as it was.
        if (m_lstTempRemarks == null || m_lstTempRemarks.Count == 0)
        {
            return;
        }

        Remarks remark = null;
        foreach (var vip in m_lstTempRemarks)
        {
            if (vip.role_id == iPlayerID)
            {
                remark = vip;
                break;
            }
        }

        if (remark != null)
        {
            m_lstTempRemarks.Remove(remark);
        }
    }

    /// <summary>
    /// 请求备注后先放到临时列表里，服务器回应后修改内存再清除临时内存
    /// </summary>
    /// <param name="mremarks">待服务器确认的备注信息</param>
    public void AddLocalList(Remarks mremarks)
    {
        // Call this before sending the request, or the reply finds nothing to apply. Null is
        // ignored; duplicates for one player are kept and consumed one per reply.
        if (mremarks == null)
        {
            return;
        }

        if (m_lstTempRemarks == null)
        {
            m_lstTempRemarks = new List<Remarks>();
        }

        m_lstTempRemarks.Add(mremarks);
    }

    /// <summary>
    /// 备注的新数据添加到本地，已有旧数据则替换
    /// </summary>
    private void AddMsgMapping(int iPlayerID, Remarks remark)
    {
        // A null remark leaves any existing remark in place.
        if (remark == null)
        {
            return;
        }

        // 存本地
        if (m_MappingPlayerIdName.ContainsKey(iPlayerID))
        {
            m_MappingPlayerIdName.Remove(iPlayerID);
        }

        m_MappingPlayerIdName.Add(iPlayerID, remark);
    }

    #endregion

    #region 玩家聊天监听

    /// <summary>
    /// 加入监听状态
    /// </summary>
    /// <param name="iRoomID">房间ID</param>
    /// <param name="iPalyerID">监听的玩家ID</param>
    public void AddRoomListenStatus(int iRoomID, int iPalyerID)
    {
        if (m_DaPlayerListen == null)
        {
            m_DaPlayerListen = new Dictionary<int, List<int>>();
            m_DaPlayerListen.Clear();
        }

        // Each room's player ids stay unique: removing before adding moves an existing id to the
        // end instead of duplicating it.
        if (m_DaPlayerListen.ContainsKey(iRoomID))
        {
            List<int> tmp = m_DaPlayerListen[iRoomID];
            tmp.Remove(iPalyerID);
            tmp.Add(iPalyerID);
        }
        else
        {
            List<int> tmp = new List<int>();
            tmp.Clear();
            tmp.Add(iPalyerID);
            m_DaPlayerListen.Add(iRoomID, tmp);
        }
    }

    /// <summary>
    /// 去除监听状态
    /// </summary>
    /// <param name="iRoomID">房间ID</param>
    /// <param name="iPlayerID">玩家ID</param>
    public void RemoveRoomListenStatus(int iRoomID, int iPlayerID)
    {
        // An unknown room is a no-op. A room whose list becomes empty keeps its key until
        // RemoveRoomListenList.
        if (m_DaPlayerListen == null || !m_DaPlayerListen.ContainsKey(iRoomID))
        {
            return;
        }
        List<int> tmp = m_DaPlayerListen[iRoomID];
        tmp.Remove(iPlayerID);
    }

    /// <summary>
    /// 查询一个玩家是否可以监听
    /// </summary>
    public bool GetCanListenPlayerSound(int iRoomID, int iPlayerID)
    {
        // False for an unknown room or a player not in that room's list.
        bool Result = false;
        if (m_DaPlayerListen == null || !m_DaPlayerListen.ContainsKey(iRoomID))
        {
            return Result;
        }

        List<int> tmp = m_DaPlayerListen[iRoomID];
        if (tmp.Count > 0)
        {
            for (int i = 0; i < tmp.Count; i++)
            {
                if (tmp[i] == iPlayerID)
                {
                    Result = true;
                    break;
                }
            }
        }
        return Result;
    }

    /// <summary>
    /// 去除一个已经解散的房间监听状态
    /// </summary>
    public void RemoveRoomListenList(int iRoomID)
    {
        if (m_DaPlayerListen == null)
        {
            return;
        }

        if (m_DaPlayerListen.ContainsKey(iRoomID))
        {
            m_DaPlayerListen.Remove(iRoomID);
        }
    }
    #endregion

    /// <summary>
    /// 添加界面显示列表在玩家下载的时候
    /// </summary>
    public void AddListener(Listener lsn)
    {
        // A duplicate listener is ignored. A null listener can be added and is skipped when events
        // are dispatched.
        if (!lstListener.Contains(lsn))
        {
            lstListener.Add(lsn);
        }
    }
    /// <summary>
    /// 检查是否已经添加
    /// </summary>
    public bool IsHaveListener(Listener lsn)
    {
        return lstListener.Contains(lsn);
    }

    /// <summary>
    /// 删除界面显示列表在玩家下载的时候
    /// </summary>
    public void RemoveListener(Listener lsn)
    {
        lstListener.Remove(lsn);
    }

    /// <summary>
    /// 接收其他人的信息显示玩家信息界面用
    /// </summary> 
    /// <param name="mrole">对方玩家信息</param>
    public void OnGetOtherRoleInfo(RoleInfo mrole)
    {
        // Same rule as remark callbacks: listeners must not change lstListener during this
        // callback.
        foreach (Listener lsn in lstListener)
        {
            if (lsn != null)
            {
                lsn.OnShowOtherRoleInfo(mrole);
            }
        }
    }
}
