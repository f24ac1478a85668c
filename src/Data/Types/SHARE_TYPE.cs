// 分享的内容类型
public enum SHARE_TYPE
{
    ST_NONE,        // 无
    ST_TEXT,        // 文字
    ST_PIC,         // 图片
    ST_PIC_LINK,    // 图片加链接
}
