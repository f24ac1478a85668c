namespace CfgDef
{
    // 两圆的位置关系（FunctionUtil 求两圆交点）
    public enum TwoCirclesType
    {
        SAME,           // 重合
        NON_INTERSECT,  // 相离或内含
        TANGENCY,       // 相切
        INTERSECT,      // 相交
    }
}
