/*
 * Fills a scroll list with one group per key of the prestige config dictionary, in ascending key
 * order, with one row per prestige entry in that group. Each row shows icon, name, level name and
 * an exp bar built from the player's current prestige level. Group and row widgets are reused
 * across refreshes by passing the existing lists and target counts to AddViewInstantiate.
 * OpenPanel builds mViewObj before Fresh uses it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using static SymmetricPacket;

public class Panel_Prestige : SubPanel
{
    /// <summary>
    /// Init returns at once if View is already set, so a reused group is not looked up twice.
    /// </summary>
    public class PrestigeGroupItemObj : SmallViewObj
    {
        public Text TextName;
        public Transform ItemRoot;
        public ContentParentSizeFit Part_PrestigeGroup;
        public List<PrestigeItemObj> PrestigeItemObjList = new List<PrestigeItemObj>();

        public override void Init(UIViewBase view)
        {
            if (View != null)
            {
                return;
            }

            base.Init(view);

            TextName = view.GetCommon<Text>("TextName");
            ItemRoot = view.GetCommon<Transform>("ItemRoot");
            Part_PrestigeGroup = view.GetCommon<ContentParentSizeFit>("Part_PrestigeGroup");
        }
    }

    /// <summary>
    /// Same early return as the group item, so reused rows keep their widget references.
    /// </summary>
    public class PrestigeItemObj : SmallViewObj
    {
        public Text TextName;
        public Image Icon;
        public NumProgressBar KitchenExpScroll;
        public Text TextLevel;

        public override void Init(UIViewBase view)
        {
            if (View != null)
            {
                return;
            }

            base.Init(view);

            TextName = view.GetCommon<Text>("TextName");
            Icon = view.GetCommon<Image>("Icon");
            KitchenExpScroll = view.GetCommon<NumProgressBar>("KitchenExpScroll");
            TextLevel = view.GetCommon<Text>("TextLevel");
        }
    }

    /// <summary>
    /// Part_PrestigeGroup and Part_PrestigeItem are templates cloned under Content and under each
    /// group's ItemRoot.
    /// </summary>
    public class ViewObj
    {
        public GameObject Part_PrestigeGroup;
        public GameObject Part_PrestigeItem;
        public Transform Content;
        public ScrollRect ScrollView;

        public ViewObj(UIViewBase view)
        {
            Part_PrestigeGroup = view.GetCommon<GameObject>("Part_PrestigeGroup");
            Part_PrestigeItem = view.GetCommon<GameObject>("Part_PrestigeItem");
            Content = view.GetCommon<Transform>("Content");
            ScrollView = view.GetCommon<ScrollRect>("ScrollView");
        }
    }

    ViewObj mViewObj;
    /// <summary>
    /// Reassigned from AddViewInstantiate on each Fresh so earlier instances are reused.
    /// </summary>
    List<PrestigeGroupItemObj> mPrestigeGroupObjList = new List<PrestigeGroupItemObj>();

    public void OpenPanel()
    {
        if (mViewObj == null)
        {
            mViewObj = new ViewObj(this.GetComponent<UIViewBase>());
        }
        base.OpenPanel();
        Fresh();
    }

    void Fresh()
    {
        // The shared config dictionary; Fresh only reads it.
        var dict = CPrestige.Fetcher.GetCPrestigeDictNoCopy();

        mPrestigeGroupObjList = TAppUtility.Instance.AddViewInstantiate<PrestigeGroupItemObj>(mPrestigeGroupObjList, mViewObj.Part_PrestigeGroup, mViewObj.Content, dict.Count);
        var keyList = new List<int>(dict.Keys);
        // Sorting fixes the group order apart from dictionary order, so group widget i always
        // shows key i.
        keyList.Sort((x, y) => x.CompareTo(y));
        for (int i = 0; i < keyList.Count; i++)
        {
            var prestigeGroupObj = mPrestigeGroupObjList[i];
            var prestigeList = dict[keyList[i]];
            // The group title comes from its first entry's BelongName.
            prestigeGroupObj.TextName.text = prestigeList[0].BelongName;
            prestigeGroupObj.PrestigeItemObjList = TAppUtility.Instance.AddViewInstantiate<PrestigeItemObj>(prestigeGroupObj.PrestigeItemObjList, mViewObj.Part_PrestigeItem, prestigeGroupObj.ItemRoot, prestigeList.Count);
            for (int j = 0; j < prestigeList.Count; j++)
            {
                var prestige = prestigeList[j];
                var itemObj = prestigeGroupObj.PrestigeItemObjList[j];
                itemObj.Icon.sprite = UIRootMgr.Instance.ItemIconAtlas.GetSprite(prestige.Icon);
                var curPrestigeItem = PlayerPrefsBridge.Instance.PrestigeAccessor.GetPrestige(prestige.Type);
                itemObj.TextName.text = LangMgr.GetText(prestige.Name);
                // When no config exists for the current level, the level text and bar are left
                // unchanged.
                var curLevelPrestige = CPrestige.Fetcher.GetCPrestigeNoCopy(prestige.Type, curPrestigeItem.Lv);
                if (curLevelPrestige != null)
                {
                    itemObj.TextLevel.text = LangMgr.GetText(curLevelPrestige.LevelName);
                    var fullExp = CPrestige.GetCurLevelExp(prestige.Type, curPrestigeItem.Lv);
                    // Next > 0 means a further level exists: 30 exp of 120 gives fill 0.25 and
                    // "30/120". Otherwise the bar is full and shows "MAX".
                    if (curLevelPrestige.Next > 0)
                    {
                        var str = string.Format("{0}/{1}", curPrestigeItem.Exp, fullExp);
                        itemObj.KitchenExpScroll.Fresh((float)curPrestigeItem.Exp / fullExp, str);
                    }
                    else
                    {
                        itemObj.KitchenExpScroll.Fresh(1, "MAX");
                    }
                }
            }
            // Runs after the rows are filled so the group resizes to fit them.
            prestigeGroupObj.Part_PrestigeGroup.ResetSize();
        }
    }

    void FreshPrestigeItem(PrestigeGroupItemObj prestigeObj, CPrestige prestige)
    {

    }
}
