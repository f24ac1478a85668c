/*
 * Closing always slides out to the right and destroys the form, so each opening loads the prefab
 * anew. The back button and the Android Escape key both go through OnClose.
 */
using UnityEngine;

// “查找好友”页（UIFrends_Add 的查找、附近按钮打开）。目前只有页面本身，返回按钮或安卓返回键关闭。
// 预制 "Prefab/UIFrends_Seach"（UIFrends_Seach 组件在根上）的序列化字段：btnBack (GameObject，带 BoxCollider)。
public class UIFrends_Seach : UIForm
{
    public GameObject btnBack;

    protected override void _OnShow()
    {
        // Assigning onClick on every show replaces the handler instead of adding another one.
        UIEventListener.Get(btnBack).onClick = OnClickBack;
        base._OnShow();
    }

    public override void OnClose()
    {
        mDirection = ShowHideDirection.right_out;
        isDestroy = true;
        base.OnClose();
    }

    void Update()
    {
        if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape))
        {
            OnClose();
        }
    }

    private void OnClickBack(GameObject go)
    {
        OnClose();
    }
}
