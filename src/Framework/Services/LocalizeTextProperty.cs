// 多语言表 LocalizeText 的一行："KeyId<Tab>Text"，以 "/// " 开头的注释行 KeyId 为 0
public class LocalizeTextProperty
{
    public int m_KeyId = 0;
    public string m_Text = string.Empty;

    public void SetProperties(string line)
    {
        if (string.IsNullOrEmpty(line))
        {
            return;
        }
        int tab = line.IndexOf('\t');
        if (tab < 0)
        {
            return;
        }
        // The key is the text before the first tab, or 0 if it is not numeric; everything after
        // that tab, including further tabs, is the text.
        int.TryParse(line.Substring(0, tab).Trim(), out m_KeyId);
        m_Text = line.Substring(tab + 1).TrimEnd('\r');
    }
}
