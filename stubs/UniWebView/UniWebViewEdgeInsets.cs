// Stands in for UniWebView's edge insets, the web view's margins that UINotice and UIPokerRocordItem
// set from their head and foot bars (top, left, bottom, right in screen points).
public struct UniWebViewEdgeInsets
{
    public int top;
    public int left;
    public int bottom;
    public int right;

    public UniWebViewEdgeInsets(int aTop, int aLeft, int aBottom, int aRight)
    {
        top = aTop;
        left = aLeft;
        bottom = aBottom;
        right = aRight;
    }
}
