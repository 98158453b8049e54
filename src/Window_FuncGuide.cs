/*
 * Shows paged function-guide pictures, starting at the page of the requested function entry. Pages
 * turn by tap on iOS and by vertical drag on other platforms. OpenWindow creates the view wrapper
 * once, opens the window and runs Init. Init sets the start page, loads the page table, binds
 * input and hooks InitPage to the end of the canvas's second animation. A page turn changes
 * mCurPage, plays the animation group and blocks input on the picture; InitPage then restores
 * input and loads the new page's picture and label. Turning stops at page 1 and at the page
 * table's count.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Window_FuncGuide : WindowBase
{
    public class ViewObj
    {
        public Button BtnMask;

        public RawImage Pic;

        public Button BtnClose;

        public TextButton TBtnToList;

        public Text TextPage;

        public Text TextTips;

        public DOTweenAniGroup Canvas;

        public TriggerButton TriggerButton;

        public ViewObj(UIViewBase view)
        {
            if (this.BtnMask != null)
            {
                return;
            }
            this.BtnMask = view.GetCommon<Button>("BtnMask");
            this.Pic = view.GetCommon<RawImage>("Pic");
            this.BtnClose = view.GetCommon<Button>("BtnClose");
            this.TBtnToList = view.GetCommon<TextButton>("TBtnToList");
            this.TextPage = view.GetCommon<Text>("TextPage");
            this.TextTips = view.GetCommon<Text>("TextTips");
            this.Canvas = view.GetCommon<DOTweenAniGroup>("Canvas");
            this.TriggerButton = this.Pic.GetComponent<TriggerButton>();
        }
    }

    private Window_FuncGuide.ViewObj mViewObj;

    /// <summary>
    /// Current page number, shown in the label and used as the key into mFuncGuides.
    /// </summary>
    private int mCurPage;

    /// <summary>
    /// Last reachable page, taken from the number of entries in the page table.
    /// </summary>
    private int mMaxPage;

    private Dictionary<int, CEncyclopedias> mFuncGuides = new Dictionary<int, CEncyclopedias>();

    /// <summary>
    /// Vertical pointer movement summed since the current drag began.
    /// </summary>
    private float mDragOffset;

    /// <summary>
    /// Minimum absolute summed drag, in pointer delta units, needed to turn a page.
    /// </summary>
    private float mDragDis = 80f;

    public Window_FuncGuide()
    {
    }

    public void OpenWindow(CEncyclopedias.FuncEnum funcEnum)
    {
        if (this.mViewObj == null)
        {
            this.mViewObj = new Window_FuncGuide.ViewObj(this.mViewBase);
        }
        this.OpenWin();
        this.Init(funcEnum);
    }

    public override void FreshConstText()
    {
        this.mViewObj.TBtnToList.TextBtn.text = LangMgr.GetText("返回目录");
        // The hint text matches the input bound in Init: tapping on iOS, swiping elsewhere.
        this.mViewObj.TextTips.text = (PlatformUtils.PlatformTy != PlatformType.iOS) ? LangMgr.GetText("上下滑动可翻页") : LangMgr.GetText("点击下翻");
        base.FreshConstText();
    }

    private void Init(CEncyclopedias.FuncEnum funcEnum)
    {
        CEncyclopedias cEncyclopediasNoCopy = CEncyclopedias.Fetcher.GetCEncyclopediasNoCopy(funcEnum);
        this.mCurPage = cEncyclopediasNoCopy.Page;
        this.mFuncGuides = CEncyclopedias.Fetcher.GetCEncyclopediasPageAllNoCopy();
        this.mMaxPage = this.mFuncGuides.Count;
        this.mViewObj.BtnClose.SetOnAduioClick(delegate
        {
            this.CloseWindow(CloseActionType.OpenHide);
        });
        this.mViewObj.TBtnToList.SetOnAduioClick(new UnityAction(this.BtnEvt_BackToList));
        if (PlatformUtils.PlatformTy == PlatformType.iOS)
        {
            this.mViewObj.TriggerButton.SetOnClick(new UnityAction(this.ToNextPage));
        }
        else
        {
            this.mViewObj.TriggerButton.OnBeginDragDel = new UnityAction(this.BeginDrag);
            this.mViewObj.TriggerButton.OnEndDragDel = new UnityAction(this.EndDrag);
            this.mViewObj.TriggerButton.OnDragDel = delegate(PointerEventData eventData)
            {
                this.BtnEvt_Drag(eventData);
            };
        }
        // InitPage runs when the second animation finishes, so the new page appears after the
        // transition; Init also calls it directly for the first page.
        this.mViewObj.Canvas.Animations[1].onComplete.AddListener(new UnityAction(this.InitPage));
        this.InitPage();
    }

    /// <summary>
    /// Tap handler on iOS; it only moves forward and stops at mMaxPage without wrapping.
    /// </summary>
    private void ToNextPage()
    {
        if (this.mCurPage >= this.mMaxPage)
        {
            return;
        }
        this.mCurPage++;
        this.mViewObj.Canvas.AniGroupPlay();
        // Blocking raycasts on the picture prevents another turn until InitPage turns them back
        // on.
        this.mViewObj.Pic.raycastTarget = false;
    }

    public override void CloseWindow(CloseActionType actionType = CloseActionType.OpenHide)
    {
        base.CloseWindow(actionType);
    }

    private void BtnEvt_BackToList()
    {
        this.CloseWindow(CloseActionType.OpenHide);
        UIRootMgr.Instance.OpenWindow<Window_FuncGuideList>(WinName.Window_FuncGuideList, CloseUIEvent.None).OpenWindow();
    }

    private void InitPage()
    {
        this.mViewObj.Pic.raycastTarget = true;
        this.mViewObj.TextPage.text = LangMgr.GetTextFormat("第{0}页", new object[]
        {
            this.mCurPage
        });
        // A page missing from the table keeps the previous picture, while the page label still
        // updates.
        if (this.mFuncGuides.ContainsKey(this.mCurPage))
        {
            this.mViewObj.Pic.texture = this.GetAsset<Texture>(SharedAsset.Instance.LoadSpritePart<Texture>(this.mFuncGuides[this.mCurPage].Pic));
        }
    }

    private void BtnEvt_Drag(PointerEventData eventData)
    {
        this.mDragOffset += eventData.delta.y;
    }

    private void BeginDrag()
    {
        this.mDragOffset = 0f;
    }

    /// <summary>
    /// A positive sum, meaning upward movement, turns forward and a negative sum turns back. For
    /// example, a sum of 120 on page 3 of 5 goes to page 4, and a sum of -50 is under 80 and is
    /// ignored.
    /// </summary>
    private void EndDrag()
    {
        if (Mathf.Abs(this.mDragOffset) < this.mDragDis)
        {
            return;
        }
        bool flag = this.mDragOffset > 0f;
        if ((flag && this.mCurPage >= this.mMaxPage) || (!flag && this.mCurPage <= 1))
        {
            return;
        }
        this.mCurPage += ((!flag) ? -1 : 1);
        this.mViewObj.Canvas.AniGroupPlay();
        this.mViewObj.Pic.raycastTarget = false;
    }
}
