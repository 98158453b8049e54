/*
 * Shows a window where the player picks a food from their inventory to feed the hero at a given
 * inventory position. It previews how that food would raise the hero's five prom bars, then sends
 * the feed request to the server. OpenWindow builds the widget bindings once, registers the
 * S2C_FeedHero reply handler and calls Init, which stores the hero position and fills the food
 * scroller through InitFoods. The scroller builds each slot with FreshScrollItem, and clicks go
 * through BtnEvt_SelectItem, which fills the detail panel and bars via FreshHeroItem. mFoodList,
 * mFoodItemDic and mCurSelectIndex are shared by these steps and rebuilt or reused when a feed
 * reply arrives.
 */
using System.Collections.Generic;
using System.IO;
using static SymmetricPacket;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// 喂养英雄窗口
/// </summary>
public class Window_FeedHero : WindowBase
{
    /// <summary>
    /// Looks up every widget by name once. The two bar lists are filled in the same red, blue,
    /// green, orange, purple order, so index k in both refers to the same attribute, which
    /// FreshHeroItem relies on when it uses one barIndex for both.
    /// </summary>
    public class ViewObj
    {
        public Button BtnMask;
        public Button BtnClose;

        public GameObject Part_ScrollerItem;
        public UIScrollerLine Scroller;

        public Image IconFood;
        public Text TextDesc;
        public Button BtnFeed;
        public Image FrameFood;
        public Text TextName;

        public Transform Selected;
        public GameObject FoodInfo;
        public Text TextTips;
        public Text TextLevel;

        public NumPointProgress ExpScrollBar;

        public ProgressScrollFilled BarPurple1;
        public ProgressScrollFilled BarOrange1;
        public ProgressScrollFilled BarGreen1;
        public ProgressScrollFilled BarBlue1;
        public ProgressScrollFilled BarRed1;
        public ProgressScrollFilled BarPurple0;
        public ProgressScrollFilled BarOrange0;
        public ProgressScrollFilled BarGreen0;
        public ProgressScrollFilled BarBlue0;
        public ProgressScrollFilled BarRed0;

        public List<ProgressScrollFilled> ProgressBarList;
        public List<ProgressScrollFilled> ProgressAddBarList;

        public Transform PromScrollBar;
        public TextButton BtnToKitchen;
        public ViewObj(UIViewBase view)
        {
            BtnMask = view.GetCommon<Button>("BtnMask");
            BtnClose = view.GetCommon<Button>("BtnClose");
            Part_ScrollerItem = view.GetCommon<GameObject>("Part_ScrollerItem");
            Scroller = view.GetCommon<UIScrollerLine>("Scroller");
            IconFood = view.GetCommon<Image>("IconFood");
            TextDesc = view.GetCommon<Text>("TextDesc");
            BtnFeed = view.GetCommon<Button>("BtnFeed");
            FrameFood = view.GetCommon<Image>("FrameFood");
            TextName = view.GetCommon<Text>("TextName");
            Selected = view.GetCommon<Transform>("Selected");
            FoodInfo = view.GetCommon<GameObject>("FoodInfo");
            TextTips = view.GetCommon<Text>("TextTips");
            ExpScrollBar = view.GetCommon<NumPointProgress>("ExpScrollBar");

            BarPurple1 = view.GetCommon<ProgressScrollFilled>("BarPurple1");
            BarOrange1 = view.GetCommon<ProgressScrollFilled>("BarOrange1");
            BarGreen1 = view.GetCommon<ProgressScrollFilled>("BarGreen1");
            BarBlue1 = view.GetCommon<ProgressScrollFilled>("BarBlue1");
            BarRed1 = view.GetCommon<ProgressScrollFilled>("BarRed1");
            BarPurple0 = view.GetCommon<ProgressScrollFilled>("BarPurple0");
            BarOrange0 = view.GetCommon<ProgressScrollFilled>("BarOrange0");
            BarGreen0 = view.GetCommon<ProgressScrollFilled>("BarGreen0");
            BarBlue0 = view.GetCommon<ProgressScrollFilled>("BarBlue0");
            BarRed0 = view.GetCommon<ProgressScrollFilled>("BarRed0");

            TextLevel = view.GetCommon<Text>("TextLevel");
            BtnToKitchen = view.GetCommon<TextButton>("BtnToKitchen");

            // The "1" bars show the value after feeding, drawn beside the "0" bars holding the
            // current value; their order must stay in step with ProgressBarList.
            ProgressAddBarList = new List<ProgressScrollFilled>();
            ProgressAddBarList.Add(BarRed1);
            ProgressAddBarList.Add(BarBlue1);
            ProgressAddBarList.Add(BarGreen1);
            ProgressAddBarList.Add(BarOrange1);
            ProgressAddBarList.Add(BarPurple1);

            PromScrollBar = view.GetCommon<Transform>("PromScrollBar");

            ProgressBarList = new List<ProgressScrollFilled>();
            ProgressBarList.Add(BarRed0);
            ProgressBarList.Add(BarBlue0);
            ProgressBarList.Add(BarGreen0);
            ProgressBarList.Add(BarOrange0);
            ProgressBarList.Add(BarPurple0);
        }
    }

