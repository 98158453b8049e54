/*
 * Runs an item bag window with a grid of item slots, a detail area for the selected item, and a
 * quantity picker (slider, plus and minus) for usable items. OpenWindow builds the view once,
 * registers the UseItem reply handler, wires the close buttons and calls Init. Init fetches a copy
 * of all items, fills the grid padded to at least five slots, and selects an item. Selecting sets
 * mMaxNum to the owned count and mCurNum through FreshNum. Using an item sends mCurNum to the
 * server, and the reply shows the drops and rebuilds the grid while keeping the selection.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.IO;
using System;

public class Window_ItemInventorys : WindowBase
{
    /// <summary>
    /// One grid slot: it shows either an owned item or, through InitNull, an empty placeholder with
    /// its frame button disabled.
    /// </summary>
    public class ItemObj : SmallViewObj
    {
        public Transform Root;
        public Text TextNum;
        public Image Icon;
        public Button BtnFrame;
        public GameObject Empty;

        public override void Init(UIViewBase view)
        {
            // Returns early when View is already set, so a slot reused across refreshes does not
            // look up its parts again.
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

        public void InitItem(ItemInfo item)
        {
            Icon.sprite = UIRootMgr.Instance.ItemIconAtlas.GetSprite(item.CItem.Icon);
            TextNum.text = item.CurNum.ToString();
            BtnFrame.image.sprite = UIRootMgr.Instance.CommonAtlas.GetSprite(CItem.GetFrameByQuality(item.CItem.Quality));
            BtnFrame.enabled = true;
            Empty.SetActive(false);
        }

        public void InitNull()
        {
            Empty.SetActive(true);
            BtnFrame.enabled = false;
        }
    }

    public class ViewObj
    {
        public Button BtnMask;
        public Button BtnClose;
        public GameObject Part_ScrollerItem;
        public Image IconItem;
        public Text TextDesc;
        public Text TextName;
        public TextButton BtnUse;
        public Image Frame;
        public Transform Selected;
        public Text TextTitle;
        public Transform RootItem;
        public Text TextTitleNum;
        public Text TextNum;
        public Slider NumSlider;
        public Button BtnSubNum;
        public Button BtnAddNum;
        public Text TextForbid;
        public GameObject UseNum;
        public RectTransform Bg;
        public Text TextNull;
        public GameObject Panel;
        public GameObject Null;

        public ViewObj(UIViewBase view)
        {
            BtnMask = view.GetCommon<Button>("BtnMask");
            BtnClose = view.GetCommon<Button>("BtnClose");
            Part_ScrollerItem = view.GetCommon<GameObject>("Part_ScrollerItem");
            IconItem = view.GetCommon<Image>("IconItem");
            TextDesc = view.GetCommon<Text>("TextDesc");
            BtnUse = view.GetCommon<TextButton>("BtnUse");
            Frame = view.GetCommon<Image>("Frame");
            TextName = view.GetCommon<Text>("TextName");
            Selected = view.GetCommon<Transform>("Selected");
            RootItem = view.GetCommon<Transform>("RootItem");
            TextTitle = view.GetCommon<Text>("TextTitle");
            TextTitleNum = view.GetCommon<Text>("TextTitleNum");
            TextNum = view.GetCommon<Text>("TextNum");
            NumSlider = view.GetCommon<Slider>("NumSlider");
            BtnSubNum = view.GetCommon<Button>("BtnSubNum");
            BtnAddNum = view.GetCommon<Button>("BtnAddNum");
            TextForbid = view.GetCommon<Text>("TextForbid");
            UseNum = view.GetCommon<GameObject>("UseNum");
            Bg = view.GetCommon<RectTransform>("Bg");
            TextNull = view.GetCommon<Text>("TextNull");
            Panel = view.GetCommon<GameObject>("Panel");
            Null = view.GetCommon<GameObject>("Null");
        }
    }

    private ViewObj mViewObj = null;
    List<ItemObj> mItemObjList = new List<ItemObj>();
    List<ItemInfo> mItemList = new List<ItemInfo>();

    int mCurSelectIndex;
    int mCurNum;
    int mMaxNum;
    /// <summary>
    /// Minimum slot count: with 3 items the grid still shows 5 slots, two of them empty.
    /// </summary>
    int mMinItemFrame = 5;

    public void OpenWindow()
    {
        if (mViewObj == null)
        {
            mViewObj = new ViewObj(mViewBase);
        }
        OpenWin();

        RegisterNetCodeHandlerSym(SymmetricEnum.UseItem, S2C_UseItem);
        mViewObj.BtnMask.SetOnClick(()=> CloseWindow());
        mViewObj.BtnClose.SetOnAduioClick(()=> CloseWindow());
        Init();
    }

    public override void FreshConstText()
    {
        mViewObj.TextTitle.text = LangMgr.GetText("道具");
        mViewObj.TextNull.text = LangMgr.GetText("暂未拥有道具");
        mViewObj.TextTitleNum.text = LangMgr.GetText("使用数量");
        mViewObj.TextForbid.text = LangMgr.GetText("不可主动使用");
        base.FreshConstText();
    }

    /// <summary>
    /// needReset picks the selection: the first item, or the previous index clamped to the new list
    /// after a use.
    /// </summary>
    void Init(bool needReset = true)
    {
        mItemList = PlayerPrefsBridge.Instance.GetItemAllListCopy();
        // With no items, the content panel is hidden and the empty notice shown. The method
        // returns before slots, selection or window size are touched.
        if (mItemList.Count <= 0)
        {
            mViewObj.Panel.gameObject.SetActive(false);
            mViewObj.Null.SetActive(true);
            return;
        }
        else
        {
            mViewObj.Panel.gameObject.SetActive(true);
            mViewObj.Null.SetActive(false);
        }

        if (mItemObjList == null)
        {
            mItemObjList = new List<ItemObj>();
        }

        int showCount = Mathf.Max(mMinItemFrame, mItemList.Count);

        // The returned list replaces mItemObjList and is indexed up to showCount below, so it must
        // hold at least that many slots.
        mItemObjList = TAppUtility.Instance.AddViewInstantiate(mItemObjList, mViewObj.Part_ScrollerItem, mViewObj.RootItem, showCount);
        for (int i = 0; i < showCount; i++)
        {
            if (i < mItemList.Count)
            {
                mItemObjList[i].InitItem(mItemList[i]);
                // A copy of i is taken for the closure, so each button selects its own slot rather
                // than the loop's final value.
                int tempIndex = i;
                mItemObjList[i].BtnFrame.SetOnClick(() =>
                {
                    BtnEvt_SelectItem(tempIndex);
                });
            }
            else
            {
                mItemObjList[i].InitNull();
            }
        }

        if (mItemList.Count > 0)
        {
            // If a use shrinks the list from 5 items to 3 while index 4 is selected, Min(2, 4)
            // selects index 2.
            int selectIndex = needReset ? 0 : Mathf.Min(mItemList.Count - 1, mCurSelectIndex);
            BtnEvt_SelectItem(selectIndex);
        }

        mViewObj.BtnAddNum.SetOnAduioClick(() => BtnEvt_AddNum(1));
        mViewObj.BtnSubNum.SetOnAduioClick(() => BtnEvt_AddNum(-1));

        SetWindowSize();
    }

    void SetWindowSize()
    {
        // The background is a fixed 881 wide and 627 plus the slot grid's preferred height, so
        // more rows of slots make the window taller.
        var size = mViewObj.RootItem.GetComponent<ContentImmediate>().GetPreferredSize();
        mViewObj.Bg.sizeDelta = new Vector2(881f, 627f + size.y);
    }

    void SelectItem(ItemObj item)
    {
        mViewObj.Selected.gameObject.SetActive(true);
        mViewObj.Selected.transform.SetParent(item.Root.transform);
        mViewObj.Selected.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
    }

    public void BtnEvt_SelectItem(int index)
    {
        // The index is clamped to the list, so an out-of-range caller gets the first or last item.
        index = Mathf.Clamp(index, 0, mItemList.Count - 1);
        SelectItem(mItemObjList[index]);
        mCurSelectIndex = index;

        ItemInfo itemInfo = mItemList[mCurSelectIndex];

        mViewObj.IconItem.sprite = UIRootMgr.Instance.ItemIconAtlas.GetSprite(itemInfo.CItem.Icon);
        mViewObj.Frame.sprite = UIRootMgr.Instance.CommonAtlas.GetSprite(CItem.GetFrameByQuality(itemInfo.CItem.Quality));
        mViewObj.TextName.text = LangMgr.GetText(itemInfo.Name);
        mViewObj.TextDesc.text = LangMgr.GetText(itemInfo.CItem.Desc);
        // Listeners are swapped for an empty event before FreshNum moves the slider, so setting
        // the value does not call BtnEvt_SliderChange. The handler is attached again at the end.
        mViewObj.NumSlider.onValueChanged = new Slider.SliderEvent();

        mMaxNum = (int)itemInfo.CurNum;

        // Only Loot items can be used. Other items show the forbid text, have their controls
        // disabled and greyed, and start at 0 instead of 1.
        if (itemInfo.CItem.EffectType != CItem.ItemEffectType.Loot)
        {
            SetItemCanUse(false);
            FreshNum(0);
        }
        else
        {
            SetItemCanUse(true);
            mViewObj.BtnUse.SetOnAduioClick(()=> BtnEvt_UseItem(mCurSelectIndex));
            FreshNum(1);
        }

        Slider.SliderEvent sliderEvent =new Slider.SliderEvent();
        sliderEvent.RemoveAllListeners();
        sliderEvent.AddListener(BtnEvt_SliderChange);
        mViewObj.NumSlider.onValueChanged = sliderEvent;
    }

    void SetItemCanUse(bool canUse)
    {
        mViewObj.TextForbid.gameObject.SetActive(!canUse);
        mViewObj.UseNum.SetActive(canUse);

        mViewObj.NumSlider.enabled = canUse;
        mViewObj.BtnAddNum.enabled = canUse;
        mViewObj.BtnSubNum.enabled = canUse;
        Color color = canUse ? Color.white : Color.gray;
        mViewObj.NumSlider.targetGraphic.color = color;
        mViewObj.NumSlider.fillRect.GetComponent<Image>().color = color;
        mViewObj.BtnAddNum.image.color = color;
        mViewObj.BtnSubNum.image.color = color;

        mViewObj.BtnUse.Enabled = canUse;
    }

    void FreshNum(int curNum)
    {
        mCurNum = curNum;
        // The slider shows the chosen share of the owned count, so 3 of 12 sets 0.25.
        mViewObj.NumSlider.value = (float)curNum / mMaxNum;
        mViewObj.TextNum.text = mCurNum.ToString();
    }

    public void BtnEvt_SliderChange(float val)
    {
        // Maps the slider back to a count that never goes below 1. With 12 owned, 0.3 gives 3.6,
        // which rounds to 4, and 0.02 gives 0, which is raised to 1.
        int curNum = Mathf.RoundToInt(mMaxNum * val);
        FreshNum(Mathf.Max(1, curNum));
    }

    public void BtnEvt_AddNum(int num)
    {
        int curVal = mCurNum;
        curVal += num;
        // Plus and minus keep the count between 1 and the owned count, so +1 at 12 of 12 stays at
        // 12.
        curVal = Mathf.Clamp(curVal, 1, mMaxNum);

        FreshNum(curVal);
    }

    void BtnEvt_UseItem(int selectIndex)
    {
        var item = mItemList[selectIndex].CItem;

        Action act = () =>
        {
            // mCurNum is read when the action runs, not when it is built.
            GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_UseItem(item.Idx, mCurNum), true);
        };

        // If the item has effect data, its first entry goes to CLoot.EnsureGetGoodsDrop as a pack
        // index along with the send action. Otherwise the request is sent at once.
        if (item.EffectMisc.Length > 0)
        {
            List<int> packIdxList = new List<int>() { item.EffectMisc[0] };
            CLoot.EnsureGetGoodsDrop(act, packIdxList);
        }
        else
        {
            act();
        }
    }

    void S2C_UseItem(BinaryReader ios)
    {
        UIRootMgr.Instance.IsLoading = false;
        var packet = MessageBridge.Instance.GetPacket_S2C<SymmetricPacket.S2C_UseItem>(SymmetricEnum.UseItem, ios);

        LobbySceneMainUIMgr.Instance.ShowDropInfoWithIcon(packet.Drops);
        // Rebuilds from a fresh copy of the items without a reset, so counts are re-read and the
        // selection stays at or near the used item.
        Init(false);
    }

    public override void CloseWindow(CloseActionType actionType = CloseActionType.None)
    {
        base.CloseWindow();
    }
}
