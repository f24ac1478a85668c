using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;

public class BaseDataMgr : Singleton<BaseDataMgr>
{
    //property
    public int TotalConfigCount
    {
        get { return m_TotalConfigCount; }
        set { m_TotalConfigCount = value; }
    }

    public int CurConfigCount
    {
        get { return m_CurConfigCount; }
        set { m_CurConfigCount = value; }
    }

    public bool LoadDoneConfigScenePb
    {
        get { return m_LoadDoneConfigScenePb; }
        set { m_LoadDoneConfigScenePb = value; }
    }

    public bool LoadDoneConfigTxt
    {
        get { return m_LoadDoneConfigTxt; }
        set { m_LoadDoneConfigTxt = value; }
    }

    public bool LoadDoneConfigXml
    {
        get { return m_LoadDoneConfigXml; }
        set { m_LoadDoneConfigXml = value; }
    }

    public bool LoadDoneConfigPb
    {
        get { return m_LoadDoneConfigPb; }
        set { m_LoadDoneConfigPb = value; }
    }

    public bool LoadDoneConfigActXml
    {
        get { return m_LoadDoneConfigActXml; }
        set { m_LoadDoneConfigActXml = value; }
    }

    public bool GetReadyStatus()
    {
        return isReady;
    }

    public void SetReadyStatus(bool isReady)
    {
        this.isReady = isReady;
    }

    /// <summary>
    /// Loads one language table: 1 fills m_MapLocalizeText1 and 2 fills m_MapLocalizeText2. When
    /// data is empty, the text is read from the config asset for that language. Any other language
    /// value reads "LocalizeText2" but stores nothing.
    /// </summary>
    public void LoadLocalizeCfg(string data = "", int language = 1)
    {
        TextAsset textAsset = null;
        if (string.IsNullOrEmpty(data))
        {
            textAsset = ConfigMgr.Instance().GetConfigLocalizeText((language == 1) ? "LocalizeText" : "LocalizeText2");
            data = textAsset.text;
        }
        if (language == 1)
        {
            m_MapLocalizeText1.Clear();
        }
        else if (language == 2)
        {
            m_MapLocalizeText2.Clear();
        }
        // The active map is emptied here and refilled only by LanguageChange at the end, so it
        // holds nothing in between.
        m_MapLocalizeText.Clear();
        if (!string.IsNullOrEmpty(data))
        {
            StringReader rdr = new StringReader(data);
            string line = string.Empty;
            while ((line = rdr.ReadLine()) != null)
            {
                LocalizeTextProperty textProp = new LocalizeTextProperty();
                textProp.SetProperties(line);
                // Lines containing "/// " count as comments and are skipped, though SetProperties
                // has already parsed them.
                if (line.Contains("/// "))
                {
                    continue;
                }
                // Dictionary.Add throws on a repeated key, so the first entry for a key is kept
                // and later ones are only logged.
                try
                {
                    if (language == 1)
                    {
                        m_MapLocalizeText1.Add(textProp.m_KeyId, textProp.m_Text);
                    }
                    else if (language == 2)
                    {
                        m_MapLocalizeText2.Add(textProp.m_KeyId, textProp.m_Text);
                    }
                }
                catch
                {
                    Utilities.DebugLogError("Error: Repeat KeyID: " + textProp.m_KeyId);
                }
            }
            // One successful load marks the manager ready, so GetLocalizeText will not load the
            // other language by itself afterwards.
            isReady = true;
            rdr.Close();
            rdr.Dispose();
            rdr = null;
        }
        else
        {
            Utilities.DebugLogError("Error: LocalizeText.txt is not exist!");
        }
        LanguageChange();
    }

    public void ReloadLocalizeCfg()
    {
    }

    /// <summary>
    /// Rebuilds the active map from the table that matches LoginMgr.LanguageID. Any other ID leaves
    /// the map empty.
    /// </summary>
    public void LanguageChange()
    {
        m_MapLocalizeText.Clear();
        if (LoginMgr.LanguageID == 1)
        {
            foreach (KeyValuePair<int, string> kvp in m_MapLocalizeText1)
            {
                m_MapLocalizeText.Add(kvp.Key, kvp.Value);
            }
        }
        else if (LoginMgr.LanguageID == 2)
        {
            foreach (KeyValuePair<int, string> kvp in m_MapLocalizeText2)
            {
                m_MapLocalizeText.Add(kvp.Key, kvp.Value);
            }
        }
    }

    public string GetLocalizeText(int key, string defaultTxt = "")
    {
        // The first lookup loads both languages. The LanguageChange run by the second load fills
        // the active map.
        if (!isReady)
        {
            LoadLocalizeCfg(string.Empty, 1);
            LoadLocalizeCfg(string.Empty, 2);
        }
        string text = string.Empty;
        if (!m_MapLocalizeText.TryGetValue(key, out text))
        {
            text = defaultTxt;
        }
        // A backslash followed by n in the text file becomes a real line break, so "a\nb" is shown
        // on two lines.
        string output = text.Replace(@"\n", "\n");
        return output;
    }


    //Local Variable
    private Dictionary<int, string> m_MapLocalizeText1 = new Dictionary<int, string>();
    private Dictionary<int, string> m_MapLocalizeText2 = new Dictionary<int, string>();
    private Dictionary<int, string> m_MapLocalizeText = new Dictionary<int, string>();
    int m_TotalConfigCount = 5;
    int m_CurConfigCount = 0;
    bool m_LoadDoneConfigTxt = false;
    bool m_LoadDoneConfigXml = false;
    bool m_LoadDoneConfigPb = false;
    bool m_LoadDoneConfigActXml = false;
    bool m_LoadDoneConfigScenePb = false;
    bool isReady = false;
}
