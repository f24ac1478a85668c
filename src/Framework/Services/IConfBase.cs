// 配置表接口：ConfigMgr.LoadCSV 把表文本交给 LoadTexts 解析（首行为注释，其后每行 Tab 分隔）
public interface IConfBase
{
    bool isHaveData { get; set; }

    void LoadTexts(string data);
}