    /// <summary>
    /// Created on the first OpenWindow and reused on every later open.
    /// </summary>
    private ViewObj mViewObj;

    /// <summary>
    /// Index into mFoodList of the selected food; it survives a feed so the reply can reselect the
    /// same position.
    /// </summary>
    private int mCurSelectIndex;
    private int mCurFeedHeroPos;

    /// <summary>
    /// Maps a scroller slot index to the item object last built for it; it is cleared on each
    /// InitFoods, so selection only finds slots built for the current list.
    /// </summary>
    private Dictionary<int, FoodItemObj> mFoodItemDic = new Dictionary<int, FoodItemObj>();
    private List<FoodInfo> mFoodList = new List<FoodInfo>();
    /// <summary>
    /// heroPos is the hero's inventory position, used for every hero lookup and in the feed
    /// request.
    /// </summary>
    public void OpenWindow(int heroPos)
    {
        if (mViewObj == null)
        {
            mViewObj = new ViewObj(mViewBase);
        }
        OpenWin();
        RegisterNetCodeHandlerSym(SymmetricEnum.FeedHero, S2C_FeedHero);
        mViewObj.BtnMask.SetOnClick(() =>
        {
            CloseWindow();
        });
        mViewObj.BtnClose.SetOnAduioClick(() =>
        {
            CloseWindow();
        });
        Init(heroPos);
    }

    private void Init(int heroPos)
    {
        mCurFeedHeroPos = heroPos;
        InitFoods();
        // The step-13 guide is pointed at PromScrollBar only while that step is still pending.
        if (Window_Guide.IsNeedGuide(GuideStepNum._13))
        {
            Window_Guide.CheckGuide(GuideStepNum._13, mViewObj.PromScrollBar);
        }
    }

    /// <summary>
    /// Fills the exp bar against the level-up Number for the hero's current level, then draws prom
    /// types 1 to 5 onto bars 0 to 4.
    /// </summary>
    private void FreshHeroItem(CFood selectedFood)
    {
        var heroItem = PlayerPrefsBridge.Instance.GetHeroByPosInInventoryNoCopy(mCurFeedHeroPos);
        var cLevelup = CHeroLevelUp.Fetcher.GetCLevelUpByNoCopy(heroItem.CurLevel);
        mViewObj.ExpScrollBar.Fresh(heroItem.CurExp, cLevelup.Number, LangMgr.GetText("经验"));
        mViewObj.TextLevel.text = cLevelup.Level.ToString();
        var promMap = heroItem.PromFakeMap;

        for (int i = 1, max = 6; i < max; i++)
        {
            var prom = (PromType)(byte)i;
            int promVal = promMap.ContainsKey(prom) ? promMap[prom] : 0;
            // Only the last two digits fill a bar, e.g. promVal 237 gives promNum 37 and a bar at
            // 0.37.
            int promNum = promVal % 100;
            int barIndex = i - 1;
            // Skips prom types with no matching bar, so a shorter bar list cannot throw.
            if (barIndex >= mViewObj.ProgressBarList.Count)
            {
                continue;
            }
            if (selectedFood != null)
            {
                // Missing AttValue entries count as 0. With promNum 37 and an add value of 10, the
                // base bar shows 0.37 and the add bar 0.47.
                int promAddVal = i - 1 < selectedFood.AttValue.Length ? selectedFood.AttValue[i - 1] : 0;
                if (promAddVal > 0)
                {
                    mViewObj.ProgressBarList[barIndex].Fresh((promNum) / 100f);
                    mViewObj.ProgressAddBarList[barIndex].Fresh((promNum + promAddVal) / 100f);
                }
                else
                {
                    mViewObj.ProgressBarList[barIndex].Fresh(promNum / 100f);
                    // Without a gain for this attribute, or with no food selected, the add bar is
                    // emptied so nothing from an earlier selection remains.
                    mViewObj.ProgressAddBarList[barIndex].Fresh(0);

                }
            }
            else
            {
                mViewObj.ProgressBarList[barIndex].Fresh(promNum / 100f);
                mViewObj.ProgressAddBarList[barIndex].Fresh(0f);
            }
        }
    }

