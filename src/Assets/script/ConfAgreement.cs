internal class ConfAgreement : Singleton<ConfAgreement>, IConfBase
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

    private string strAgreement = string.Empty;
    private string strAgreement2 = string.Empty;

    /// <summary>
    /// Language must be set before each call: 1 fills the first text, any other value fills the
    /// second.
    /// </summary>
    public void LoadTexts(string data)
    {
        if (Language == 1)
        {
            strAgreement = data;
        }
        else
        {
            strAgreement2 = data;
        }
    }

    public string Content
    {
        get
        {
            // Chooses by LoginMgr.LanguageID, not by Language.
            if (LoginMgr.LanguageID == 1)
            {
                return strAgreement;
            }
            else
            {
                return strAgreement2;
            }
        }
    }
}
