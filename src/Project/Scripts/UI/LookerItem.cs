/*
 *功能：旁观弹框内容
 */
using UnityEngine;
using System.Collections.Generic;
using GameProtocol;
/// <summary>
/// Shows up to three spectators, each in a fixed slot of head texture, name label and portrait.
/// Slot n is clickable only while its id is not -1.
/// </summary>
public class LookerItem : MonoBehaviour {
	public UITexture spHead1;
	public UILabel lbName1;
    public UIPortraitComponent Portrait1;
	
	public UITexture spHead2;
	public UILabel lbName2;
    public UIPortraitComponent Portrait2;
	
	public UITexture spHead3;
	public UILabel lbName3;
    public UIPortraitComponent Portrait3;

    public UIGame gouigame;

    private int iid1 = -1;
    private int iid2 = -1;
    private int iid3 = -1;

    /// <summary>
    /// Shows the first one, two or three roles in the list and hides any unused slots. A null or
    /// empty list returns before anything changes, so the previous ids and visible slots stay as
    /// they were.
    /// </summary>
    public void SetInfo(List<RoleInfoInRoom> lstrole)
    {
        if (lstrole == null)
        {
            return;
        }

        if(lstrole.Count == 0)
        {
            return;
        }
		
		// Clear all ids first so that a slot left hidden below can never pass a stale player id to
		// OnClickLooker.
		iid1 = -1;
		iid2 = -1;
		iid3 = -1;
		
        if (lstrole.Count == 1)
        {
            iid1 = lstrole[0].id;
			
			spHead1.gameObject.SetActive(true);
			lbName1.gameObject.SetActive(true);
						
			spHead2.gameObject.SetActive(false);
			lbName2.gameObject.SetActive(false);
			
			spHead3.gameObject.SetActive(false);
			lbName3.gameObject.SetActive(false);

            // A portrait is only set when its component is assigned. The head texture and label
            // are still shown and tinted without it.
            if (Portrait1)
            {
                Portrait1.SetPortrait(lstrole[0].icon, true);
            }

            lbName1.text = lstrole[0].name;

            // A non-null remark name for this player replaces the name from the room info.
            string str = Singleton<FriendMgr>.Instance.GetRemarkNameByPlayerID(iid1);
            if (str != null)
	         {
                lbName1.text = str;
	         }


            // The local player always gets the "me" colour, even when marked outside. Other
            // players who are outside are greyed out.
            if (lstrole[0].id == AvatarUtility.GetPlayerID())
            {
                spHead1.color = Color.white;
                lbName1.color = RecordView.colorMe;
            }
            else if (lstrole[0].role_where == RoleWhere.RoleWhere_OutSide)
            {
                spHead1.color = Color.gray;
                lbName1.color = Color.gray;
            }
            else
            {
                spHead1.color = Color.white;
                lbName1.color = RecordView.colorOther;
            }
        }
        else if (lstrole.Count == 2)
        {
			iid1 = lstrole[0].id;
            iid2 = lstrole[1].id;
			
			spHead1.gameObject.SetActive(true);
			lbName1.gameObject.SetActive(true);
			
			spHead2.gameObject.SetActive(true);
			lbName2.gameObject.SetActive(true);
			
			spHead3.gameObject.SetActive(false);
			lbName3.gameObject.SetActive(false);
            if (Portrait1)
            {
                Portrait1.SetPortrait(lstrole[0].icon, true);
            }
            lbName1.text = lstrole[0].name;

            string str1 = Singleton<FriendMgr>.Instance.GetRemarkNameByPlayerID(iid1);
			if (str1 != null)
			{
				 lbName1.text = str1;
			}
            if (Portrait2)
            {
                Portrait2.SetPortrait(lstrole[1].icon, true);
            }
            lbName2.text = lstrole[1].name;

            str1 = Singleton<FriendMgr>.Instance.GetRemarkNameByPlayerID(iid2);
			if (str1 != null)
			{
				 lbName2.text = str1;
			}

			 if (lstrole[0].id == AvatarUtility.GetPlayerID())
            {
                spHead1.color = Color.white;
                lbName1.color = RecordView.colorMe;
            }
            else if (lstrole[0].role_where == RoleWhere.RoleWhere_OutSide)
            {
                spHead1.color = Color.gray;
                lbName1.color = Color.gray;
            }
            else
            {
                spHead1.color = Color.white;
                lbName1.color = RecordView.colorOther;
            }
			
			if (lstrole[1].id == AvatarUtility.GetPlayerID())
            {
                spHead2.color = Color.white;
                lbName2.color = RecordView.colorMe;
            }
            else if (lstrole[1].role_where == RoleWhere.RoleWhere_OutSide)
            {
                spHead2.color = Color.gray;
                lbName2.color = Color.gray;
            }
            else
            {
                spHead2.color = Color.white;
                lbName2.color = RecordView.colorOther;
            }
        }
        else if (lstrole.Count == 3)
        {
			iid1 = lstrole[0].id;
            iid2 = lstrole[1].id;
			iid3 = lstrole[2].id;
			
			spHead1.gameObject.SetActive(true);
			lbName1.gameObject.SetActive(true);
			
			spHead2.gameObject.SetActive(true);
			lbName2.gameObject.SetActive(true);
			
			spHead3.gameObject.SetActive(true);
			lbName3.gameObject.SetActive(true);
            if (Portrait1)
            {
                Portrait1.SetPortrait(lstrole[0].icon, true);
            }
            lbName1.text = lstrole[0].name;

            string str2 = Singleton<FriendMgr>.Instance.GetRemarkNameByPlayerID(iid1);
			if (str2 != null)
			{
				 lbName1.text = str2;
			}

            if (Portrait2)
            {
                Portrait2.SetPortrait(lstrole[1].icon, true);
            }
            lbName2.text = lstrole[1].name;
            str2 = Singleton<FriendMgr>.Instance.GetRemarkNameByPlayerID(iid2);
			if (str2 != null)
			{
				 lbName2.text = str2;
			}

            if (Portrait3)
            {
                Portrait3.SetPortrait(lstrole[2].icon, true);
            }
            lbName3.text = lstrole[2].name;
            str2 = Singleton<FriendMgr>.Instance.GetRemarkNameByPlayerID(iid3);
			if (str2 != null)
			{
				 lbName3.text = str2;
			}

			 if (lstrole[0].id == AvatarUtility.GetPlayerID())
            {
                spHead1.color = Color.white;
                lbName1.color = RecordView.colorMe;
            }
            else if (lstrole[0].role_where == RoleWhere.RoleWhere_OutSide)
            {
                spHead1.color = Color.gray;
                lbName1.color = Color.gray;
            }
            else
            {
                spHead1.color = Color.white;
                lbName1.color = RecordView.colorOther;
            }
			
			if (lstrole[1].id == AvatarUtility.GetPlayerID())
            {
                spHead2.color = Color.white;
                lbName2.color = RecordView.colorMe;
            }
            else if (lstrole[1].role_where == RoleWhere.RoleWhere_OutSide)
            {
                spHead2.color = Color.gray;
                lbName2.color = Color.gray;
            }
            else
            {
                spHead2.color = Color.white;
                lbName2.color = RecordView.colorOther;
            }
			
			if (lstrole[2].id == AvatarUtility.GetPlayerID())
            {
                spHead3.color = Color.white;
                lbName3.color = RecordView.colorMe;
            }
            else if (lstrole[2].role_where == RoleWhere.RoleWhere_OutSide)
            {
                spHead3.color = Color.gray;
                lbName3.color = Color.gray;
            }
            else
            {
                spHead3.color = Color.white;
                lbName3.color = RecordView.colorOther;
            }
        }
    }

    /// <summary>
    /// Does nothing for an empty slot (id -1) or when no game UI is assigned.
    /// </summary>
    public void OnClick1()
    {
        if (iid1 == -1)
        {
            return;
        }
        if (gouigame == null)
        {
            return;
        }
        gouigame.OnClickLooker(iid1);
    }

    public void OnClick2()
    {
        if (iid2 == -1)
        {
            return;
        }
        if (gouigame == null)
        {
            return;
        }
        gouigame.OnClickLooker(iid2);
    }

    public void OnClick3()
    {
        if (iid3 == -1)
        {
            return;
        }
        if (gouigame == null)
        {
            return;
        }
        gouigame.OnClickLooker(iid3);
    }
}
