/*
 * Builds a scrollable list of travel regions, each showing how far the player has got with that
 * region's prestige quests and special events. OpenWindow resolves the view once, then Init runs
 * GetTravelList and FreshScrollItem in that order. GetTravelList computes each region's lock state
 * into mTravelLockDic and sorts unlocked regions first. FreshScrollItem reads that dictionary,
 * builds a TravelEventProgress per region from two completion bitmasks in player data, and fills
 * one TravelObj row each. Clicking an unlocked row opens the detail window for that region's Idx.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class Window_SpecialEvent : WindowBase
{
    /// <summary>
    /// Created on the first OpenWindow and reused on later openings, so the named-child lookup runs
    /// only once.
    /// </summary>
    private ViewObj mViewObj;
    private Dictionary<int, TravelObj> mTraveItemDic = new Dictionary<int, TravelObj>();
    private List<CTravel> mTravelList = new List<CTravel>();
    /// <summary>
    /// Keyed by travel Idx; the value is true when the region is still locked.
    /// </summary>
    private Dictionary<int, bool> mTravelLockDic = new Dictionary<int, bool>();

    /// <summary>
    /// Each call reopens the window and rebuilds every row from current player data, so progress
    /// shown is never stale from a previous opening.
    /// </summary>
    public void OpenWindow()
    {
        if (mViewObj == null)
        {
            mViewObj = new ViewObj(mViewBase);
        }

        OpenWin();
        Init();
    }

    /// <summary>
    /// One row per travel region. mProgressObjs holds one badge per prestige id, plus a final badge
    /// for the region's special events.
    /// </summary>
    public class TravelObj : SmallViewObj
    {
        public Text TextName;
        public MGridLayoutGroup Grid;
        public GameObject Part_TravelSpeProgress;
        public Button Bg;
        public GameObject Null;
        public GameObject Finish;
        public CTravel TravelEvent;
        private List<ProgressObj> mProgressObjs;

        /// <summary>
        /// Returns early once View is set, so a pooled row that is initialised again keeps its
        /// resolved children.
        /// </summary>
        public override void Init(UIViewBase view)
        {
            if (View != null)
            {
                return;
            }

            base.Init(view);
            TextName = view.GetCommon<Text>("TextName");
            Grid = view.GetCommon<MGridLayoutGroup>("Grid");
            Part_TravelSpeProgress = view.GetCommon<GameObject>("Part_TravelSpeProgress");
            Bg = view.GetCommon<Button>("Bg");
            Null = view.GetCommon<GameObject>("Null");
            Finish = view.GetCommon<GameObject>("Finish");
        }

        /// <summary>
        /// A locked row shows only the Null placeholder and hides Bg, which also removes its click
        /// target; no badges are touched. An unlocked row gets travelQuestInfo.Count + 1 badges.
        /// For example, two prestige ids give three badges: indices 0 and 1 for the prestige quests
        /// and index 2 for the special-event count, such as "3/5".
        /// </summary>
        public void InitItem(TravelEventProgress progress, bool isLock)
        {
            if (isLock)
            {
                Null.SetActive(true);
                Bg.gameObject.SetActive(false);
                return;
            }

            Null.SetActive(false);
            Bg.gameObject.SetActive(true);
            var travelQuestInfo = progress.TravelQuestFinishNum;
            if (mProgressObjs == null)
            {
                mProgressObjs = new List<ProgressObj>();
            }

            // Reuses or grows the pooled badges so their count matches the prestige groups plus
            // the special-event badge, cloning Part_TravelSpeProgress under Grid.
            mProgressObjs = TAppUtility.Instance.AddViewInstantiate<ProgressObj>(mProgressObjs, Part_TravelSpeProgress, Grid,
                travelQuestInfo.Count + 1, true);
            // Starts true and is cleared by any badge below its target, so Finish shows only when
            // every badge has reached its target.
            var isFinishAll = true;
            mProgressObjs[travelQuestInfo.Count].TextProgress.text = string.Format("{0}/{1}", progress.SpecEventFinishNum,
                progress.CTravel.SpecEventId.Length);
            if (progress.SpecEventFinishNum < progress.CTravel.SpecEventId.Length)
            {
                isFinishAll = false;
                InitObjColor(mProgressObjs[travelQuestInfo.Count], false);
            }
            else
            {
                InitObjColor(mProgressObjs[travelQuestInfo.Count], true);
            }

            // Badge index follows the dictionary's enumeration order, so prestige badges appear in
            // the order the ids were first added in GetTravelQuestFinishNum.
            var add = 0;
            foreach (var questInfo in travelQuestInfo)
            {
                // The target comes from the region config for this prestige id. For example, 2
                // finished of 3 needed shows "2/3" in the unfinished palette.
                var needNum = progress.CTravel.GetPresitgeEventNum(questInfo.Key);
                mProgressObjs[add].TextProgress.text = string.Format("{0}/{1}", questInfo.Value, needNum);
                if (questInfo.Value < needNum)
                {
                    isFinishAll = false;
                    InitObjColor(mProgressObjs[add], false);
                }
                else
                {
                    InitObjColor(mProgressObjs[add], true);
                }

                // The icon is taken from the prestige config at level 1 for this prestige id.
                var cPrestige = CPrestige.Fetcher.GetCPrestigeNoCopy(questInfo.Key, 1);
                mProgressObjs[add].Icon.sprite = UIRootMgr.Instance.ItemIconAtlas.GetSprite(cPrestige.Icon);
                add++;
            }

            Finish.SetActive(isFinishAll);
        }

        /// <summary>
        /// Applies either the finished or the unfinished palette to the badge background and text,
        /// and swaps the text backing sprite to match.
        /// </summary>
        private void InitObjColor(ProgressObj progressObj, bool isFinish)
        {
            var bgFinishedColor = TUtility.ConvertColorRGB(127, 255, 142);
            var bgNonfinishedColor = TUtility.ConvertColorRGB(250, 225, 178);
            var textFinishedColor = TUtility.ConvertColorRGB(10, 84, 33);
            var textNonFinishedColor = TUtility.ConvertColorRGB(74, 44, 16);
            if (isFinish)
            {
                progressObj.Bg.color = bgFinishedColor;
                progressObj.TextProgress.color = textFinishedColor;
                progressObj.TextBg.sprite = UIRootMgr.Instance.CommonAtlas.GetSprite("bg_ditu_32");
            }
            else
            {
                progressObj.Bg.color = bgNonfinishedColor;
                progressObj.TextProgress.color = textNonFinishedColor;
                progressObj.TextBg.sprite = UIRootMgr.Instance.CommonAtlas.GetSprite("bg_ditu_33");
            }
        }
    }

    public class ProgressObj : SmallViewObj
    {
        public Image Bg;
        public Image Icon;
        public Image TextBg;
        public Text TextProgress;

        public override void Init(UIViewBase view)
        {
            if (View != null)
            {
                return;
            }

            base.Init(view);
            Bg = view.GetCommon<Image>("Bg");
            Icon = view.GetCommon<Image>("Icon");
            TextBg = view.GetCommon<Image>("TextBg");
            TextProgress = view.GetCommon<Text>("TextProgress");
        }
    }

    /// <summary>
    /// Holds the list template and container resolved by name from the window's view.
    /// </summary>
    public class ViewObj
    {
        public GameObject Part_ItemTravelSpecialEvent;
        public MGridLayoutGroup RootTravel;
        public ScrollRect Scroller;

        public ViewObj(UIViewBase view)
        {
            if (Part_ItemTravelSpecialEvent != null)
            {
                return;
            }

            Part_ItemTravelSpecialEvent = view.GetCommon<GameObject>("Part_ItemTravelSpecialEvent");
            RootTravel = view.GetCommon<MGridLayoutGroup>("RootTravel");
            Scroller = view.GetCommon<ScrollRect>("Scroller");
        }
    }

    /// <summary>
    /// The region list must be fetched before FreshScrollItem, because the lock dictionary it reads
    /// is rebuilt inside GetTravelList.
    /// </summary>
    private void Init()
    {
        mTravelList = GetTravelList();
        FreshScrollItem();
    }

    /// <summary>
    /// Condition and ConValue are parallel arrays. A region is locked if any listed prestige is
    /// below its required level, and a region with no conditions is unlocked. The dictionary is
    /// rebuilt on every call, and Add throws if two regions share an Idx.
    /// </summary>
    private List<CTravel> GetTravelList()
    {
        var cTravels = CTravel.Fetcher.GetCTravelAllNoCopy();
        var prestige = PlayerPrefsBridge.Instance.PrestigeAccessor;
        mTravelLockDic = new Dictionary<int, bool>();
        foreach (var travelData in cTravels)
        {
            var isLock = false;
            for (int i = 0, imax = travelData.Condition.Length; i < imax; i++)
            {
                var lv = prestige.GetPrestigeLevel(travelData.Condition[i]);
                if (lv < travelData.ConValue[i])
                {
                    isLock = true;
                }
            }

            mTravelLockDic.Add(travelData.Idx, isLock);
        }

        // Sorts by weight in descending order: unlocked regions get 1000 plus Sort, locked ones
        // get Sort alone. For example, unlocked Sort 5 gives 1005 and locked Sort 900 gives 900,
        // so the unlocked one comes first. This grouping holds while Sort values stay under 1000.
        // SortStable keeps regions with equal weights in their fetched order.
        cTravels.SortStable((x, y) =>
        {
            int weightX = (!mTravelLockDic[x.Idx] ? 1000 : 0) + x.Sort;
            int weightY = (!mTravelLockDic[y.Idx] ? 1000 : 0) + y.Sort;
            return weightY.CompareTo(weightX);
        });
        return cTravels;
    }

    /// <summary>
    /// Resizes the pooled rows to the region count, then gives each row its name, progress, lock
    /// state and click handler.
    /// </summary>
    private void FreshScrollItem()
    {
        mTravelObjList = TAppUtility.Instance.AddViewInstantiate<TravelObj>(mTravelObjList, mViewObj.Part_ItemTravelSpecialEvent,
            mViewObj.RootTravel, mTravelList.Count, true);
        for (var i = 0; i < mTravelList.Count; i++)
        {
            var travelEvent = mTravelList[i];
            var travelObj = mTravelObjList[i];
            travelObj.TravelEvent = travelEvent;
            travelObj.TextName.text = LangMgr.GetText(travelEvent.Name);
            var specEvents = travelEvent.GetSpecEvents();
            
            var progress = new TravelEventProgress
            {
                CTravel = travelEvent,
                SpecEventFinishNum = GetSpecEventFinishNum(specEvents),
                TravelQuestFinishNum = GetTravelQuestFinishNum(travelEvent)
            };

            travelObj.InitItem(progress, mTravelLockDic[travelEvent.Idx]);
            // Copied into a local so each click lambda captures its own row's Idx rather than a
            // shared variable.
            var travelIdx = travelEvent.Idx;
            // The handler is attached to Bg, which InitItem hides for locked rows, so only
            // unlocked rows respond to clicks.
            travelObj.Bg.SetOnClick(() => { BtnEvt_OpenEventDetial(travelIdx); });
        }
    }

    private List<TravelObj> mTravelObjList = new List<TravelObj>();

    private void Reset()
    {
        mTraveItemDic.Clear();
    }

    private void BtnEvt_OpenEventDetial(int travelIdx)
    {
        UIRootMgr.Instance.OpenWindow<Window_TravelSpecialEventDetial>(WinName.Window_TravelSpecialEventDetial)
            .OpenWindow(travelIdx);
    }

    /// <summary>
    /// Counts the special events whose Sort bit is set in SpecialQuestBinary. An empty list gives
    /// 0.
    /// </summary>
    private int GetSpecEventFinishNum(List<CTravelSpecEvent> specEvents)
    {
        var binary = PlayerPrefsBridge.Instance.DevelopAccessor.SpecialQuestBinary;
        var num = 0;
        for (var i = 0; i < specEvents.Count; i++)
        {
            if (binary.IsTrueInLayer(specEvents[i].Sort))
            {
                num++;
            }
        }

        return num;
    }

    /// <summary>
    /// Groups the region's prestige quests by Prestige id and sums the finished ones. Ids with no
    /// finished quests still appear with 0. For example, quests (prestige 7, done), (7, not done)
    /// and (9, done) give {7:1, 9:1}.
    /// </summary>
    private Dictionary<int, int> GetTravelQuestFinishNum(CTravel travel)
    {
        var travelQuestInfo = new Dictionary<int, int>();
        var questBinary = PlayerPrefsBridge.Instance.DevelopAccessor.PrestigeQuest.QuestBinary;
        var cPrestigeQuests = CPrestigeQuest.Fetcher.GetCPrestigeQuestByTravelId(travel.Idx);
        for (var i = 0; i < cPrestigeQuests.Count; i++)
        {
            var isFinish = questBinary.IsTrueInLayer(cPrestigeQuests[i].Sort) ? 1 : 0;
            if (travelQuestInfo.ContainsKey(cPrestigeQuests[i].Prestige))
            {
                travelQuestInfo[cPrestigeQuests[i].Prestige] += isFinish;
            }
            else
            {
                travelQuestInfo[cPrestigeQuests[i].Prestige] = isFinish;
            }
        }

        return travelQuestInfo;
    }
}
