/*
 * Positions the active children of a RectTransform (or all children, with SortDisableChild) in a
 * grid of fixed-size cells, but only when Rebuild is called; setters merely store values. Rebuild
 * first maps the start corner to a primary and a secondary parent edge and mirrors the padding so
 * that left and top always mean the start sides. It then works out the cells per line and, for
 * fixed counts, the grid's columns and rows. Those counts drive the optional fitting of sizeDelta
 * and the alignment offsets, after which each child is inset from the two edges and wrapped to a
 * new line when a line is full. The extent actually used is kept in wrapSize.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(RectTransform))]
public class MGridLayoutGroup : MonoBehaviour
{
    [SerializeField]
    private RectOffset m_Padding = new RectOffset();

    [SerializeField]
    private Vector2 m_CellSize = new Vector2(100, 100);

    /// <summary>
    /// Gap between neighbouring cells, x between columns and y between rows; no gap is added before
    /// the first cell or after the last.
    /// </summary>
    [SerializeField]
    private Vector2 m_Space = new Vector2();

    [SerializeField]
    private StartCorner m_StartCorner = StartCorner.TopLeft;

    [SerializeField]
    private Arrangement m_Arrangement = Arrangement.HorizontalFlow;

    [SerializeField]
    private ChildAlignmentEnum m_childAlignment = ChildAlignmentEnum.TopLeft;

    /// <summary>
    /// Cells per line for HorizontalFlow and VerticalFlow; at zero or below, Rebuild derives it
    /// from the rect size divided by the cell size. Horizontal and Vertical ignore it.
    /// </summary>
    [Tooltip("<=0自动计算")]
    [SerializeField]
    private int m_FixedCount = 0;

    /// <summary>
    /// Every setter only stores the new value through SetProperty and none repositions children, so
    /// Rebuild must be called after changing settings.
    /// </summary>
    public RectOffset padding
    {
        get { return m_Padding;}
        set { SetProperty(ref m_Padding, value); }
    }
    public Vector2 cellSize
    {
        get { return m_CellSize; }
        set { SetProperty(ref m_CellSize, value); }
    }
    public Vector2 space
    {
        get { return m_Space; }
        set { SetProperty(ref m_Space, value); }
    }
    public StartCorner startCorner
    {
        get { return m_StartCorner; }
        set { SetProperty(ref m_StartCorner, value); }
    }
    public Arrangement arrangement
    {
        get { return m_Arrangement; }
        set { SetProperty(ref m_Arrangement, value); }
    }
    public ChildAlignmentEnum ChildAlignment
    {
        get { return m_childAlignment; }
        set { SetProperty(ref m_childAlignment, value); }
    }
    public int fixedCount
    {
        get { return m_FixedCount; }
        set { SetProperty(ref m_FixedCount, value); }
    }

    /// <summary>
    /// 重排序的时候是否包含没激活的子物体
    /// </summary>
    public bool SortDisableChild = false;

    /// <summary>
    /// 计算后实际占用的宽度
    /// </summary>
    private Vector2 m_WrapSize;
    /// <summary>
    /// Written by Rebuild as the furthest cell edge reached on each axis plus the far padding, and
    /// it includes any alignment offset; it stays zero until Rebuild first runs.
    /// </summary>
    public Vector2 wrapSize { get { return m_WrapSize; } }

    /// <summary>
    /// 缓存cRectTransform组件，避免反复调用RectTransform属性查找的相关代价
    /// </summary>
    private RectTransform m_rectTransform;
    /// <summary>
    /// Casts the transform to RectTransform on first access and caches the result for later calls.
    /// </summary>
    public RectTransform RectTransform
    {
        get
        {
            if (m_rectTransform == null)
            {
                if (trans == null)
                {
                    m_rectTransform = transform as RectTransform;
                }
                else 
                {
                    m_rectTransform = trans as RectTransform;
                }
            }
            return m_rectTransform;
        }
    }

    //Unity组件transform访问开销较大，缓存起来。
    private Transform m_trans;
    /// <summary>
    /// Caches transform on first access so Rebuild's repeated childCount and GetChild calls reuse
    /// one reference.
    /// </summary>
    private Transform trans
    {
        get 
        {
            if (m_trans == null)
            {
                m_trans = transform;
            }
            return m_trans;
        }
    }
    /// <summary>
    /// When set, Rebuild overwrites the matching axis of sizeDelta from the child counts before
    /// placing any child, and inactive children stop being counted unless SortDisableChild is set.
    /// </summary>
    public bool IsContentSizeFitV;
    public bool IsContentSizeFitH;

    /// <summary>
    /// 重建布局
    /// </summary>
    public void Rebuild()
    {
        RectTransform.Edge primary = RectTransform.Edge.Left;
        RectTransform.Edge secondary = RectTransform.Edge.Top;
        float left = 0;
        float top = 0;
        float right = 0;
        float bottom = 0;
        // Mirrors the padding for the chosen corner so that left and top hold the padding at the
        // start sides and right and bottom hold the padding at the far sides; each inset below is
        // measured from the primary or secondary edge. Example: TopRight with padding left 5 and
        // right 20 gives left = 20, so the first cell sits 20 from the right edge.
        switch (m_StartCorner)
        {
            case StartCorner.TopLeft:
                secondary = RectTransform.Edge.Top;
                primary = RectTransform.Edge.Left;
                left = m_Padding.left;
                top = m_Padding.top;
                right = m_Padding.right;
                bottom = m_Padding.bottom;
                break;
            case StartCorner.TopRight:
                secondary = RectTransform.Edge.Top;
                primary = RectTransform.Edge.Right;
                left = m_Padding.right;
                top = m_Padding.top;
                right = m_Padding.left;
                bottom = m_Padding.bottom;
                break;
            case StartCorner.BottomLeft:
                secondary = RectTransform.Edge.Bottom;
                primary = RectTransform.Edge.Left;
                left = m_Padding.left;
                top = m_Padding.bottom;
                right = m_Padding.right;
                bottom = m_Padding.top;
                break;
            case StartCorner.BottomRight:
                secondary = RectTransform.Edge.Bottom;
                primary = RectTransform.Edge.Right;
                left = m_Padding.right;
                top = m_Padding.bottom;
                right = m_Padding.left;
                bottom = m_Padding.top;
                break;
        }

        int primaryAxis = 0;    //布局方向：0 水平，1 垂直
        int primaryMaxAmountOfCell = m_FixedCount;//设置每行/列容纳的item个数；如果是屏幕自适应，则是根据cell大小来计算
        float primaryStartOffset = 0;
        m_WrapSize = Vector2.zero;
        int childrenAmountInXAxis_FixedCount = 0;    //定死时 ，根据X轴显示几个item来计算
        int childrenAmountInYAxis_FixedCount = 0;    //定死时 ，根据Y轴显示几个item来计算

        int amount = trans.childCount;
        // The child count is only consumed by the fitting and alignment steps, so inactive
        // children are subtracted only when one of those steps runs; otherwise amount stays at
        // childCount.
        if (m_childAlignment != ChildAlignmentEnum.TopLeft || IsContentSizeFitH || IsContentSizeFitV)
        {
            if (!SortDisableChild)
            {
                int count = 0;
                for (int i = 0; i < trans.childCount; ++i) 
                {
                    if (!trans.GetChild(i).gameObject.activeSelf) 
                    {
                        ++count;
                    }
                }

                amount -= count;
            }
        }
        switch (m_Arrangement)
        {
            case Arrangement.HorizontalFlow://水平布局——有自动换行功能
                primaryAxis = 0;
                if (m_FixedCount <= 0)
                {
                    // Auto count is the number of whole cells that fit the rect width, at least
                    // one, with spacing not counted. Example: width 350 and cell 100 give
                    // FloorToInt(3.5) = 3 per row. In this branch the column and row counts stay
                    // 0.
                    primaryMaxAmountOfCell = Mathf.FloorToInt(RectTransform.rect.size.x / m_CellSize.x);
                    primaryMaxAmountOfCell = primaryMaxAmountOfCell > 0 ? primaryMaxAmountOfCell : 1;
                } 
                else
                {
                    // With a fixed count, columns are the count capped by the number of children
                    // and rows are rounded up. Example: 7 children with fixed count 3 give 3
                    // columns and CeilToInt(7/3f) = 3 rows.
                    childrenAmountInXAxis_FixedCount = amount > m_FixedCount ? m_FixedCount : amount;
                    childrenAmountInYAxis_FixedCount = Mathf.CeilToInt((float)amount / m_FixedCount);
                }
              
                break;
            case Arrangement.VerticalFlow://垂直布局——有自动换列功能
                primaryAxis = 1;
                if (m_FixedCount <= 0)
                {
                    primaryMaxAmountOfCell = Mathf.FloorToInt(RectTransform.rect.size.y / m_CellSize.y);
                    primaryMaxAmountOfCell = primaryMaxAmountOfCell > 0 ? primaryMaxAmountOfCell : 1;
                }
                else
                {
                    childrenAmountInYAxis_FixedCount = amount > m_FixedCount ? m_FixedCount : amount;
                    childrenAmountInXAxis_FixedCount = Mathf.CeilToInt((float)amount / m_FixedCount);
                }
                break;
            case Arrangement.Horizontal:
                primaryAxis = 0;
                // int.MaxValue keeps the wrap test in the loop from ever firing, so every child
                // stays on one row.
                primaryMaxAmountOfCell = int.MaxValue;
                childrenAmountInXAxis_FixedCount = amount;
                childrenAmountInYAxis_FixedCount = 1;
                break;
            case Arrangement.Vertical:
                primaryAxis = 1;
                primaryMaxAmountOfCell = int.MaxValue;
                childrenAmountInXAxis_FixedCount = 1;
                childrenAmountInYAxis_FixedCount = amount;
                break;
        }

        if (IsContentSizeFitH || IsContentSizeFitV)
        {
            Vector2 sizeDelta = new Vector2(RectTransform.sizeDelta.x, RectTransform.sizeDelta.y);
            if (IsContentSizeFitH)
            {
                //有效内容宽度 = 左或右（x>0）缩进 + 顺序Cell横花费的长度
                //x => 左或右（x>0）缩进
                //y => 顺序Cell横比花费的长度 (childrenAmountInX * 每个Cell的总宽度 = childrenAmountInX * (space.x + cellSize.x) + paddingLeft - space.x)
                float x = m_StartCorner == StartCorner.BottomLeft || m_StartCorner == StartCorner.TopLeft ? m_Padding.left : m_Padding.right;//左或右（x>0）缩进
                // Content width is the start padding plus one cell and one gap per column, minus
                // the single trailing gap; the far padding is not added. Example: padding 10 and 3
                // columns of 100 with space 5 give 10 + 3*105 - 5 = 320. Max(0, …) keeps the width
                // from going negative when there are no columns and the gap exceeds the start
                // padding.
                sizeDelta.x = Mathf.Max(0, x + childrenAmountInXAxis_FixedCount * (space.x + cellSize.x) - space.x);
            }
            if (IsContentSizeFitV)
            {
                //有效内容高度 = 上或下（y>0）缩进 + 顺序Cell竖向花费的长度
                //x => 上或下（y>0）缩进
                //y => 顺序Cell竖向花费的长度 (childrenAmountInY * 每个Cell的总宽度 = childrenAmountInY * (space.y + cellSize.y) + paddingTop - space.y)
                float y = m_StartCorner == StartCorner.TopLeft || m_StartCorner == StartCorner.TopRight ? m_Padding.top : m_Padding.bottom;//上或下（y>0）缩进
                // The same rule applies vertically, using the top or bottom padding depending on
                // the start corner.
                sizeDelta.y = Mathf.Max(0, y + childrenAmountInYAxis_FixedCount * (space.y + cellSize.y) - space.y);
            }
            // Written before the alignment step, so alignment centres within the fitted size.
            RectTransform.sizeDelta = sizeDelta;
        }

        // Each case other than TopLeft adds half of the space left after the cells and inner gaps
        // to the start offsets: TopCenter and TopRight on x, MiddleLeft and BottomLeft on y, the
        // rest on both axes. Example: sizeDelta.x 500 and 3 columns of 100 with space 10 give (500
        // - 300 - 20) / 2 = 90 added to left.
        switch (m_childAlignment)
        {
            //根据子元素的对齐模式决定布局开始的起点Offset
            case ChildAlignmentEnum.TopLeft:
                break;
            case ChildAlignmentEnum.TopCenter:
                //实现对齐——1、这个将导致整个content水平居中
                left += (RectTransform.sizeDelta.x - childrenAmountInXAxis_FixedCount * m_CellSize.x - (childrenAmountInXAxis_FixedCount - 1) * space.x) / 2;
                break;
            case ChildAlignmentEnum.TopRight:
                left += (RectTransform.sizeDelta.x - childrenAmountInXAxis_FixedCount * m_CellSize.x - (childrenAmountInXAxis_FixedCount - 1) * space.x) / 2;
                break;
            case ChildAlignmentEnum.MiddleLeft:
                //实现对齐——2、这个将导致content垂直居中
                top += (RectTransform.sizeDelta.y - childrenAmountInYAxis_FixedCount * m_CellSize.y - (childrenAmountInYAxis_FixedCount - 1) * space.y) / 2;
                break;
            case ChildAlignmentEnum.MiddleCenter:
                left += (RectTransform.sizeDelta.x - childrenAmountInXAxis_FixedCount * m_CellSize.x - (childrenAmountInXAxis_FixedCount - 1) * space.x) / 2;
                top += (RectTransform.sizeDelta.y - childrenAmountInYAxis_FixedCount * m_CellSize.y - (childrenAmountInYAxis_FixedCount - 1) * space.y) / 2;
                break;
            case ChildAlignmentEnum.MiddleRight:
                left += (RectTransform.sizeDelta.x - childrenAmountInXAxis_FixedCount * m_CellSize.x - (childrenAmountInXAxis_FixedCount - 1) * space.x) / 2;
                top += (RectTransform.sizeDelta.y - childrenAmountInYAxis_FixedCount * m_CellSize.y - (childrenAmountInYAxis_FixedCount - 1) * space.y) / 2;
                break;
            case ChildAlignmentEnum.BottomLeft:
                top += (RectTransform.sizeDelta.y - childrenAmountInYAxis_FixedCount * m_CellSize.y - (childrenAmountInYAxis_FixedCount - 1) * space.y) / 2;
                break;
            case ChildAlignmentEnum.BottomCenter:
                left += (RectTransform.sizeDelta.x - childrenAmountInXAxis_FixedCount * m_CellSize.x - (childrenAmountInXAxis_FixedCount - 1) * space.x) / 2;
                top += (RectTransform.sizeDelta.y - childrenAmountInYAxis_FixedCount * m_CellSize.y - (childrenAmountInYAxis_FixedCount - 1) * space.y) / 2;
                break;
            case ChildAlignmentEnum.BottomRight:
                left += (RectTransform.sizeDelta.x - childrenAmountInXAxis_FixedCount * m_CellSize.x - (childrenAmountInXAxis_FixedCount - 1) * space.x) / 2;
                top += (RectTransform.sizeDelta.y - childrenAmountInYAxis_FixedCount * m_CellSize.y - (childrenAmountInYAxis_FixedCount - 1) * space.y) / 2;
                break;
        }

        // A line runs along x for the horizontal arrangements and along y for the vertical ones,
        // starting after the start padding and the alignment offset.
        if (m_Arrangement == Arrangement.HorizontalFlow || m_Arrangement == Arrangement.Horizontal)
        {
            primaryStartOffset = left;
        }
        else
        {
            primaryStartOffset = top;
        }


        int n = 0;//用于判断一行排列的item数是否已达到上限
        for (int i = 0; i < trans.childCount; ++i)
        {
            RectTransform child = trans.GetChild(i) as RectTransform;
            // Inactive children are skipped under the same flag used when counting, so they take
            // no cell.
            if (!SortDisableChild && !child.gameObject.activeSelf)
            {
                continue;
            }

            //水平flow/垂直flow——自动换行/列——每行/列item个数已达到上限
            if (n >= primaryMaxAmountOfCell)
            {
                // A full line resets the primary offset to the line start and moves the secondary
                // offset by one cell plus one gap. Example: with 3 per row, the fourth child
                // starts row two at top + cell.y + space.y.
                if (primaryAxis == 0)
                {
                    primaryStartOffset = left;
                    top += m_Space.y + m_CellSize.y;
                }
                else
                {
                    primaryStartOffset = top;
                    left += m_Space.x + m_CellSize.x;
                }
                n = 0;
            }


            if (primaryAxis == 0)
            {
                // SetInsetAndSizeFromParentEdge anchors the child to the given parent edge, places
                // it at that inset and gives it the cell size along that axis, so two calls fix
                // both axes.
                child.SetInsetAndSizeFromParentEdge(primary, primaryStartOffset, m_CellSize.x);
                child.SetInsetAndSizeFromParentEdge(secondary, top, m_CellSize.y);
                // After the advance, the offset minus one gap is this cell's far edge. Example:
                // with padding 10, cell 100 and space 5, the third cell starts at 220, the offset
                // becomes 325, and 320 is recorded.
                primaryStartOffset += m_Space.x + m_CellSize.x;
                //计算content的有效宽度
                if (primaryStartOffset - m_Space.x > m_WrapSize.x)
                {
                    m_WrapSize.x = primaryStartOffset - m_Space.x;
                }
                //计算content的有效高度，
                m_WrapSize.y = top + m_CellSize.y;//如果是flow增长方向与primaryAxis方向一致时，就存在这段代码能哪怕item的个数比primaryMaxAmountOfCell（行列）还要大也能正确显示，所以flow自适应content并不需要设置primaryMaxAmountOfCell（行列）！！！
            }
            else
            {
                // Vertical lines mirror the horizontal branch with the axes swapped: left stays
                // fixed within a column while primaryStartOffset walks down it.
                child.SetInsetAndSizeFromParentEdge(primary, left, m_CellSize.x);
                child.SetInsetAndSizeFromParentEdge(secondary, primaryStartOffset, m_CellSize.y);
                primaryStartOffset += m_Space.y + m_CellSize.y;
                //计算content的有效宽度
                if (primaryStartOffset - m_Space.y > m_WrapSize.y)
                {
                    m_WrapSize.y = primaryStartOffset - m_Space.y;
                }
                //计算content的有效高度，
                m_WrapSize.x = left + m_CellSize.x;//如果是flow增长方向与primaryAxis方向一致时，就存在这段代码能哪怕item的个数比primaryMaxAmountOfCell（行列）还要大也能正确显示，所以flow自适应content并不需要设置primaryMaxAmountOfCell（行列）！！！
            }

            ++n;
        }


        // The far paddings are added once at the end; after the corner mirroring they are the
        // paddings opposite the start corner.
        m_WrapSize.x += right;
        m_WrapSize.y += bottom;
    }

    /// <summary>
    /// 对属性赋新值
    /// </summary>
    private void SetProperty<T>(ref T currentValue, T newValue)
    {
        // The assignment is the only effect of a change. A null current value with a non-null new
        // value falls through to the assignment, and Equals decides every other case, so an equal
        // Vector2 is not reassigned.
        if ((currentValue == null && newValue == null) || (currentValue != null && currentValue.Equals(newValue)))
        {
            return;
        }
        currentValue = newValue;
    }
    /// <summary>
    /// 布局方式
    /// </summary>
    public enum Arrangement
    {
        HorizontalFlow,     //水平布局——有自动换行功能
        VerticalFlow,       //垂直布局——有自动换行功能
        Horizontal,         //水平布局，没有自动换行功能
        Vertical,           //垂直布局，没有自动换行功能
    }
    /// <summary>
    /// Rebuild turns this into the two parent edges the cells are inset from and into the way the
    /// padding is mirrored.
    /// </summary>
    public enum StartCorner
    {
        TopLeft = 0,
        TopRight = 1,
        BottomLeft = 2,
        BottomRight = 3,
    }
    public enum ChildAlignmentEnum
    {
        //每行item的对齐方式
        //这个会影响到content的宽高
        TopLeft = 0,
        TopCenter = 1,
        TopRight = 2,           //水平居中对齐，垂直方向居上
        MiddleLeft = 3,
        MiddleCenter = 4,
        MiddleRight = 5,
        BottomLeft = 6,
        BottomCenter = 7,
        BottomRight = 8,
    }
}