    /// <summary>
    /// 初始化食物
    /// </summary>
    /// <param name="selectIndex">选中对应的食材</param>
    private void InitFoods(int selectIndex = 0)
    {
        // Works on a copy of the food list, stably sorted by CFood.Sort so foods with equal Sort
        // keep their inventory order.
        mFoodList = PlayerPrefsBridge.Instance.GetFoodAllListCopy();
        mFoodList.SortStable((x, y) => x.CFood.Sort.CompareTo(y.CFood.Sort));

        Reset();

        int count = 0;
        // Slot count: with maxPerLine 4 and viewCount 3, offsetCount is 8. Up to 8 foods give 12
        // slots, filling the view. For 10 foods the count is rounded up to full lines, (10+3)/4*4
        // = 12, plus one extra line, giving 16. Slots past the list show as empty.
        int offsetCount = mViewObj.Scroller.maxPerLine * (mViewObj.Scroller.viewCount - 1);

        if (mFoodList.Count <= offsetCount)
        {
            count = offsetCount + mViewObj.Scroller.maxPerLine;
        }
        else
        {
            count = (mFoodList.Count + mViewObj.Scroller.maxPerLine - 1) / mViewObj.Scroller.maxPerLine * mViewObj.Scroller.maxPerLine +
                mViewObj.Scroller.maxPerLine;
        }

        mViewObj.Scroller.Init(n =>
        {
            FreshScrollItem(n);
        }, count);

        // Clamps a stale selection to the last food; with an empty list this gives -1, which the
        // empty branch below handles.
        selectIndex = Mathf.Min(selectIndex, this.mFoodList.Count - 1);

        // No food: hides the marker and detail panel, shows the kitchen hint and button, and
        // resets the bars to the hero's current values.
        if (mFoodList.Count == 0)//初始化为没有可用食物
        {
            mViewObj.Selected.gameObject.SetActive(false);
            mViewObj.FoodInfo.SetActive(false);
            mViewObj.TextTips.text = LangMgr.GetText("食物可通过厨房制作获得");
            mViewObj.TextTips.gameObject.SetActive(true);
            mViewObj.BtnToKitchen.gameObject.SetActive(true);
            mViewObj.BtnToKitchen.SetOnAduioClick(() =>
            {
                UIRootMgr.Instance.OpenWindow<Window_FoodKitchen>(WinName.Window_FoodKitchen, CloseUIEvent.CloseAll).OpenWindow();
            });
            FreshHeroItem(null);
        }
        else
        {
            mViewObj.FoodInfo.SetActive(true);
            mViewObj.TextTips.gameObject.SetActive(false);
            mViewObj.BtnToKitchen.gameObject.SetActive(false);
            if (mFoodList.Count > selectIndex)
            {
                BtnEvt_SelectItem(selectIndex);
            }
        }
    }

    /// <summary>
    /// 刷新滚动list的index
    /// </summary>
    /// <param name="index"></param>
    public void FreshScrollItem(int index)
    {
        // Reuses a pooled cell from the scroller's unused queue, or creates one from the
        // Part_ScrollerItem template; the cast expects the queue to hold only FoodItemObj.
        FoodItemObj itemObj = null;
        if (mViewObj.Scroller._unUsedQueue.Count > 0)
        {
            itemObj = (FoodItemObj)mViewObj.Scroller._unUsedQueue.Dequeue();
        }
        else
        {
            itemObj = new FoodItemObj();
            itemObj.Init(mViewObj.Scroller.GetNewObj(mViewObj.Scroller._content, mViewObj.Part_ScrollerItem));
        }

        itemObj.Scroller = mViewObj.Scroller;
        itemObj.Index = index;
        mViewObj.Scroller._itemList.Add(itemObj);

        // Slots past the list show the empty placeholder and get no click handler.
        if (index >= mFoodList.Count)
        {
            itemObj.InitNull();
        }
        else
        {
            itemObj.InitItem(mFoodList[index]);

            // Each closure keeps the index of the slot it was built for, so a click selects that
            // food.
            int tempIndex = index;
            itemObj.BtnFrame.SetOnClick(() =>
            {
                BtnEvt_SelectItem(tempIndex);
            });
        }

        // When the selected slot is rebuilt, the shared Selected marker moves onto it, and the
        // cell's OnSetFalseDel is set to hide the marker.
        if (index == mCurSelectIndex && mFoodList.Count > 0)
        {
            SelectItem(itemObj);
            itemObj.OnSetFalseDel = () =>
            {
                mViewObj.Selected.gameObject.SetActive(false);
            };
        }

        // A rebuild of the same index replaces the earlier entry, so the dictionary always points
        // at the latest cell.
        if (!mFoodItemDic.ContainsKey(index))
        {
            mFoodItemDic.Add(index, itemObj);
        }
        else
        {
            mFoodItemDic[index] = itemObj;
        }
    }

