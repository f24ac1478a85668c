using System;
using System.Collections;
using UnityEngine;

public class UIMe_About : MonoBehaviour
{
    public GameObject Target = null;
    public UILabel lbContent;
    private void Start()
    {
        if ((bool)lbContent)
        {
            lbContent.text = Singleton<ConfAboutUs>.Instance.Content;
        }
    }
    private void Update()
    {
        // The Android back key and the UISystem gesture both go back. The gesture flag is cleared
        // so it triggers only once.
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
        // Skipped while a message box, wait block or capture overlay is up, which also stops a
        // second coroutine from a repeated press.
        if (UIFormManager.IsActive<UIMessageBox>() || UIWaitBlock.IsShowed() || UICaptureScreenshot.IsShowed())
        {
            return;
        }
        UICaptureScreenshot.ShowUI();
        StartCoroutine(LogicBack());
    }
    IEnumerator LogicBack()
    {
        // Switches to System only after the frame in which the capture overlay was shown.
        yield return new WaitForEndOfFrame();
        UIMe mMe = Target.GetComponent<UIMe>() as UIMe;
        mMe._ReShowMeUI(UIMeTypeEnum.System);

    }
}
