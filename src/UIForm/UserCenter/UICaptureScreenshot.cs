using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A single overlay created on demand from its prefab. It shows a screen grab and then destroys
/// itself.
/// </summary>
public class UICaptureScreenshot : MonoBehaviour
{
    public UITexture texCaptureScreenshot;

    private static UICaptureScreenshot Instance;

    private Texture2D mCaptureTexture;

    void OnDestroy()
    {
        // Textures are not reclaimed by garbage collection, so the captured one is destroyed with
        // the object.
        if (mCaptureTexture != null)
        {
            Destroy(mCaptureTexture);
        }
    }

    void Start()
    {
        // Destroys the overlay one second after start, whether or not the out animation has ended.
        Invoke("DesotrySelf", 1.0f);
    }

    public static void ShowUI()
    {
        _MakeSureUIExist();
        if (Instance != null)
        {
            Instance.gameObject.SetActive(true);
            Instance.CaptureScreenshot(new Rect(0, 0, Screen.width, Screen.height));
        }
    }

    public void OnOutAnimationEnd()
    {
        DesotrySelf();
    }

    public void DesotrySelf()
    {
        if (Instance == null)
        {
            return;
        }

        gameObject.SetActive(false);
        Destroy(gameObject);
        System.GC.Collect();
    }

    private static void _MakeSureUIExist()
    {
        if (Instance == null)
        {
            GameObject newWindow = UIFormRes.GetUIForm("UICaptureScreenshot", "Prefab/UICaptureScreenshot", "Anchor_Center_Up");
            if(newWindow != null)
            {
                Instance = newWindow.GetComponent<UICaptureScreenshot>();
            }
        }
    }

    public void CaptureScreenshot(Rect rect)
    {
        Instance.StartCoroutine(Instance.ReadPixels(rect));
    }

    private System.Collections.IEnumerator ReadPixels(Rect rect)
    {
        // ReadPixels must run after the frame has finished rendering, so this waits for end of
        // frame.
        yield return new WaitForEndOfFrame();
        var texture = new Texture2D((int)rect.width, (int)rect.height, TextureFormat.RGB24, false);
        mCaptureTexture = texture;
        texture.ReadPixels(rect, 0, 0);
        // Apply uploads the read pixels so the UITexture can display them.
        texture.Apply();

        if (Instance.texCaptureScreenshot)
        {
            Instance.texCaptureScreenshot.mainTexture = texture;
        }

        Instance.GetComponent<Animation>().Play("UIRollInR_Out");
    }

	/// <summary>
	//// 判断自己是否显示
	/// </summary>
	/// <returns></returns>
	public static bool IsShowed()
	{
		bool isShow = false;
		if(Instance != null)
		{
			isShow = Instance.gameObject.activeInHierarchy;
		}

		return isShow;
	}
}
