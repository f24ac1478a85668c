// 界面挂在 UI Root 下的哪个锚点（场景 "UI Root" 下的对象名）。
public enum UIAnchorType
{
    CENTER = 0,      // Anchor_Center
    CENTER_UP = 1,   // Anchor_Center_Up（弹框、提示、等待层）
}
