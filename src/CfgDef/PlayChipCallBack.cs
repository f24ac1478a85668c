namespace CfgDef
{
    // 筹码/牌移动、缩放、翻牌等动画结束时的回调
    public delegate void PlayChipCallBack();
}
