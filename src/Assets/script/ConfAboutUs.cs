internal class ConfAboutUs : Singleton<ConfAboutUs>, IConfBase
{
    public bool isHaveData
    {
        get;
        set;
    }

    public int Language
    {
        get;
        set;
    }

    private string strAbout = string.Empty;
    private string strAbout2 = string.Empty;

    /// <summary>
    /// Language must be set before each call: 1 fills the first text, any other value fills the
    /// second.
    /// </summary>
    public void LoadTexts(string data)
    {
        if (Language == 1)
        {
            strAbout = data;
        }
        else
        {
            strAbout2 = data;
        }
    }

    public string Content
    {
        get
        {
            // Chooses by LoginMgr.LanguageID, not by Language.
            if (LoginMgr.LanguageID == 1)
            {
                return strAbout;
            }
            else
            {
                return strAbout2;
            }
        }
    }
}
