/*
 * Window for learning a passive skill or talent into one slot of a hero. Init shows the book now
 * in slot mPlotPos of the hero at mHeroPos. It then shows either the recover panel, when the
 * pending recovery record belongs to this hero, or the backpack books that can be learned given
 * the current book and the hero's mutex ids. Picking a book asks for confirmation and then sends
 * the use request; the recover panel sends recover or give up. Both server replies only clear the
 * loading flag, read the packet and close the window.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 被动技能/天赋领悟：显示英雄该格当前的技能书，列出背包中可领悟的同类技能书，点选后使用；
/// 该英雄有等待恢复的技能书时，只显示恢复（花钻石）或放弃；服务器答复后关闭（英雄与背包由快照刷新）
/// </summary>
public class Window_PassiveSpellStudy : WindowBase
{
    public class ViewObj
    {
        public Button BtnMask;
        public Button BtnClose;
        public Text TextTitle;
        public Image CurFrame;
        public Image CurIcon;
        public Text TextCurName;
        public Text TextCurDesc;
        public GameObject RootBooks;
        public GameObject Part_ItemSpellBook;
        public Text TextTips;
        public GameObject RootRecover;
        public Text TextRecover;
        public TextButton TBtnRecover;
        public TextButton TBtnGiveUp;

        public ViewObj(UIViewBase view)
        {
            BtnMask = view.GetCommon<Button>("BtnMask");
            BtnClose = view.GetCommon<Button>("BtnClose");
            TextTitle = view.GetCommon<Text>("TextTitle");
            CurFrame = view.GetCommon<Image>("CurFrame");
            CurIcon = view.GetCommon<Image>("CurIcon");
            TextCurName = view.GetCommon<Text>("TextCurName");
            TextCurDesc = view.GetCommon<Text>("TextCurDesc");
            RootBooks = view.GetCommon<GameObject>("RootBooks");
            Part_ItemSpellBook = view.GetCommon<GameObject>("Part_ItemSpellBook");
            TextTips = view.GetCommon<Text>("TextTips");
            RootRecover = view.GetCommon<GameObject>("RootRecover");
            TextRecover = view.GetCommon<Text>("TextRecover");
            TBtnRecover = view.GetCommon<TextButton>("TBtnRecover");
            TBtnGiveUp = view.GetCommon<TextButton>("TBtnGiveUp");
        }
    }

    /// <summary>
    /// 一本可领悟的技能书
    /// </summary>
    public class SpellBookObj : SmallViewObj
    {
        public Button BtnFrame;
        public Image Icon;
        public Text TextName;
        public Text TextNum;

        public override void Init(UIViewBase view)
        {
            if (View != null) return;
            base.Init(view);
            BtnFrame = view.GetCommon<Button>("BtnFrame");
            Icon = view.GetCommon<Image>("Icon");
            TextName = view.GetCommon<Text>("TextName");
            TextNum = view.GetCommon<Text>("TextNum");
        }
    }

    private ViewObj mViewObj;
    private List<SpellBookObj> mBookList = new List<SpellBookObj>();
    /// <summary>
    /// Inventory position of the hero; used for the lookup and in both requests.
    /// </summary>
    private int mHeroPos;
    /// <summary>
    /// Slot index within the hero's passive or talent slots.
    /// </summary>
    private int mPlotPos;
    /// <summary>
    /// Talent selects talent slots and books; any other value is handled as a passive skill.
    /// </summary>
    private CSpellBook.SpellBookEnum mBookEnum;

    public void OpenWindow(int heroPos, int plotPos, CSpellBook.SpellBookEnum bookEnum)
    {
        if (mViewObj == null)
        {
            mViewObj = new ViewObj(mViewBase);
        }
        OpenWin();
        mHeroPos = heroPos;
        mPlotPos = plotPos;
        mBookEnum = bookEnum;

        UIExtend.SetOnClick(mViewObj.BtnMask, () => CloseWindow());
        UIExtend.SetOnAduioClick(mViewObj.BtnClose, () => CloseWindow());
        UIExtend.SetOnAduioClick(mViewObj.TBtnRecover, () => BtnEvt_Recover(true));
        UIExtend.SetOnAduioClick(mViewObj.TBtnGiveUp, () => BtnEvt_Recover(false));
        // Both replies are registered on each open; Init then builds the contents from the current
        // state.
        RegisterNetCodeHandlerSym(SymmetricEnum.UseSpellBook, S2C_UseSpellBook);
        RegisterNetCodeHandlerSym(SymmetricEnum.RecoverSpellBook, S2C_RecoverSpellBook);
        Init();
    }

    public override void FreshConstText()
    {
        mViewObj.TBtnRecover.TextBtn.text = LangMgr.GetText("恢复");
        mViewObj.TBtnGiveUp.TextBtn.text = LangMgr.GetText("放弃");
        base.FreshConstText();
    }

    private void Init()
    {
        bool isTalent = mBookEnum == CSpellBook.SpellBookEnum.Talent;
        mViewObj.TextTitle.text = LangMgr.GetText(isTalent ? "领悟被动天赋" : "领悟被动技能");
        // The hero at mHeroPos must exist, since its methods are called below without a null
        // check.
        HeroItem hero = PlayerPrefsBridge.Instance.GetHeroByPosInInventoryNoCopy(mHeroPos);

        // 当前格子的技能书
        CSpellBook curBook = CSpellBook.Fetcher.GetCSpellBookNoCopy(hero.GetPassiveId(isTalent, mPlotPos));
        // When the slot has no book, the not-learned text shows and the current icons are left
        // unchanged.
        if (curBook != null)
        {
            InitBookIcon(mViewObj.CurFrame, mViewObj.CurIcon, curBook);
            mViewObj.TextCurName.text = LangMgr.GetText(curBook.Name);
            mViewObj.TextCurDesc.text = curBook.Desc;
        }
        else
        {
            mViewObj.TextCurName.text = LangMgr.GetText("未领悟");
            mViewObj.TextCurDesc.text = string.Empty;
        }

        // 该英雄有等待恢复的技能书
        SpellBookRecover recover = PlayerPrefsBridge.Instance.TrainAccessor.SpellBookRecover;
        // SpellBookIdx above 0 means a recovery is pending; a pending recovery for another hero
        // leaves this window in learning mode.
        bool isRecover = recover.SpellBookIdx > 0 && recover.HeroPos == mHeroPos;
        mViewObj.RootRecover.SetActive(isRecover);
        mViewObj.RootBooks.SetActive(!isRecover);
        if (isRecover)
        {
            CSpellBook recoverBook = CSpellBook.Fetcher.GetCSpellBookNoCopy(recover.SpellBookIdx);
            mViewObj.TextRecover.text = LangMgr.GetTextFormat("是否花费{0}钻石恢复{1}?", recover.GetRecoverDiamond(), recoverBook != null ? LangMgr.GetText(recoverBook.Name) : string.Empty);
            // In recover mode the book list is hidden and not rebuilt.
            return;
        }

        // The current book's MutexId (0 for an empty slot) and the talent flag give the hero's
        // mutex ids; these and the current book Idx filter the backpack list.
        List<int> mutexIds = hero.GetPassiveMutexIds(curBook != null ? curBook.MutexId : 0, isTalent);
        List<SpellBookInfo> books = PlayerPrefsBridge.Instance.GetSpellBookCanStudy(curBook != null ? curBook.Idx : 0, mutexIds, mBookEnum);
        mViewObj.TextTips.text = books.Count == 0 ? LangMgr.GetText("没有可领悟的技能书") : string.Empty;
        mBookList = TAppUtility.Instance.AddViewInstantiate(mBookList, mViewObj.Part_ItemSpellBook, mViewObj.RootBooks.transform, books.Count, true);
        for (int i = 0; i < books.Count; i++)
        {
            SpellBookInfo book = books[i];
            // The list item's button image serves as the quality frame.
            InitBookIcon(mBookList[i].BtnFrame.image, mBookList[i].Icon, book.CSpellBook);
            mBookList[i].TextName.text = LangMgr.GetText(book.Name);
            mBookList[i].TextNum.text = book.CurNum.ToString();
            // book is a per-iteration local, so each click uses its own entry.
            UIExtend.SetOnAduioClick(mBookList[i].BtnFrame, () => BtnEvt_UseBook(book));
        }
    }

    private void InitBookIcon(Image frame, Image icon, CSpellBook book)
    {
        frame.sprite = UIRootMgr.Instance.CommonAtlas.GetSprite(CSpellBook.GetFrameByQuality(book.Quality));
        icon.sprite = UIRootMgr.Instance.ItemIconAtlas.GetSprite(book.Icon);
    }

    private void BtnEvt_UseBook(SpellBookInfo book)
    {
        // Nothing is sent until the player confirms in the shared MessageBox.
        UIRootMgr.Instance.MessageBox.ShowInfo_HaveCancel(LangMgr.GetTextFormat("是否使用{0}领悟?", LangMgr.GetText(book.Name)), () =>
        {
            // Sends the hero position, book Idx, slot and the talent flag.
            GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_UseSpellBook(mHeroPos, book.Idx, mPlotPos, mBookEnum == CSpellBook.SpellBookEnum.Talent), true);
        });
    }

    private void BtnEvt_Recover(bool isRecover)
    {
        // true recovers the pending book for diamonds, false gives it up.
        GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_RecoverSpellBook(isRecover), true);
    }

    private void S2C_UseSpellBook(BinaryReader ios)
    {
        UIRootMgr.Instance.IsLoading = false;
        // The packet is read but its fields are not used; the window just closes.
        MessageBridge.Instance.GetPacket_S2C<SymmetricPacket.S2C_UseSpellBook>(SymmetricEnum.UseSpellBook, ios);
        CloseWindow();
    }

    private void S2C_RecoverSpellBook(BinaryReader ios)
    {
        UIRootMgr.Instance.IsLoading = false;
        MessageBridge.Instance.GetPacket_S2C<SymmetricPacket.S2C_RecoverSpellBook>(SymmetricEnum.RecoverSpellBook, ios);
        CloseWindow();
    }
}
