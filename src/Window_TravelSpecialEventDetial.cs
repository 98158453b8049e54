/*
 * Lists the special events of one travel entry, marks each as finished or not, and shows how many
 * are finished. OpenWindow binds the view once, then Init reads the travel config, requests one
 * row per event under the scroll content and fills each row from the player's progress. If the
 * config entry is missing, a message box is shown and the window closes when it is confirmed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using DG.Tweening;


//游历 详情
public class Window_TravelSpecialEventDetial : WindowBase
{
    ViewObj mViewObj;
    List<EventObj> mEventObjs = new List<EventObj>();

    public class ViewObj
    {
        public Button BtnMask;
        public GameObject Part_SpecialEventState;

        public Text TextTitle;
        public GameObject Bg;
        public Button BtnClose;
        public ScrollRect ScrollView;
        public Text TextFinish;

        public ViewObj(UIViewBase view)
        {
            if (BtnMask != null)
            {
                return;
            }

            BtnMask = view.GetCommon<Button>("BtnMask");
            Part_SpecialEventState = view.GetCommon<GameObject>("Part_SpecialEventState");
            TextTitle = view.GetCommon<Text>("TextTitle");
            Bg = view.GetCommon<GameObject>("Bg");
            BtnClose = view.GetCommon<Button>("BtnClose");
            ScrollView = view.GetCommon<ScrollRect>("ScrollView");
            TextFinish = view.GetCommon<Text>("TextFinish");
        }
    }

    public void OpenWindow(int travelIdx)
    {
        if (mViewObj == null)
        {
            mViewObj = new ViewObj(mViewBase);
        }

        OpenWin();
        Init(travelIdx);
    }

    private void Init(int travelIdx)
    {
        UIExtend.SetOnClick(mViewObj.BtnMask, () =>
        {
            CloseWindow();
        });

        UIExtend.SetOnAduioClick(mViewObj.BtnClose, () =>
        {
            CloseWindow();
        });

        // Without the config entry nothing else is built; the close handlers above are already
        // set, so the window can still be dismissed.
        CTravel cTravel = CTravel.Fetcher.GetCTravelNoCopy(travelIdx);
        if (cTravel == null)
        {
            UIRootMgr.Instance.MessageBox.ShowInfo_OnlyOk(() => {
                CloseWindow();
            }, LangMgr.GetText("本地配置丢失，请稍后重试"));
            return;
        }
        mViewObj.TextTitle.text = cTravel.Name;

        List<CTravelSpecEvent> specEventList = cTravel.GetSpecEvents();

        DevelopAccessor dev = PlayerPrefsBridge.Instance.DevelopAccessor;
        if (mEventObjs == null)
        {
            mEventObjs = new List<EventObj>();
        }

        // The row list is requested for specEventList.Count events, and each row is filled from
        // the event at the same index.
        mEventObjs = TAppUtility.Instance.AddViewInstantiate<EventObj>(mEventObjs, mViewObj.Part_SpecialEventState, mViewObj.ScrollView.content, specEventList.Count, true);
        int finishCount = 0;
        for (int i = 0; i < specEventList.Count; i++)
        {
            // The finish state is looked up by the event's Sort value, not by its list position.
            // With five events of which two are finished, the footer shows 2 of 5.
            var isFinish = dev.IsSpecialEventFinish(specEventList[i].Sort);
            mEventObjs[i].InitItem(specEventList[i].Name, isFinish);
            if (isFinish)
            {
                finishCount += 1;
            }
        }
        mViewObj.TextFinish.text = LangMgr.GetTextFormat("特殊事件完成度：{0}/{1}",finishCount,specEventList.Count);
    }

    public class EventObj : SmallViewObj
    {
        public Text TextEventName;
        public Text TextState;
        public Image Bg;

        /// <summary>
        /// Binds the row's controls only once; a row whose View is already set keeps its earlier
        /// bindings.
        /// </summary>
        public override void Init(UIViewBase view)
        {
            if (View != null)
            {
                return;
            }

            base.Init(view);
            TextEventName = view.GetCommon<Text>("TextEventName");
            TextState = view.GetCommon<Text>("TextState");
            Bg = view.GetCommon<Image>("Bg");
        }

        /// <summary>
        /// Finished and unfinished rows differ in state text, text color and background color, and
        /// both text fields share the same color.
        /// </summary>
        public void InitItem(string name, bool isFinish)
        {
            TextEventName.text = name;
            TextState.text = LangMgr.GetText(isFinish ? "已完成" : "未完成");
            TextEventName.color = isFinish ? Color.black : new Color(0xE9/255f, 0xD9 / 255f, 0xB7 / 255f);
            TextState.color = isFinish ? Color.black : new Color(0xE9 / 255f, 0xD9 / 255f, 0xB7 / 255f);
            Bg.color = isFinish ? new Color(0x7B / 255f, 0xFF / 255f, 0x8C / 255f) : new Color(0x68 / 255f, 0x4A / 255f, 0x29 / 255f);
        }
    }
}
