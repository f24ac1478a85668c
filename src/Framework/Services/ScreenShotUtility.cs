/*
 * Captures part of the rendered screen as JPG bytes. The static entry points attach a temporary
 * instance of this component to a UI object, store the size and offset, and start Capture. Capture
 * waits for the frame to finish, converts UI units to pixels, reads the centred rectangle, encodes
 * it, hands the bytes to the callback and then removes itself.
 */
using System.Collections;
using UnityEngine;

// 截取界面上的一块区域并编码成 JPG（分享图片用）
// 区域以 UI 坐标给出：宽 width、高 height，中心在屏幕中心上方 y 处
public class ScreenShotUtility : MonoBehaviour
{
    public delegate void GetBytesCallBack(byte[] bytes);

    private GetBytesCallBack m_CallBack;
    private float m_Height;
    private float m_Y;
    private float m_Width;

    // 截取整张表格（高度取表格内容的范围）
    public static void ScreenShotToBytes(UITable table, GetBytesCallBack callBack, float width)
    {
        Bounds bounds = NGUIMath.CalculateRelativeWidgetBounds(table.transform);
        // The vertical centre is the table's local y plus the centre of its content bounds; for
        // example, 100 and -300 give -200.
        float y = table.transform.localPosition.y + bounds.center.y;
        ScreenShotToBytes1(table.gameObject, callBack, bounds.size.y, y, width);
    }

    public static void ScreenShotToBytes1(GameObject go, GetBytesCallBack callBack, float height, float y, float width)
    {
        ScreenShotUtility shot = go.AddComponent<ScreenShotUtility>();
        shot.m_CallBack = callBack;
        shot.m_Height = height;
        shot.m_Y = y;
        shot.m_Width = width;
        shot.StartCoroutine(shot.Capture());
    }

    // 等本帧渲染结束后读屏
    private IEnumerator Capture()
    {
        yield return new WaitForEndOfFrame();

        // UI 单位换算为屏幕像素
        UIRoot root = NGUITools.FindInParents<UIRoot>(gameObject);
        // With pixelSizeAdjustment 0.5 each UI unit is 2 pixels, so a width of 600 becomes 1200
        // before it is clamped to at least 1 and at most the screen width.
        float pixelPerUnit = root != null ? 1f / root.pixelSizeAdjustment : 1f;
        float w = Mathf.Clamp(m_Width * pixelPerUnit, 1f, Mathf.Max(1f, Screen.width));
        float h = Mathf.Clamp(m_Height * pixelPerUnit, 1f, Mathf.Max(1f, Screen.height));
        float x = Mathf.Max(0f, (Screen.width - w) / 2f);
        float yPixel = Mathf.Max(0f, (Screen.height - h) / 2f + m_Y * pixelPerUnit);
        Rect rect = new Rect(x, yPixel, w, h);

        Texture2D texture = new Texture2D((int)w, (int)h, TextureFormat.RGB24, false);
        texture.ReadPixels(rect, 0, 0);
        texture.Apply();
        byte[] bytes = texture.EncodeToJPG();
        Destroy(texture);

        if (m_CallBack != null)
        {
            m_CallBack(bytes);
        }
        Destroy(this);
    }
}