    private void Reset()
    {
        mFoodItemDic.Clear();
    }

    /// <summary>
    /// Reparents the one shared Selected marker under the cell and centres it at anchored position
    /// zero.
    /// </summary>
    private void SelectItem(FoodItemObj item)
    {
        mViewObj.Selected.transform.SetParent(item.View.transform);
        mViewObj.Selected.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
        mViewObj.Selected.gameObject.SetActive(true);
    }

    /// <summary>
    /// Moves the marker only if the slot's cell has been built. It then stores the index and fills
    /// the icon, frame, name and description, and previews the bars for the chosen food.
    /// </summary>
    public void BtnEvt_SelectItem(int index)
    {
        index = Mathf.Clamp(index, 0, mFoodList.Count - 1);
        if (mFoodItemDic.ContainsKey(index))
        {
            SelectItem(mFoodItemDic[index]);
            mFoodItemDic[index].OnSetFalseDel = () =>
            {
                mViewObj.Selected.gameObject.SetActive(false);
            };
        }

        mCurSelectIndex = index;

        if (mCurSelectIndex < mFoodList.Count)
        {
            FoodInfo food = mFoodList[mCurSelectIndex];
            mViewObj.FrameFood.sprite = UIRootMgr.Instance.CommonAtlas.GetSprite(CFood.GetFrameByQuality(food.CFood.Quality));
            mViewObj.IconFood.sprite = UIRootMgr.Instance.FoodAtlas.GetSprite(food.CFood.Icon);
            mViewObj.TextName.text = LangMgr.GetText(food.Name);
            mViewObj.TextDesc.text = LangMgr.GetText(food.CFood.Desc);
            // The handler reads mCurSelectIndex when clicked, not the index at bind time.
            mViewObj.BtnFeed.SetOnAduioClick(() =>
            {
                BtnEvt_FeedHero(mCurSelectIndex);
            });
            FreshHeroItem(food.CFood);
        }
        else
        {
            FreshHeroItem(null);
        }


    }

