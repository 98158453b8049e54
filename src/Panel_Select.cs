/*
 * Drives a panel with two dropdown filters. OpenPanel shows each dropdown's default label and
 * wires its header button. Clicking a header expands that dropdown's option list and collapses the
 * other. Clicking an option stores its key, updates the header text and calls the registered
 * callback. InitOptions rebuilds the option rows from the name dictionary on each expansion; with
 * filtering on, each list hides the key chosen in the other dropdown unless that key is 0.
 * OpenPanel must run before any other method, because it creates the view lookup they all use.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Panel_Select : SubPanel
{
    /// <summary>
    /// Chooses whether the option lists grow upward or downward from their header; see
    /// ChangeGridTowards.
    /// </summary>
    public enum ExpandDirection
    {
        Up = 0,
        Down = 1
    }

    /// <summary>
    /// One option row instantiated from the Part_Selection template: a label and the button that
    /// picks it.
    /// </summary>
    public class SelectObj : SmallViewObj
    {
        public Text TextSelection;
        public Button BtnSelection;

        public override void Init(UIViewBase view)
        {
            // A row whose View is already set keeps its first lookups, so rows reused across
            // expansions are not looked up again.
            if (View != null)
            {
                return;
            }

            base.Init(view);
            TextSelection = view.GetCommon<Text>("TextSelection");
            BtnSelection = view.GetCommon<Button>("BtnSelection");
        }
    }

    /// <summary>
    /// Looks up the panel's named child widgets once; the "First" parts go with the brown arrow and
    /// the "Second" parts with the green arrow.
    /// </summary>
    public class ViewObj
    {
        public Image BgFirstSelect;
        public Button BtnFirstSelect;
        public Text TextFirstSelect;
        public MGridLayoutGroup RootFirstSelect;
        public Image BgSecondSelect;
        public Button BtnSecondSelect;
        public Text TextSecondSelect;
        public MGridLayoutGroup RootSecondSelect;
        public GameObject Part_Selection;
        public GameObject FirstSelection;
        public GameObject SecondSelection;
        public GameObject BrownArrow;
        public GameObject GreenArrow;
        public Text TextSelect;

        public ViewObj(UIViewBase view)
        {
            BgFirstSelect = view.GetCommon<Image>("BgFirstSelect");
            BtnFirstSelect = view.GetCommon<Button>("BtnFirstSelect");
            TextFirstSelect = view.GetCommon<Text>("TextFirstSelect");
            RootFirstSelect = view.GetCommon<MGridLayoutGroup>("RootFirstSelect");

            BgSecondSelect = view.GetCommon<Image>("BgSecondSelect");
            BtnSecondSelect = view.GetCommon<Button>("BtnSecondSelect");
            TextSecondSelect = view.GetCommon<Text>("TextSecondSelect");
            RootSecondSelect = view.GetCommon<MGridLayoutGroup>("RootSecondSelect");

            Part_Selection = view.GetCommon<GameObject>("Part_Selection");
            FirstSelection = view.GetCommon<GameObject>("FirstSelection");
            SecondSelection = view.GetCommon<GameObject>("SecondSelection");

            BrownArrow = view.GetCommon<GameObject>("BrownArrow");
            GreenArrow = view.GetCommon<GameObject>("GreenArrow");

            TextSelect = view.GetCommon<Text>("TextSelect");
        }
    }

    private ViewObj mViewObj;
    /// <summary>
    /// Row pools reused between expansions, one per dropdown.
    /// </summary>
    private List<SelectObj> mFirstSelectionItemList = new List<SelectObj>();
    private List<SelectObj> mSecondSelectionItemList = new List<SelectObj>();
    /// <summary>
    /// Private copies of the name dictionaries, used to relabel a header when an option is clicked.
    /// </summary>
    private Dictionary<int, string> mFirstSelectNameDic;
    private Dictionary<int, string> mSecSelectNameDic;

    /// <summary>
    /// Keys currently selected in the first and second dropdown; both reset to 0 on every
    /// OpenPanel.
    /// </summary>
    private int mFirstValue;
    private int mSecValue;
    /// <summary>
    /// Records which dropdown was expanded last, so BtnEvt_ClickOption knows which value an option
    /// click sets.
    /// </summary>
    private bool mIsClickFirstSelection;

    #region action

    /// <summary>
    /// Callback run after each option pick; set through SetFreshItemDel.
    /// </summary>
    private System.Action<bool> mSelectClickDel;

    #endregion

    #region 界面打开关闭

    /// <summary>
    /// Both dictionaries must contain key 0, whose name becomes the initial header label. Keys are
    /// also expected to run from 0 to Count-1, because InitOptions reads them by position.
    /// </summary>
    public void OpenPanel(Dictionary<int, string> firstSelectNameDic,
        Dictionary<int, string> secSelectNameDic,
        bool isFilter, ExpandDirection startCorner)
    {
        if (mViewObj == null)
            mViewObj = new ViewObj(gameObject.GetComponent<UIViewBase>());
        Open();

        // Resetting here means a reopened panel always starts from key 0 in both dropdowns,
        // matching the labels set just below.
        mFirstValue = mSecValue = 0;
        mViewObj.TextSelect.text = LangMgr.GetText("筛选");
        mViewObj.TextSecondSelect.text = LangMgr.GetText(secSelectNameDic[0]);
        mViewObj.TextFirstSelect.text = LangMgr.GetText(firstSelectNameDic[0]);
        // The lambdas capture the caller's dictionaries and the isFilter flag, so each expansion
        // rebuilds its rows from them.
        UIExtend.SetOnClick(mViewObj.BtnFirstSelect, () => BtnEvt_ExpandOptions(firstSelectNameDic, true, isFilter));
        UIExtend.SetOnClick(mViewObj.BtnSecondSelect, () => BtnEvt_ExpandOptions(secSelectNameDic, false, isFilter));

        mFirstSelectNameDic = new Dictionary<int, string>(firstSelectNameDic);
        mSecSelectNameDic = new Dictionary<int, string>(secSelectNameDic);

        // Starts with both lists collapsed and both arrows at normal scale.
        CloseAllSelectPanel();
        ChangeGridTowards(startCorner);
    }

    // 更改展开方向
    private void ChangeGridTowards(ExpandDirection startCorner)
    {
        // Down pins each background at its top edge (pivot y 1) and fills the grid from the
        // top-left, so the list grows downward. Up pins the bottom edge (pivot y 0) and fills from
        // the bottom-left, so the list grows upward.
        if (startCorner == ExpandDirection.Down)
        {
            mViewObj.BgFirstSelect.transform.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, 17);
            mViewObj.BgFirstSelect.GetComponent<RectTransform>().pivot = new Vector2(0.5f, 1);
            mViewObj.RootFirstSelect.transform.localPosition = new Vector3(0, -96);
            mViewObj.RootFirstSelect.GetComponent<MGridLayoutGroup>().startCorner = MGridLayoutGroup.StartCorner.TopLeft;

            mViewObj.BgSecondSelect.transform.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, 17);
            mViewObj.BgSecondSelect.GetComponent<RectTransform>().pivot = new Vector2(0.5f, 1);
            mViewObj.RootSecondSelect.transform.localPosition = new Vector3(0, -96);
            mViewObj.RootSecondSelect.GetComponent<MGridLayoutGroup>().startCorner = MGridLayoutGroup.StartCorner.TopLeft;
        }
        else
        {
            mViewObj.BgFirstSelect.transform.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, 94);
            mViewObj.BgFirstSelect.GetComponent<RectTransform>().pivot = new Vector2(0.5f, 0);
            mViewObj.RootFirstSelect.transform.localPosition = new Vector3(0, 0);
            mViewObj.RootFirstSelect.GetComponent<MGridLayoutGroup>().startCorner = MGridLayoutGroup.StartCorner.BottomLeft;

            mViewObj.BgSecondSelect.transform.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, 94);
            mViewObj.BgSecondSelect.GetComponent<RectTransform>().pivot = new Vector2(0.5f, 0);
            mViewObj.RootSecondSelect.transform.localPosition = new Vector3(0, 0);
            mViewObj.RootSecondSelect.GetComponent<MGridLayoutGroup>().startCorner = MGridLayoutGroup.StartCorner.BottomLeft;
        }
    }

    #endregion

    #region Options

    /// <summary>
    /// Toggles one dropdown open or closed, always closes the other, and rebuilds the opened one's
    /// rows. The first list is filtered by the second dropdown's value, and the second list by the
    /// first's.
    /// </summary>
    private void BtnEvt_ExpandOptions(Dictionary<int, string> selectNameDic, bool isFirstSelect, bool isFilter)
    {
        if (isFirstSelect)
        {
            // If the other list was open, its arrow is reset before that list is closed, so each
            // arrow's flip stays in step with its own list.
            if (mViewObj.SecondSelection.activeInHierarchy) mViewObj.GreenArrow.transform.localScale = Vector3.one;
            mViewObj.FirstSelection.SetActive(!mViewObj.FirstSelection.activeInHierarchy);
            mViewObj.SecondSelection.SetActive(false);

            mIsClickFirstSelection = true;

            InitOptions(mFirstSelectionItemList, selectNameDic, mViewObj.RootFirstSelect, mViewObj.BgFirstSelect, "bg_kuang_23", isFilter, mSecValue);
            // Negating the y scale flips the arrow on every click, in step with the toggle of the
            // list above: an open list shows a flipped arrow, a closed one an upright arrow.
            mViewObj.BrownArrow.transform.localScale = new Vector3(mViewObj.BrownArrow.transform.localScale.x, -mViewObj.BrownArrow.transform.localScale.y, mViewObj.BrownArrow.transform.localScale.z);
        }
        else
        {
            if (mViewObj.FirstSelection.activeInHierarchy) mViewObj.BrownArrow.transform.localScale = Vector3.one;
            mViewObj.SecondSelection.SetActive(!mViewObj.SecondSelection.activeInHierarchy);
            mViewObj.FirstSelection.SetActive(false);

            mIsClickFirstSelection = false;

            InitOptions(mSecondSelectionItemList, selectNameDic, mViewObj.RootSecondSelect, mViewObj.BgSecondSelect, "bg_kuang_24", isFilter, mFirstValue);
            mViewObj.GreenArrow.transform.localScale = new Vector3(mViewObj.GreenArrow.transform.localScale.x, -mViewObj.GreenArrow.transform.localScale.y, mViewObj.GreenArrow.transform.localScale.z);
        }
    }

    /// <summary>
    /// Instantiates count rows from Part_Selection under root, sizes the background to fit them,
    /// and binds each row to its dictionary key. Rows are rebuilt on every call, including when the
    /// list is being collapsed.
    /// </summary>
    public void InitOptions(List<SelectObj> selectObjList,
        Dictionary<int, string> selectNameDic, MGridLayoutGroup root, Image bg, string btnBg,
        bool isFilter, int filterVal)
    {
        // Key 0 is never hidden, so a filter value of 0 keeps every entry.
        int count = isFilter && filterVal != 0 ? selectNameDic.Count - 1 : selectNameDic.Count;
        selectObjList = TAppUtility.Instance.AddViewInstantiate(selectObjList, mViewObj.Part_Selection, root, count);
        // Height is 28, plus the template row height for each row, plus 4 between rows; e.g. 3
        // rows of height 40 give 28 + 120 + 8 = 156.
        bg.GetComponent<RectTransform>().sizeDelta = new Vector2(260, 28 + count * mViewObj.Part_Selection.GetComponent<RectTransform>().sizeDelta.y + (count - 1) * 4);

        List<int> selectIdxList = new List<int>();
        List<string> text = new List<string>();
        for (int i = 0; i < selectNameDic.Count; i++)
        {
            // With names for keys 0, 1 and 2 and filterVal 2, this yields labels for keys 0 and 1
            // and selectIdxList [0, 1], so row i maps back to its real key.
            if (isFilter && filterVal != 0 && i == filterVal) continue;
            text.Add(selectNameDic[i]);
            selectIdxList.Add(i);
        }

        for (int i = 0; i < count; i++)
        {
            // Copy of the loop index, so each click lambda captures its own row rather than the
            // final value of i.
            int tempIdx = i;
            selectObjList[i].TextSelection.text = LangMgr.GetText(text[i]);
            UIExtend.SetOnClick(selectObjList[i].BtnSelection, () => BtnEvt_ClickOption(selectIdxList[tempIdx]));
            selectObjList[i].BtnSelection.GetComponent<Image>().sprite = UIRootMgr.Instance.CommonAtlas.GetSprite(btnBg);
        }
    }

    /// <summary>
    /// Closes both lists, stores the key in whichever dropdown was expanded last, relabels that
    /// header from the saved dictionary, then tells the owner to refresh with resetPos true.
    /// </summary>
    private void BtnEvt_ClickOption(int selectionIdx = 0)
    {
        CloseAllSelectPanel();
        if (mIsClickFirstSelection)
        {
            mFirstValue = selectionIdx;
            mViewObj.TextFirstSelect.text = LangMgr.GetText(mFirstSelectNameDic[selectionIdx]);
        }
        else
        {
            mSecValue = selectionIdx;
            mViewObj.TextSecondSelect.text = LangMgr.GetText(mSecSelectNameDic[selectionIdx]);
        }

        FreshItem(true);
    }

    #endregion

    /// <summary>
    /// Registers the callback invoked after each option pick; passing null stops the notifications,
    /// because FreshItem uses a null-conditional call.
    /// </summary>
    public void SetFreshItemDel(System.Action<bool> selectClickDel)
    {
        mSelectClickDel = selectClickDel;
    }

    private void FreshItem(bool resetPos)
    {
        mSelectClickDel?.Invoke(resetPos);
    }

    /// <summary>
    /// Returns a new list with the first dropdown's key at index 0 and the second's at index 1.
    /// </summary>
    public List<int> GetSelectValue()
    {
        List<int> selectList = new List<int>();
        selectList.Add(mFirstValue);
        selectList.Add(mSecValue);

        return selectList;
    }

    /// <summary>
    /// Collapses both lists and restores both arrows to unflipped scale. It uses mViewObj, so
    /// callers must have opened the panel first.
    /// </summary>
    public void CloseAllSelectPanel()
    {
        mViewObj.FirstSelection.SetActive(false);
        mViewObj.SecondSelection.SetActive(false);
        mViewObj.BrownArrow.transform.localScale = Vector3.one;
        mViewObj.GreenArrow.transform.localScale = Vector3.one;
    }
}
