using UnityEngine;

// 界面资源：在锚点（"Anchor_Center"、"Anchor_Center_Up"）下找名为 strName 的界面对象，
// 没有就从 Resources 载入 strPath 的预制，实例化到锚点下并命名为 strName。
public class UIFormRes
{
    public static GameObject GetUIForm(string strName, string strPath, string strAnchorName)
    {
        // The anchor is found by name across the scene.
        GameObject goAnchor = GameObject.Find(strAnchorName);
        if (goAnchor != null)
        {
            // A form object already under the anchor is reused rather than made twice.
            Transform tr = goAnchor.transform.Find(strName);
            if (tr != null)
            {
                return tr.gameObject;
            }
        }

        GameObject prefab = Resources.Load(strPath) as GameObject;
        if (prefab == null)
        {
            Debug.LogError("UIFormRes: can not load " + strPath);
            return null;
        }

        GameObject go;
        if (goAnchor != null)
        {
            go = NGUITools.AddChild(goAnchor, prefab);
        }
        else
        {
            // Without the anchor the copy lands at the scene root.
            go = Object.Instantiate(prefab);
        }
        go.name = strName;
        return go;
    }
}
