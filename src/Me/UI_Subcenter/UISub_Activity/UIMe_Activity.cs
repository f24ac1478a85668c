using System;
using UnityEngine;

public class UIMe_Activity : MonoBehaviour
{
    public GameObject Target;

    public GameObject goExchange;

    private void Start()
    {
        
    }
    private void Update()
    {
        if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape))
        {
            btnBack();
        }
        UISystem mSys = UnityEngine.Object.FindObjectOfType(typeof(UISystem)) as UISystem;
        if ((UnityEngine.Object)mSys && mSys.isGesture)
        {
            mSys.isGesture = false;
            btnBack();
        }
    }
    public void btnBack()
    {
        if (UIFormManager.IsActive<UIMessageBox>() || UIWaitBlock.IsShowed())
        {
            return;
        }
        // Unlike the other sub-pages, back here leaves the Me form for the lobby without a capture
        // overlay.
        UIFormManager.OpenForm<UILobby>(UILayerType.LATER_DOWN, UIForm.ShowHideDirection.none, UIForm.ShowHideDirection.right_out);
    }
    public void btnExchange()
    {
        // Target must carry the UIMe component.
        UIMe mMe = Target.GetComponent<UIMe>() as UIMe;
        mMe._ReShowMeUI(UIMeTypeEnum.Exchange);
    }
}
