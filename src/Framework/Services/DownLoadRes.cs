// 资源列表（ServerFileList / LocalResList）的一行："路径<Tab>版本<Tab>大小<Tab>SHA1"
// 路径不带扩展名，如 Config/Config_Csv；文件名部分即 m_PrefabName
public class DownLoadRes
{
    public string m_PathFile = string.Empty;
    public string m_PrefabName = string.Empty;
    public int m_Version = 0;
    public long m_Size = 0;
    public string m_Crc = string.Empty;

    public void SetProperties(string line)
    {
        if (string.IsNullOrEmpty(line))
        {
            return;
        }
        // Trim drops a trailing carriage return; a line with fewer than four fields leaves the
        // object unchanged, and numbers that fail to parse become 0.
        string[] fields = line.Trim().Split('\t');
        if (fields.Length < 4)
        {
            return;
        }
        m_PathFile = fields[0];
        int.TryParse(fields[1], out m_Version);
        long.TryParse(fields[2], out m_Size);
        m_Crc = fields[3];
        string dir = GetResDir();
        // Takes the last path segment: Config/Config_Csv gives Config_Csv, and a path without '/'
        // is kept whole because LastIndexOf returns -1.
        m_PrefabName = dir.Substring(dir.LastIndexOf('/') + 1);
    }

    // 资源在 ResUpdate 下的相对路径（统一为 '/'）
    public string GetResDir()
    {
        return m_PathFile.Replace('\\', '/');
    }

    public string GetLineText()
    {
        // Writes the fields back in the same order that SetProperties reads them.
        return m_PathFile + "\t" + m_Version + "\t" + m_Size + "\t" + m_Crc;
    }
}
