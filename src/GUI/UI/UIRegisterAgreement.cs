using UnityEngine;

public class UIRegisterAgreement : MonoBehaviour
{
    public UIRegister goRegister;
    public UILabel lbContent;

    /// <summary>
    /// The agreement text is filled once, on Start.
    /// </summary>
    void Start()
    {
        if (lbContent)
        {
            lbContent.text = Singleton<ConfAgreement>.Instance.Content;
        }
    }


    void Update()
    {
        // The Android back key returns to the password panel. It is ignored while a message box or
        // wait block is showing.
        if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape))
        {
            btnBack();
        }
    }

    public void btnBack()
    {
        if (UIFormManager.IsActive<UIMessageBox>() || UIWaitBlock.IsShowed())
        {
            return;
        }

        goRegister._ReShowRegisterUI(UIRegisterTypeEnum.REG_INPUT_PASSWORD);
    }
}
