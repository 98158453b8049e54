using System;

/// <summary>
/// One cell of a UIScrollerLine: the cell's view, its scroller and the data index it shows.
/// </summary>
public class ItemIndexLine
{
    public UIViewBase View;
    public UIScrollerLine Scroller;
    public int Index;
    /// <summary>
    /// Called once when the cell is hidden to be reused, then cleared.
    /// </summary>
    public Action OnSetFalseDel;
}
