using UnityEngine;
using System.Text.RegularExpressions;

public class WordFilterMgr : Singleton<WordFilterMgr>
{
    public  Regex mRegex;

    public bool IsFilted(
        string s)
    {
        bool bResult = Singleton<ConfWordFilter>.Instance.IsFilted(s);
        if (bResult)
        {
            return bResult;
        }

        string RegexFormat = string.Empty;
        if(LoginMgr.LanguageID == (int)ELanguageLocalized.eLLTracChinese)
        {
            // For this language the character class also matches ASCII and full-width spaces.
            RegexFormat = "\\w*[]&\"\\\\[\t\r\n\\{\\}^$|'`　 ]\\w*";
        }
        else
        {
            RegexFormat = "\\w*[]&\"\\\\[\t\r\n\\{\\}^$|'`]\\w*";
        }
        // Rebuilt on every call. It matches when s contains any listed character; the surrounding
        // \w* does not change whether it matches.
        this.mRegex = new Regex(RegexFormat, RegexOptions.IgnoreCase);
        bool result = this.mRegex.IsMatch(s);

        return result;
    }

}
