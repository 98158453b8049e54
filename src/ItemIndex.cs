/// <summary>
/// One row of a UIScroller: the row's view, its scroller and the data index it shows.
/// </summary>
public class ItemIndex
{
    public UIViewBase View;
    public UIScroller Scroller;
    public int Index;
}
