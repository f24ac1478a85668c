namespace CfgDef
{
    // 资源更新检查完成的回调：bUpdate 为 true 表示需要更新资源
    public delegate void ResCheckCallBack(bool bUpdate);
}
