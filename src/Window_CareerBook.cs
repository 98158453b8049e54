/*
 * Shows a career collection book: a carousel of species cards and, for the centered species, a
 * scrolling list of its careers shown locked or unlocked. Init sums the unlocked bits over every
 * stored species bit set for the overall ratio, then starts the carousel. The carousel calls
 * InitCardObjs to wrap its card views, FreshCardItem to fill a slot, and SetCurSpecies when the
 * centered card changes. SetCurSpecies loads that species' career list and unlock bits and
 * restarts the Scroller, which calls FreshScrollItem for each index to reuse or create a
 * CareerObj. A click on an entry opens Window_CareerInfo with the career's Idx and the current
 * carousel position.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class Window_CareerBook : WindowBase {

    /// <summary>
    /// One entry in the career list; Init is skipped when View is already set, so a recycled object
    /// keeps its looked-up widgets.
    /// </summary>
    public class CareerObj : ItemIndexLineObj {
        public Button BtnFrame;
        public Image BgHead;
        public Image IconHead;
        public Text TextCareer;
        public GameObject Head;
        public GameObject Lock;

        public CareerObj() : base() { }

        public override void Init(UIViewBase view) {
            if (View != null) return;
            base.Init(view);

            BtnFrame = view.GetCommon<Button>("BtnFrame");
            BgHead = view.GetCommon<Image>("BgHead");
            IconHead = view.GetCommon<Image>("IconHead");
            TextCareer = view.GetCommon<Text>("TextCareer");
            Lock = view.GetCommon<GameObject>("Lock");
            Head = view.GetCommon<GameObject>("Head");
        }

        public void InitItem(CBookCareer book) {
            BtnFrame.enabled = true;
            Lock.SetActive(false);
            Head.SetActive(true);
            BgHead.color = TUtility.Switch16ToColor(book.SpeciesColor);
            BtnFrame.image.sprite = UIRootMgr.Instance.CommonAtlas.GetSprite(book.HeadFrame);
            IconHead.sprite = UIRootMgr.Instance.HeadIconAtlas.GetSprite(book.Head);
            TextCareer.text = LangMgr.GetText(book.Name);
        }

        /// <summary>
        /// Locked look: the frame button is disabled, so the click handler set in FreshScrollItem
        /// cannot fire, and the name is hidden.
        /// </summary>
        public void InitNull() {
            BtnFrame.enabled = false;
            Lock.SetActive(true);
            Head.SetActive(false);
            BtnFrame.image.sprite = UIRootMgr.Instance.CommonAtlas.GetSprite("btn_touxiangkuang_1");
            TextCareer.text = "???";
        }
    }

    public class CardObj : SmallViewObj {
        public RawImage HeroTex;
        public Text TextSpecies;
        public Image BgColor;
        /// <summary>
        /// -100 never equals a real item index, so the first FreshCardItem call on a card always
        /// fills it.
        /// </summary>
        public int ItemIndex = -100;

        public override void Init(UIViewBase view) {
            if (View != null) return;
            base.Init(view);

            HeroTex = view.GetCommon<RawImage>("HeroTex");
            TextSpecies = view.GetCommon<Text>("TextSpecies");
            BgColor = view.GetCommon<Image>("BgColor");
        }
    }

    public class ViewObj {
        public GameObject Part_ItemCareer;

        public UIScrollerLine Scroller;
        public EnhanceScrollView EnhanceScrollView;

        public Text TextUnlockNumAll;
        public Text TextUnlockNum;
        public Text TextUnlockTitle;
        public Text TextUnlockAllTitle;

        public ViewObj(UIViewBase view) {
            Part_ItemCareer = view.GetCommon<GameObject>("Part_ItemCareer");
            Scroller = view.GetCommon<UIScrollerLine>("Scroller");
            EnhanceScrollView = view.GetCommon<EnhanceScrollView>("EnhanceScrollView");
            TextUnlockNumAll = view.GetCommon<Text>("TextUnlockNumAll");
            TextUnlockNum = view.GetCommon<Text>("TextUnlockNum");
            TextUnlockTitle = view.GetCommon<Text>("TextUnlockTitle");
            TextUnlockAllTitle = view.GetCommon<Text>("TextUnlockAllTitle");
        }
    }

    private ViewObj mViewObj;
    private Dictionary<int, CareerObj> mCareerObjDic = new Dictionary<int, CareerObj>();
    private List<CBookCareer> mBookCareerList = new List<CBookCareer>();
    private Dictionary<int, List<CBookCareer>> mBookListDic = new Dictionary<int, List<CBookCareer>>();
    private List<CardObj> mCardObjList = new List<CardObj>();
    private Dictionary<int, Texture> mTotalCardDic = new Dictionary<int, Texture>();
    private Dictionary<int, string> mSpeciesNameDic = new Dictionary<int, string>();
    /// <summary>
    /// Maps a carousel position to a species id; filled in InitEnhanceScrollView.
    /// </summary>
    private int[] mSpeciesArray = new int[] { };
    private TBigInteger mCurSpeciesUnlcokBinary = new TBigInteger();
    /// <summary>
    /// -1 so that the first SetCurSpecies call, for any index, loads a species.
    /// </summary>
    private int mCurIndex = -1;

    //打开界面调用
    public void OpenWindow(int index = 0) {
        if (mViewObj == null) {
            mViewObj = new ViewObj(mViewBase);
        }
        OpenWin();

        Init(index);
    }

    private void Init(int index) {
        // Counts set bits across all species entries. For example, species bit sets with 3 and 4
        // bits set show 7 over the constant total.
        int totalUnlocked = 0;
        Dictionary<int, TBigInteger> bookDic = PlayerPrefsBridge.Instance.PlayerData.BookCareerBinaryDic;
        foreach (TBigInteger book in bookDic.Values) {
            totalUnlocked = totalUnlocked + TUtility.GetBinaryOwnNum(book);
        }
        mViewObj.TextUnlockNumAll.text = string.Format("{0}/{1}", totalUnlocked, GameConstUtils.num_career_book);

        InitEnhanceScrollView(index);
    }

    public override void FreshConstText() {
        base.FreshConstText();
        mViewObj.TextUnlockAllTitle.text = LangMgr.GetText("总解锁率");
    }

    private void InitEnhanceScrollView(int index) {

        // Five cards in the carousel, one per species id 1 to 5, and startCenterIndex picks which
        // one is centered first.
        int col = 5;
        int row = 5;
        mSpeciesArray = new int[] { 1, 2, 3, 4, 5 };
        mViewObj.EnhanceScrollView.startCenterIndex = index;
        mViewObj.EnhanceScrollView.Init(col, row, InitCardObjs, FreshCardItem, this.SetCurSpecies, index == 0);
    }

    private void SetCurSpecies(int index) {
        // The carousel may report the same centered index repeatedly; reloading only on a change
        // avoids rebuilding the list.
        if (mCurIndex == index)
            return;
        mCurIndex = index;
        InitSpeciesBook(mSpeciesArray[index]);
    }

    private void InitCardObjs(List<UIViewBase> cardObjs) {
        if (mCardObjList == null) {
            mCardObjList = new List<CardObj>();
        }
        // Starts at the current count, so only card views not yet wrapped get a CardObj and
        // repeated calls add nothing twice.
        for (int c = mCardObjList.Count; c < cardObjs.Count; c++) {
            UIViewBase view = cardObjs[c];
            CardObj cardObj = new CardObj();
            cardObj.Init(view);
            mCardObjList.Add(cardObj);
        }
    }

    /// <summary>
    /// realIndex selects the card slot and itemIndex the species position it now shows. The card is
    /// refilled only when that position changes.
    /// </summary>
    private void FreshCardItem(int realIndex, int itemIndex) {
        if (realIndex >= mCardObjList.Count)
            return;
        CardObj cardItem = mCardObjList[realIndex];
        if (cardItem.ItemIndex != itemIndex) {
            cardItem.ItemIndex = itemIndex;

            CBookCareer info = CBookCareer.Fetcher.GetCBookCareerBySpeciesNoCopy(mSpeciesArray[itemIndex]);
            // Texture and species name are loaded once per position and reused when a slot shows
            // that position again. SetCurSpecies later reads the name cached here for the current
            // position.
            if (!mTotalCardDic.ContainsKey(itemIndex)) {
                mTotalCardDic[itemIndex] = GetAsset<Texture>(SharedAsset.Instance.LoadSpritePart<Texture>(info.Pic));
                mSpeciesNameDic[itemIndex] = CSpecies.GetSpeciesName(mSpeciesArray[itemIndex]);
            }

            cardItem.BgColor.color = TUtility.Switch16ToColor(info.SpeciesColor);
            cardItem.HeroTex.texture = mTotalCardDic[itemIndex];
            cardItem.TextSpecies.text = mSpeciesNameDic[itemIndex];
        }
    }

    // 刷新滚动列表
    public void FreshScrollItem(int index) {

        // Guards against indexes past the current species' list, which is replaced whenever the
        // species changes.
        if (index >= mBookCareerList.Count || mBookCareerList[index] == null) {
            TDebug.LogError(string.Format("Item不存在；index:{0}", index));
            return;
        }

        CareerObj obj = null;
        // Reuses a row returned to the scroller's unused queue; otherwise a new row is
        // instantiated from the Part_ItemCareer template.
        if (mViewObj.Scroller._unUsedQueue.Count > 0)
            obj = mViewObj.Scroller._unUsedQueue.Dequeue() as CareerObj;
        else {
            obj = new CareerObj();
            obj.Init(mViewObj.Scroller.GetNewObj(mViewObj.Scroller._content, mViewObj.Part_ItemCareer));
        }
        obj.Scroller = mViewObj.Scroller;
        obj.Index = index;
        mViewObj.Scroller._itemList.Add(obj);

        // The career's CareerSort is the bit position in this species' unlock set; a clear bit
        // shows the locked look.
        if (mCurSpeciesUnlcokBinary.IsTrueInLayer(mBookCareerList[index].CareerSort)) {
            obj.InitItem(mBookCareerList[index]);
        }
        else {
            obj.InitNull();
        }

        // Copying Idx into a local gives the closure the career for this call, even after the row
        // object is recycled for another index.
        int tempIdx = mBookCareerList[index].Idx;
        obj.BtnFrame.SetOnClick(() => { this.BtnEvt_OpenCareerInfo(tempIdx); });
        // Keeps the latest row for each index, replacing an earlier one for the same index.
        if (!mCareerObjDic.ContainsKey(index))
            mCareerObjDic.Add(index, obj);
        else
            mCareerObjDic[index] = obj;
    }

    private void InitSpeciesBook(int species) {
        if (!mBookListDic.ContainsKey(species)) {
            mBookCareerList = CBookCareer.Fetcher.GetCBookCareerListNoCopy(species);
            mBookCareerList.Sort((CBookCareer x, CBookCareer y) =>
            {
                return x.Idx.CompareTo(y.Idx);
            });
        }
        else {
            mBookCareerList = mBookListDic[species];
        }

        // A species with no stored bit set gets an empty one, so every career shows as locked and
        // the count is 0.
        if (PlayerPrefsBridge.Instance.PlayerData.BookCareerBinaryDic.ContainsKey(species)) {
            mCurSpeciesUnlcokBinary = PlayerPrefsBridge.Instance.PlayerData.BookCareerBinaryDic[species];
        }
        else {
            mCurSpeciesUnlcokBinary = new TBigInteger();
        }
        int unlockNum = TUtility.GetBinaryOwnNum(mCurSpeciesUnlcokBinary);
        // Relies on FreshCardItem having cached the name for mCurIndex before the carousel reports
        // it as centered.
        mViewObj.TextUnlockTitle.text = LangMgr.GetTextFormat("{0}族解锁率", mSpeciesNameDic[mCurIndex]);
        mViewObj.TextUnlockNum.text = LangMgr.GetTextFormat("{0}/{1}", unlockNum, mBookCareerList.Count);

        // Clears the index-to-row map before the scroller refills it for the new species.
        Reset();

        // The scroller is given the list length and calls FreshScrollItem for the indexes it
        // needs.
        mViewObj.Scroller.Init((int n) =>
        {
            this.FreshScrollItem(n);
        }, mBookCareerList.Count);
    }

    private void Reset() {
        mCareerObjDic.Clear();
    }

    private void BtnEvt_OpenCareerInfo(int bookCareerIdx) {
        // Passes the career Idx plus the carousel position, not the species id.
        UIRootMgr.Instance.OpenWindow<Window_CareerInfo>(WinName.Window_CareerInfo, CloseUIEvent.None).OpenWindow(bookCareerIdx, mCurIndex);
    }
}
