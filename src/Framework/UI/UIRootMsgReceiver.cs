using UnityEngine;

// 挂在场景的 UI Root 上：接收发给 UI Root 的提示框回调（断线、需要更新或无网络时的确认）
public class UIRootMsgReceiver : MonoBehaviour
{
    // 断线提示确认后回到登录界面
    public void OnConfirmDisconnect(UIMessageBox.Message msg)
    {
        Singleton<GameSystem>.Instance.mClient.ReturnToLogin();
    }

    // 需要更新或无网络时确认后退出游戏
    public void OnConfirmExit(UIMessageBox.Message msg)
    {
        Application.Quit();
    }
}
