// 数据分析（UIAnalysisStyle）的风格类型；数值是描述与颜色数组的下标

// 入池率 VPIP
public enum ANALYSIS_VPIP_TYPE
{
    NONE,
    VERY_TIGHT,     // 非常紧
    TIGHT,          // 较紧
    LOOSE,          // 较松
    VERY_LOSSE,     // 非常松
}

// 翻牌前加注率 PFR
public enum ANALYSIS_PFR_TYPE
{
    NONE,
    TAG,    // 紧凶
    TW,     // 紧弱
    LAG,    // 松凶
    LW,     // 松弱
}

// 激进度 AF
public enum ANALYSIS_AF_TYPE
{
    NONE,
    WEAK,           // 过于被动
    NORMAL,         // 相对平衡
    AGGRESSIVE,     // 过于激进
}
