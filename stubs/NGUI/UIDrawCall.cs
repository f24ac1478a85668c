// Stands in for NGUI's UIDrawCall: one batch of a panel's widgets, by depth range and render
// queue. Nothing is drawn here, so panels hold none.
public class UIDrawCall
{
    public int depthStart;
    public int depthEnd;
    public int renderQueue;
}