    /// <summary>
    /// Each check shows a status message and stops the feed only when ShowStatus returns true. An
    /// index outside the list sends food id 0.
    /// </summary>
    private void BtnEvt_FeedHero(int foodIndex)
    {
        var heroItem = PlayerPrefsBridge.Instance.GetHeroByPosInInventory(mCurFeedHeroPos);
        var developAccessor = PlayerPrefsBridge.Instance.DevelopAccessor;
        if (heroItem.IsNeedTransfer())
        {
            if (UIRootMgr.Instance.MessageBox.ShowStatus(ServerStatusCode.HERO_WARN_XIAN_ZHUAN_ZHI)) { return; }
        }
        if (heroItem.IsMaxLevel())
        {
            if (UIRootMgr.Instance.MessageBox.ShowStatus(ServerStatusCode.HERO_WARN_YING_XIONG_DENG_JI_SHANG_XIAN)) { return; }
        }
        if (developAccessor.IsHeroInDevelop(mCurFeedHeroPos) && developAccessor.MaxTeamLevel <= heroItem.CurLevel)
        {
            if (UIRootMgr.Instance.MessageBox.ShowStatus(ServerStatusCode.HERO_WARN_YI_DAO_TUAN_DUI_DENG_JI)) { return; }
        }
        int foodID = foodIndex < mFoodList.Count ? mFoodList[foodIndex].Idx : 0;
        GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_FeedHero(mCurFeedHeroPos, foodID), true);
    }

    /// <summary>
    /// Rebuilds the food list at the same selection, clamped if the last of that food was used. It
    /// posts one lobby tip per changed attribute, with a plus sign for gains, and adds a tip when
    /// the hero levels up.
    /// </summary>
    private void S2C_FeedHero(BinaryReader ios)
    {
        var packServ = MessageBridge.Instance.GetPacket_S2C<SymmetricPacket.S2C_FeedHero>(SymmetricEnum.FeedHero, ios);
        UIRootMgr.Instance.IsLoading = false;
        this.InitFoods(mCurSelectIndex);
        var stringBuilder = new System.Text.StringBuilder();
        foreach (var item in packServ.ChangePromDic)
        {
            MainUIMgrContainer.LobbyUI.AppendLobbyTips(
                string.Format(item.Value > 0 ? "{0}：+{1}" : "{0}：{1}", TUtility.TryGetAttrTypeStr(item.Key), TUtility.TryGetValOfAttr(item.Key, item.Value)));
        }

        var heroItem = PlayerPrefsBridge.Instance.GetHeroByPosInInventory(mCurFeedHeroPos);
        if (packServ.IsLevelUp)
        {
            MainUIMgrContainer.LobbyUI.AppendLobbyTips(string.Format("{0}的等级提升至{1}级", heroItem.GetHeroName(mCurFeedHeroPos), heroItem.CurLevel));
        }

        var developAccessor = PlayerPrefsBridge.Instance.DevelopAccessor;

        // The window closes at once, without further tips, when a hero in develop has reached the
        // team level cap.
        if (developAccessor.IsHeroInDevelop(mCurFeedHeroPos) && developAccessor.MaxTeamLevel <= heroItem.CurLevel)
        {
            CloseWindow();
            return;
        }

        if (heroItem.IsMaxLevel())
        {
            MainUIMgrContainer.LobbyUI.AppendLobbyTips(string.Format("{0}已达到最大等级", heroItem.GetHeroName(mCurFeedHeroPos)));
            CloseWindow();
        }
        else if (heroItem.IsNeedTransfer())
        {
            // Closes the window, then asks the player to transfer; the confirm callback refreshes
            // the guide in an open hero info window.
            CloseWindow();
            System.Action calback = () =>
            {
                var window = UIRootMgr.Instance.GetOpenListWindow<Window_HeroInfo>(WinName.Window_HeroInfo);
                if (window != null)
                {
                    window.FreshGuide(true);
                }
            };
            UIRootMgr.Instance.MessageBox.ShowInfo_HaveCancel(string.Format("经验已满，请进行转职"), calback);
        }
    }

    public override void CloseWindow(CloseActionType actionType = CloseActionType.None)
    {
        base.CloseWindow();
    }

    /// <summary>
    /// One scroller cell. Init returns early once View is set, so a pooled cell keeps its first
    /// bindings.
    /// </summary>
    public class FoodItemObj : ItemIndexLineObj
    {

        public Transform Root;
        public Text TextNum;
        public Image Icon;
        public Button BtnFrame;
        public GameObject Empty;
        public FoodItemObj()
        {

        }
        public override void Init(UIViewBase view)
        {
            if (View != null)
            {
                return;
            }
            base.Init(view);
            TextNum = view.GetCommon<Text>("TextNum");
            Icon = view.GetCommon<Image>("Icon");
            BtnFrame = view.GetCommon<Button>("BtnFrame");
            Root = view.GetCommon<Transform>("Root");
            Empty = view.GetCommon<GameObject>("Empty");
        }

        /// <summary>
        /// Shows the food's icon, owned count and quality frame and hides the empty placeholder.
        /// </summary>
        public void InitItem(FoodInfo food)
        {
            Root.gameObject.SetActive(true);
            Empty.SetActive(false);
            Icon.sprite = UIRootMgr.Instance.FoodAtlas.GetSprite(food.CFood.Icon);
            TextNum.text = food.CurNum.ToString();
            BtnFrame.image.sprite = UIRootMgr.Instance.CommonAtlas.GetSprite(CFood.GetFrameByQuality(food.CFood.Quality));
        }

        /// <summary>
        /// Shows the empty placeholder in place of the food content for slots past the end of the
        /// list.
        /// </summary>
        public void InitNull()
        {
            Root.gameObject.SetActive(false);
            Empty.SetActive(true);
        }
    }
}
