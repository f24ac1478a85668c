// 界面所在的层：LATER_DOWN 是底层主界面（大厅），LATER_UP 是压在上面的界面。
// 打开底层界面 = 返回主界面，会把上层界面都收起。
public enum UILayerType
{
    LATER_DOWN = 0,
    LATER_UP = 1,
}
