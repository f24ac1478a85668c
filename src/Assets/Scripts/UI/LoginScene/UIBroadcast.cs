using System;
using System.Collections.Generic;
using UnityEngine;
using MiniJSON;

/// <summary>
/// Defines the <see cref="UIBroadcast" />
/// </summary>
public class UIBroadcast : UIForm
{
    /// <summary>
    /// Defines the txtTitle
    /// </summary>
    public UILabel txtTitle;
    /// <summary>
    /// Defines the txtContent
    /// </summary>
    public UILabel txtContent;

    /// <summary>
    /// The OnClose
    /// </summary>
    public override void OnClose()
    {
        // This flag records that the broadcast has been dismissed.
        UILogin.bCloseedShowBroadCast = true;

        base.OnClose();
    }

    /// <summary>
    /// The ParseAndShowJson
    /// </summary>
    /// <param name="json">The json<see cref="string"/></param>
    public void ParseAndShowJson(string json)
    {
        // The input is expected to be a JSON array of objects; only the first entry is shown.
        var list = Json.Deserialize(json) as List<object>;
        if (list.Count == 0)
        {
            // An empty list closes the form at once and sets the same flag as a normal close.
            UILogin.bCloseedShowBroadCast = true;
            Singleton<UIFormManager>.Instance.HideUIForm(this, UIForm.ShowHideDirection.none, false);
            return;
        }

        string title = string.Empty;
        string content = string.Empty;

        var dic = list[0] as Dictionary<string, object>;
        // A missing key leaves that field as an empty string.
        if (dic.ContainsKey("title"))
            title = dic["title"].ToString();
        if (dic.ContainsKey("content"))
            content = dic["content"].ToString();


        if (txtTitle)
        {
            txtTitle.text = title;
        }
        if (txtContent)
        {
            // '|' in the content marks a line break.
            string str = content.Replace('|', '\n');
            txtContent.text = str;
        }
    }

}
