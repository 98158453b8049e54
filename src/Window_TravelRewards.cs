/*
 * Lists the rewards gathered so far on the current travel, reading the goods list stored in the
 * local travel progress. Init creates one item view per goods entry through AddDropInstantiate and
 * selects the first entry. Selecting an entry shows its name, description and icon in the detail
 * area and moves the single Selected marker onto that item. Both the OK and close buttons just
 * close the window.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class Window_TravelRewards : WindowBase
{
    public class ViewObj
    {
        public Button BtnClose;
        public GameObject Part_ItemGoodsDrop;
        public Image IconItem;
        public Text TextDesc;
        public Image FrameItem;
        public Text TextName;
        public Transform RootItem;
        public Transform Selected;
        public TextButton BtnOk;
        public Text TextTitle;

        public ViewObj(UIViewBase view)
        {
            BtnClose = view.GetCommon<Button>("BtnClose");
            Part_ItemGoodsDrop = view.GetCommon<GameObject>("Part_ItemGoodsDrop");
            IconItem = view.GetCommon<Image>("IconItem");
            TextDesc = view.GetCommon<Text>("TextDesc");
            FrameItem = view.GetCommon<Image>("FrameItem");
            TextName = view.GetCommon<Text>("TextName");
            RootItem = view.GetCommon<Transform>("RootItem");
            Selected = view.GetCommon<Transform>("Selected");
            BtnOk = view.GetCommon<TextButton>("BtnOk");
            TextTitle = view.GetCommon<Text>("TextTitle");
        }
    }

    private ViewObj mViewObj;
    /// <summary>
    /// Holds the stored progress's goods list itself, assigned in Init, not a separate copy kept by
    /// this window.
    /// </summary>
    private List<GoodsDrop> mGoodsList = new List<GoodsDrop>();
    /// <summary>
    /// Item views passed back into AddDropInstantiate on each open, so the returned list replaces
    /// this one.
    /// </summary>
    private List<Part_ItemGoodsDrop> mItemObjList = new List<Part_ItemGoodsDrop>();


    public void OpenWindow()
    {
        if (mViewObj == null)
        {
            mViewObj = new ViewObj(mViewBase);
        }

        OpenWin();
        Init();
    }

    public override void FreshConstText()
    {
        mViewObj.TextTitle.text = LangMgr.GetText("获得奖励");
        mViewObj.BtnOk.TextBtn.text = LangMgr.GetText("确定");
        base.FreshConstText();
    }

    private void Init()
    {
        UnityAction commonBtnDel = () =>
        {
            CloseWindow();
        };

        // OK and close share one handler, so both just close the window.
        mViewObj.BtnOk.SetOnAduioClick(commonBtnDel);
        mViewObj.BtnClose.SetOnAduioClick(commonBtnDel);

        mGoodsList = PlayerPrefsBridge.Instance.DevelopAccessor.TravelProgressInfo.GoodsList;
        if (mItemObjList == null)
        {
            mItemObjList = new List<Part_ItemGoodsDrop>();
        }

        mItemObjList = TAppUtility.Instance.AddDropInstantiate(mItemObjList, mViewObj.Part_ItemGoodsDrop, mViewObj.RootItem, mGoodsList, true);
        // The loop indexes mItemObjList by goods index, so it relies on AddDropInstantiate
        // returning at least one view per goods entry. tempIndex gives each click lambda its own
        // index.
        for (int i = 0; i < mGoodsList.Count; i++)
        {
            int tempIndex = i;
            mItemObjList[i].BtnFrame.image.raycastTarget = true;
            mItemObjList[i].BtnFrame.SetOnClick(() =>
            {
                BtnEvt_SelectItem(tempIndex);
            });
        }

        // The first reward is selected at once, so the detail area is never blank when there is
        // anything to show.
        if (mGoodsList.Count > 0)
        {
            BtnEvt_SelectItem(0);
        }
    }

    /// <summary>
    /// 查看物品详细
    /// </summary>
    private void BtnEvt_SelectItem(int itemIndex)
    {
        // TryGetGoodsNameDesc returns the name and outputs the description, and both pass through
        // LangMgr.GetText. The marker and icon update only when a view exists for the index.
        GoodsDrop drop = mGoodsList[itemIndex];
        string desc;
        mViewObj.TextName.text = LangMgr.GetText(TUtility.TryGetGoodsNameDesc(drop.MyType, drop.GoodsIdx, out desc));
        mViewObj.TextDesc.text = LangMgr.GetText(desc);
        if (itemIndex < mItemObjList.Count)
        {
            SelectItem(mItemObjList[itemIndex]);
            mViewObj.IconItem.sprite = mItemObjList[itemIndex].Icon.sprite;
        }
    }

    /// <summary>
    /// 选择物品
    /// </summary>
    private void SelectItem(Part_ItemGoodsDrop item)
    {
        // Only one Selected marker exists. It is re-parented under the chosen item's view and
        // centred on it, which takes it off the previous item.
        mViewObj.Selected.gameObject.SetActive(true);
        mViewObj.Selected.transform.SetParent(item.View.transform);
        mViewObj.Selected.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
    }
}
