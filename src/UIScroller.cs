/// <summary>
/// Pooled list of rows (UIScrollerPool). No sub-parts: the caller names the parent of the rows.
/// </summary>
public class UIScroller : UIScrollerPool<ItemIndex>
{
    protected override UIViewBase ViewOf(ItemIndex item)
    {
        return item.View;
    }
}
