namespace CfgDef
{
    // 移动动画开始时播放的音效
    public enum EnmSoundType
    {
        NONE,       // 无音效
        DEAL,       // 发牌音效 dealhand
    }
}
