// 界面语言（LoginMgr.LanguageID）：1 为中文，2 为英文
public enum ELanguageLocalized
{
    eLLTracChinese = 1,     // 中文
}
