using UnityEngine;
using GameProtocol;

public class UIMe_JoinClub : MonoBehaviour
{
    // 确认加入
    public void ConfirmJoinClub()
    {
    }

    // 进入好友俱乐部界面
    public void OnClickFriendClub()
    {
    }

    // 进入查找界面
    public void OnClickFindClub()
    {
        // Resets the city level before the club form opens, so the join page does not start from
        // an earlier selection.
        Singleton<ConfCity>.Instance.CurLevel = 0;
        UIClub uiClub = (UIClub)UIFormManager.OpenForm<UIClub>(UILayerType.LATER_UP, UIForm.ShowHideDirection.right_in, UIForm.ShowHideDirection.none, UIAnchorType.CENTER, true, null, true);
        uiClub._ReShowClubUI(UITypeEnum.Club_Join);
        // Marks the join page as reached from the new-player flow. OnClickFinish clears the flag
        // again.
        UIClub_Join.SetCallFromNewPlayer(true);
    }

    // 点击完成按钮
    public void OnClickFinish()
    {
        UIClub_Join.SetCallFromNewPlayer(false);

        UIFormManager.OpenForm<UILobby>(UILayerType.LATER_UP, UIForm.ShowHideDirection.none, UIForm.ShowHideDirection.none, UIAnchorType.CENTER, true);
    }
}
