using UnityEngine;

/// <summary>
/// Pooled list laid out in lines of maxPerLine cells (UIScrollerPool); a cell's OnSetFalseDel is
/// called once when it goes back to the pool.
/// Set by the view file: _content (the parent of the cells), maxPerLine and viewCount (visible lines).
/// </summary>
public class UIScrollerLine : UIScrollerPool<ItemIndexLine>
{
    public RectTransform _content;
    public int maxPerLine = 1;
    public int viewCount = 1;

    protected override UIViewBase ViewOf(ItemIndexLine item)
    {
        return item.View;
    }

    protected override void OnPooled(ItemIndexLine item)
    {
        if (item.OnSetFalseDel != null)
        {
            item.OnSetFalseDel();
            item.OnSetFalseDel = null;
        }
    }
}
