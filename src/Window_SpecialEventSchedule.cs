/*
 * Shows every special event of one travel region as a row, with each row holding a chain of
 * small-event steps coloured by completion. OpenWindow resolves the view once, wires the mask and
 * back buttons to close the window, then Init fetches the region and fills one SpecialEventObj per
 * special event id. Completion comes from two sources in player data: whether the whole special
 * event is finished, and the list of finished small-event ids.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class Window_SpecialEventSchedule : WindowBase
{
    private ViewObj mViewObj;
    private List<SpecialEventObj> mSpecialEventList = new List<SpecialEventObj>();

    /// <summary>
    /// One special event row. SmallSpecialEvents holds the pooled step items beneath it.
    /// </summary>
    public class SpecialEventObj : SmallViewObj
    {
        public GameObject Part_SpecialSmallEvent;
        public MGridLayoutGroup Root;
        public Text TextEvent;
        public List<SmallEventObj> SmallSpecialEvents = new List<SmallEventObj>();

        public override void Init(UIViewBase view)
        {
            if (View != null)
            {
                return;
            }

            base.Init(view);
            Part_SpecialSmallEvent = view.GetCommon<GameObject>("Part_SpecialSmallEvent");
            Root = view.GetCommon<MGridLayoutGroup>("Root");
            TextEvent = view.GetCommon<Text>("TextEvent");
        }

        /// <summary>
        /// Resizes the step pool to the number of SmallEventIds before painting, so InitSmallEvent
        /// can index steps directly.
        /// </summary>
        public void InitItem(CTravelSpecEvent travelSpecEvent, bool isFinishSp)
        {
            TextEvent.text = travelSpecEvent.Name;
            if (SmallSpecialEvents == null)
            {
                SmallSpecialEvents = new List<SmallEventObj>();
            }

            SmallSpecialEvents = TAppUtility.Instance.AddViewInstantiate<SmallEventObj>(SmallSpecialEvents,
                Part_SpecialSmallEvent, Root,
                travelSpecEvent.SmallEventIds.Length, true);
            InitSmallEvent(travelSpecEvent, isFinishSp);
        }

        /// <summary>
        /// SmallEventIds, SmallEventIcons and MapNames are read as parallel arrays at the same
        /// index. EventText is shown when either the whole special event or this step is finished,
        /// and None is shown exactly in the opposite case. The colours depend only on the step's
        /// own completion, so an unfinished step inside a finished event shows its text in the
        /// unfinished palette.
        /// </summary>
        private void InitSmallEvent(CTravelSpecEvent travelSpecEvent, bool isFinishSp)
        {
            var finishColor = TUtility.ConvertColorRGB(126, 255, 143);
            var noFinishColor = TUtility.ConvertColorRGB(252, 226, 178);
            var finishArrowColor = TUtility.ConvertColorRGB(32, 112, 56);
            var noFinishArrowColor = TUtility.ConvertColorRGB(157, 99, 52);
            for (var i = 0; i < travelSpecEvent.SmallEventIds.Length; i++)
            {
                var eventIdx = travelSpecEvent.SmallEventIds[i];
                SmallSpecialEvents[i].EventText.SetActive(isFinishSp || FinishSmallEvent(eventIdx));
                if (!isFinishSp && !FinishSmallEvent(eventIdx))
                {
                    SmallSpecialEvents[i].None.SetActive(true);
                }
                else
                {
                    SmallSpecialEvents[i].None.SetActive(false);
                }

                SmallSpecialEvents[i].Bg.color = FinishSmallEvent(eventIdx) ? finishColor : noFinishColor;
                SmallSpecialEvents[i].Icon.sprite =
                    UIRootMgr.Instance.CommonAtlas.GetSprite(travelSpecEvent.SmallEventIcons[i]);
                SmallSpecialEvents[i].Arrow.color = FinishSmallEvent(eventIdx)
                    ? finishArrowColor
                    : noFinishArrowColor;
                SmallSpecialEvents[i].TextName.color = FinishSmallEvent(eventIdx)
                    ? finishArrowColor
                    : noFinishArrowColor;
                SmallSpecialEvents[i].TextName.text = travelSpecEvent.MapNames[i];
                // The last step has no following step, so its arrow is hidden.
                if (i == SmallSpecialEvents.Count - 1)
                {
                    SmallSpecialEvents[i].Arrow.gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Returns true when eventIdx is in the player's finished small-event list. An empty list
        /// gives false.
        /// </summary>
        private bool FinishSmallEvent(int eventIdx)
        {
            var developAccessor = PlayerPrefsBridge.Instance.DevelopAccessor;
            var sEventIdList = developAccessor.TravelProgressInfo.FinishSmallEventList;
            foreach (var sIdx in sEventIdList)
            {
                if (sEventIdList.Contains(eventIdx))
                {
                    return true;
                }
            }

            return false;
        }
    }

    public class SmallEventObj : SmallViewObj
    {
        public Image Bg;
        public Text TextName;
        public Image Icon;
        public GameObject EventText;
        public GameObject None;
        public Image Arrow;

        public override void Init(UIViewBase view)
        {
            if (View != null)
            {
                return;
            }

            base.Init(view);
            Bg = view.GetCommon<Image>("Bg");
            Icon = view.GetCommon<Image>("Icon");
            TextName = view.GetCommon<Text>("TextName");
            EventText = view.GetCommon<GameObject>("EventText");
            None = view.GetCommon<GameObject>("None");
            Arrow = view.GetCommon<Image>("Arrow");
        }
    }

    public class ViewObj
    {
        public GameObject Part_SpecialEvent;
        public MGridLayoutGroup RootEvent;
        public Button BtnMask;
        public Button BtnBack;

        public ViewObj(UIViewBase view)
        {
            if (Part_SpecialEvent != null)
            {
                return;
            }

            Part_SpecialEvent = view.GetCommon<GameObject>("Part_SpecialEvent");
            RootEvent = view.GetCommon<MGridLayoutGroup>("RootEvent");
            BtnMask = view.GetCommon<Button>("BtnMask");
            BtnBack = view.GetCommon<Button>("BtnBack");
        }
    }

    /// <summary>
    /// The mask and the back button both close the window. The handlers are set again on each
    /// opening.
    /// </summary>
    public void OpenWindow(int travelIdx)
    {
        if (mViewObj == null)
        {
            mViewObj = new ViewObj(mViewBase);
        }

        OpenWin();
        mViewObj.BtnMask.SetOnClick(() => { CloseWindow(); });
        mViewObj.BtnBack.SetOnClick(() => { CloseWindow(); });
        Init(travelIdx);
    }

    /// <summary>
    /// specEvents[i] and specialEventIds[i] are assumed to refer to the same event. The finished
    /// flag is read from specEvents[i].Sort, while the row content is fetched by id.
    /// </summary>
    private void Init(int travelIdx)
    {
        var cTravel = CTravel.Fetcher.GetCTravelNoCopy(travelIdx);
        var developAccessor = PlayerPrefsBridge.Instance.DevelopAccessor;
        var specEvents = cTravel.GetSpecEvents();
        var specialEventIds = cTravel.SpecEventId;
        mSpecialEventList = TAppUtility.Instance.AddViewInstantiate<SpecialEventObj>(mSpecialEventList,
            mViewObj.Part_SpecialEvent, mViewObj.RootEvent,
            specialEventIds.Length, true);
        for (var i = 0; i < specialEventIds.Length; i++)
        {
            var travelSpecEvent = CTravelSpecEvent.Fetcher.GetCTravelSpecEventNoCopy(specialEventIds[i]);
            var isFinishSp = developAccessor.IsSpecialEventFinish(specEvents[i].Sort);
            mSpecialEventList[i].InitItem(travelSpecEvent, isFinishSp);
        }
    }
}
