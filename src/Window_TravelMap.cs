/*
 * Runs the travel map screen, where a saved lineup of up to four heroes with HP moves through
 * event cards. It draws everything from the locally stored TravelProgressInfo. Player actions send
 * C2S_TravelSelect or C2S_TravelChangeHero, and the S2C handlers redraw from that same local data.
 * A persisted "turned front" flag decides whether the three event cards show face-up and
 * clickable, or sit at their origin behind the Continue button. OpenWindow must run first: it
 * builds the cached view wrappers, then calls Init, and only then registers the two network
 * handlers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using System.Text;
using static SymmetricPacket;
using DG.Tweening;

public class Window_TravelMap : WindowBase
{
    /// <summary>
    /// Wraps one event card view: the clickable panel and its name label.
    /// </summary>
    public class EventCardObj
    {
        public Button BtnPanel;
        public Text TextName;

        public EventCardObj(UIViewBase view)
        {
            BtnPanel = view.GetCommon<Button>("BtnPanel");
            TextName = view.GetCommon<Text>("TextName");
        }
    }

    /// <summary>
    /// Wraps one lineup slot view: the drag/drop frame, the species-coloured background, the head
    /// icon, the HP bar, the level label and the slot's transform.
    /// </summary>
    public class HeroObj
    {
        public TriggerButton BtnFrame;
        public Image Bg;
        public Image IconItem;
        public NumProgressBar Hp;
        public Text TextLevel;
        public Transform Trans;
        public CanvasGroup CanvasGroup;

        public HeroObj(UIViewBase view)
        {
            BtnFrame = view.GetCommon<TriggerButton>("BtnFrame");
            Bg = view.GetCommon<Image>("Bg");
            IconItem = view.GetCommon<Image>("IconItem");
            Hp = view.GetCommon<NumProgressBar>("Hp");
            TextLevel = view.GetCommon<Text>("TextLevel");
            Trans = view.transform;
            CanvasGroup = view.GetComponent<CanvasGroup>();
        }

        /// <summary>
        /// Fills the slot from a hero, its career book and an HP value. When book is null, the
        /// background colour, frame sprite and head icon keep whatever the slot showed before.
        /// </summary>
        public void InitItem(HeroItem hero, CBookCareer book, int hp)
        {
            // The raw hp int goes through ToFloat_10000 before reaching the bar, and the bar gets
            // empty label strings.
            Hp.Fresh(hp.ToFloat_10000(), string.Empty, string.Empty);
            TextLevel.text = LangMgr.GetTextFormat("{0}级", hero.CurLevel);
            if (book != null)
            {
                Bg.color = TUtility.Switch16ToColor(book.SpeciesColor);
                BtnFrame.BtnImage.sprite = UIRootMgr.Instance.CommonAtlas.GetSprite(book.HeadFrame);
                IconItem.sprite = UIRootMgr.Instance.HeadIconAtlas.GetSprite(book.Head);
            }
        }

    }


    /// <summary>
    /// Caches every named child of the window's view so that later code never looks them up again.
    /// </summary>
    public class ViewObj
    {
        public RawImage TextureMap;
        public UIViewBase EventCard0;
        public UIViewBase EventCard1;
        public UIViewBase EventCard2;
        public TextureButton BtnTitle;
        public Text TextTitleGroup;
        public Text TextProgress;
        public Text TextEventResult;
        public Text TextTitle_ShouFa;
        public Text TextTitle_YuanJun;
        public UIViewBase HeroPos0;
        public UIViewBase HeroPos1;
        public UIViewBase HeroPos2;
        public UIViewBase HeroPos3;
        public TextButton BtnReward;
        public Button BtnBack;
        public TextButton BtnContinue;
        public Transform EventCard;
        public GameObject DragItem;
        public Transform HighLight;
        public Text TextChooseTips;
        public Transform TravelEventRoot;
        public Transform HeroListRoot;
        public DOTweenAnimation RootCard;

        public ViewObj(UIViewBase view)
        {
            if (TextureMap != null)
            {
                return;
            }

            TextureMap = view.GetCommon<RawImage>("TextureMap");
            EventCard0 = view.GetCommon<UIViewBase>("EventCard0");
            EventCard1 = view.GetCommon<UIViewBase>("EventCard1");
            EventCard2 = view.GetCommon<UIViewBase>("EventCard2");
            BtnTitle = view.GetCommon<TextureButton>("BtnTitle");
            TextTitleGroup = view.GetCommon<Text>("TextTitleGroup");
            TextProgress = view.GetCommon<Text>("TextProgress");
            TextEventResult = view.GetCommon<Text>("TextEventResult");
            TextTitle_ShouFa = view.GetCommon<Text>("TextTitle_ShouFa");
            TextTitle_YuanJun = view.GetCommon<Text>("TextTitle_YuanJun");
            HeroPos0 = view.GetCommon<UIViewBase>("HeroPos0");
            HeroPos1 = view.GetCommon<UIViewBase>("HeroPos1");
            HeroPos2 = view.GetCommon<UIViewBase>("HeroPos2");
            HeroPos3 = view.GetCommon<UIViewBase>("HeroPos3");
            BtnReward = view.GetCommon<TextButton>("BtnReward");
            BtnBack = view.GetCommon<Button>("BtnBack");
            BtnContinue = view.GetCommon<TextButton>("BtnContinue");
            EventCard = view.GetCommon<Transform>("EventCard");
            DragItem = view.GetCommon<GameObject>("DragItem");
            HighLight = view.GetCommon<Transform>("HighLight");
            TravelEventRoot = view.GetCommon<Transform>("TravelEventRoot");
            HeroListRoot = view.GetCommon<Transform>("HeroListRoot");
            TextChooseTips = view.GetCommon<Text>("TextChooseTips");
            RootCard = view.GetCommon<DOTweenAnimation>("RootCard");
        }
    }

    /// <summary>
    /// Built once in OpenWindow and reused on every later open, like the card list, hero list and
    /// drag item below.
    /// </summary>
    private ViewObj mViewObj;
    private List<EventCardObj> mEventCardList;
    private List<HeroObj> mHeroObjList;
    /// <summary>
    /// Anchored position the event card root is snapped back to whenever the cards go face-down;
    /// the face-up position comes from the tween's endValueV3 instead.
    /// </summary>
    private Vector2 mRootCardOriginPos = new Vector2(-317.7f, -182f);
    /// <summary>
    /// Lineup slot index of the hero being dragged, or -1 when no drag is in progress; OnDrop only
    /// sends a swap while this is 0 or more.
    /// </summary>
    private int mCurDragHeroIndex = -1;
    private DragHeroWithHpItem mDragItem;
    /// <summary>
    /// Set from the progress info in Init and used later to look up the map and to open the finish
    /// windows.
    /// </summary>
    private int mCurTravelIdx;
    /// <summary>
    /// Stored in PlayerPrefs rather than in a field, so the face-up card state survives closing and
    /// reopening the window; any value other than 1 reads as false.
    /// </summary>
    private bool mIsTurnFront
    {
        get
        {
            return PlayerPrefs.GetInt("travelTurnFront", 0) == 1;
        }

        set
        {
            PlayerPrefs.SetInt("travelTurnFront", value ? 1 : 0);
        }
    }

    /// <summary>
    /// Passing isInit true forces the cards face-down before Init reads the flag.
    /// </summary>
    public void OpenWindow(bool isInit = false)
    {
        if (isInit)
        {
            mIsTurnFront = false;
        }

        AudioMgr.Instance.SwitchBgAudio(BgName.AudioBg_Travel);

        if (mViewObj == null)
        {
            mViewObj = new ViewObj(mViewBase);
        }

        if (mEventCardList == null)
        {
            mEventCardList = new List<EventCardObj>
            {
                new EventCardObj(mViewObj.EventCard0),
                new EventCardObj(mViewObj.EventCard1),
                new EventCardObj(mViewObj.EventCard2)
            };
        }

        if (mHeroObjList == null)
        {
            mHeroObjList = new List<HeroObj>
            {
                new HeroObj(mViewObj.HeroPos0),
                new HeroObj(mViewObj.HeroPos1),
                new HeroObj(mViewObj.HeroPos2),
                new HeroObj(mViewObj.HeroPos3)
            };
        }

        // The drag item is added to the DragItem object once and reused for every hero drag.
        if (mDragItem == null)
        {
            mDragItem = mViewObj.DragItem.CheckAddComponent<DragHeroWithHpItem>();
            mDragItem.Init();
        }

        OpenWin();

        Init();

        // Handlers are registered after Init, so the server replies they handle arrive only once
        // the view and lists exist.
        RegisterNetCodeHandlerSym(SymmetricEnum.TravelSelect, S2C_TravelSelect);
        RegisterNetCodeHandlerSym(SymmetricEnum.TravelChangeHero, S2C_TravelChangeHero);
    }

    public override void FreshConstText()
    {
        base.FreshConstText();
        mViewObj.TextChooseTips.text = LangMgr.GetText("请选择一个要去的地点");
        mViewObj.BtnContinue.TextBtn.text = LangMgr.GetText("探索");
        mViewObj.BtnReward.TextBtn.text = LangMgr.GetText("查看奖励");
        mViewObj.TextTitle_ShouFa.text = LangMgr.GetText("首发");
        mViewObj.TextTitle_YuanJun.text = LangMgr.GetText("援军");
        mViewObj.TextTitleGroup.text = LangMgr.GetText("出战阵容");
    }

    /// <summary>
    /// 初始化游历
    /// </summary>
    private void Init()
    {
        // Rebuilds the whole screen from the stored progress. It also serves as the completion
        // callback for guide steps 8 to 10, so it runs again after each of those steps ends.
        TravelProgressInfo progressInfo = PlayerPrefsBridge.Instance.DevelopAccessor.TravelProgressInfo;
        mCurTravelIdx = progressInfo.CurTravelIdx;
        CTravel cTravel = CTravel.Fetcher.GetCTravelNoCopy(mCurTravelIdx);
        // With no config row for the current map it shows a config-error box and stops, and the
        // rest of the screen is left as it was.
        if (cTravel == null)
        {
            UIRootMgr.Instance.MessageBox.ShowInfo_OnlyOk(ServerStatusCode.GLOBAL_WARN_CODE_PEI_ZHI_CUO_WU);
            return;
        }
        mViewObj.EventCard.gameObject.SetActive(true);
        mViewObj.TextureMap.texture = GetAsset<Texture2D>(SharedAsset.Instance.LoadSpritePart<Texture2D>(cTravel.BackGround));
        mViewObj.BtnTitle.TextDisable.text = LangMgr.GetText(cTravel.Name);
        mViewObj.BtnTitle.TextEnable.text = LangMgr.GetText(cTravel.Name);
        mViewObj.BtnReward.SetOnAduioClick(BtnEvt_OpenRewardList);
        mViewObj.BtnContinue.SetOnAduioClick(BntEvt_Continue);
        mViewObj.BtnBack.SetOnAduioClick(() =>
        {
            LobbySceneMainUIMgr.Instance.TurnToMainLobby();
        });

        CTeamLevelUp teamLevelUp = CTeamLevelUp.Fetcher.GetCTeamLevelUpByNoCopy(progressInfo.TravelTeamLevel);
        // Progress percent is TravelProgress*100 divided as a float by the team level's TravelNum.
        // For example, 3 steps of 12 gives 300/12 = 25.
        mViewObj.TextProgress.text = LangMgr.GetTextFormat("探索进度：{0}%", (float)(progressInfo.TravelProgress * 100) / teamLevelUp.TravelNum);

        FreshHeroList(progressInfo.HeroList);
        // Face-up state: the cards are placed at the tween's end position and made clickable, and
        // one of three random descriptions replaces the text. Random.Range(0, 3) on ints yields 0,
        // 1 or 2.
        if (mIsTurnFront)
        {
            mViewObj.TextChooseTips.gameObject.SetActive(true);
            mViewObj.RootCard.GetComponent<RectTransform>().anchoredPosition = mViewObj.RootCard.endValueV3;
            FreshEventCard(progressInfo.CurEventList);
            for (int i = 0; i < mEventCardList.Count; i++)
            {
                mEventCardList[i].BtnPanel.image.raycastTarget = true;
            }

            AppendTravelDesc(CLobbyDialogue.GetDescStr(string.Format("desc_travel_random_{0}", UnityEngine.Random.Range(0, 3))));
        }
        else
        {
            // Face-down state: the cards are reset and the map's own description is shown.
            ResetCardAll();
            AppendTravelDesc(cTravel.MapDesc);
        }

        // Only the first pending guide step of 8, 9, 10 and 11 is checked. Step 11 finishes by
        // calling BntEvt_Continue, so that guide turns the cards over itself.
        if (Window_Guide.IsNeedGuide(GuideStepNum._8))
        {
            Window_Guide.CheckGuide(GuideStepNum._8, mViewObj.HeroListRoot, null, Init);
        }
        else if (Window_Guide.IsNeedGuide(GuideStepNum._9))
        {
            Window_Guide.CheckGuide(GuideStepNum._9, mViewObj.TravelEventRoot, null, Init);
        }
        else if (Window_Guide.IsNeedGuide(GuideStepNum._10))
        {
            Window_Guide.CheckGuide(GuideStepNum._10, mViewObj.BtnReward.transform, mViewObj.BtnReward, Init);
        }
        else if (Window_Guide.IsNeedGuide(GuideStepNum._11))
        {
            Window_Guide.CheckGuide(GuideStepNum._11, mViewObj.BtnContinue.transform, mViewObj.BtnContinue, BntEvt_Continue);
        }
    }

    /// <summary>
    /// 重置所有卡片
    /// </summary>
    private void ResetCardAll()
    {
        // Raycasts are turned off so face-down cards cannot be clicked until the flip tween
        // re-enables them.
        for (int i = 0; i < mEventCardList.Count; i++)
        {
            mEventCardList[i].BtnPanel.image.raycastTarget = false;
        }

        mViewObj.RootCard.GetComponent<RectTransform>().anchoredPosition = mRootCardOriginPos;
        mViewObj.BtnContinue.gameObject.SetActive(true);
        mViewObj.TextChooseTips.gameObject.SetActive(false);
    }

    /// <summary>
    /// Cards past the end of eventList keep their previous name and click handler. An unknown event
    /// id shows the text for the key "未知".
    /// </summary>
    private void FreshEventCard(List<int> eventList)
    {
        CTravelEvent cTravelEvent = null;
        for (int i = 0; i < mEventCardList.Count; i++)
        {
            if (i < eventList.Count)
            {
                cTravelEvent = CTravelEvent.Fetcher.GetCTravelEventNoCopy(eventList[i]);
                mEventCardList[i].TextName.text = LangMgr.GetText(cTravelEvent != null ? cTravelEvent.Name : "未知");
                // The loop index is copied so each lambda captures its own card index and not the
                // final value of i.
                int tempIndex = i;
                mEventCardList[i].BtnPanel.SetOnAduioClick(() =>
                {
                    BtnEvt_ChooseEvent(tempIndex);
                });
            }
        }
    }

    /// <summary>
    /// Slot i shows heroList[i]. That entry's Index points into DevelopHeroList, whose value is the
    /// inventory position passed to GetHeroByPosInInventory.
    /// </summary>
    private void FreshHeroList(List<HeroPosItemWithHp> heroList)
    {
        List<int> developList = PlayerPrefsBridge.Instance.DevelopAccessor.DevelopHeroList;
        for (int i = 0; i < mHeroObjList.Count; i++)
        {
            if (i < heroList.Count)
            {
                HeroPosItemWithHp travelItem = heroList[i];
                // An Index outside DevelopHeroList logs an error and leaves that slot as it was.
                // Slots past heroList.Count are also left untouched.
                if (travelItem.Index < developList.Count)
                {
                    HeroItem tempItem = PlayerPrefsBridge.Instance.GetHeroByPosInInventory(developList[travelItem.Index]);
                    HeroObj obj = mHeroObjList[i];
                    CBookCareer book = CBookCareer.Fetcher.GetCBookCareerByIdxNoCopy((int)tempItem.MyHero.Species, tempItem.GetCurCareer());
                    obj.InitItem(tempItem, book, travelItem.Hp);
                    int tempIndex = i;
                    Sprite itemIcon = book != null ? UIRootMgr.Instance.HeadIconAtlas.GetSprite(book.Head) : null;
                    // Drag start records the source slot, attaches the floating drag item at this
                    // slot, fills it with the same hero, book and HP, and stops this slot from
                    // accepting its own drop. Drag end undoes all of that and hides the highlight.
                    obj.BtnFrame.SetOnDragItem(() =>
                    {
                        mCurDragHeroIndex = tempIndex;
                        mDragItem.BeginDrag(obj.Trans, WinName.Window_TravelMap);
                        mDragItem.Init(tempItem, book, travelItem.Hp);
                        obj.BtnFrame.CanDrop = false;
                    }
                    , () =>
                    {
                        mDragItem.EndDrag();
                        mCurDragHeroIndex = -1;
                        obj.BtnFrame.CanDrop = true;
                        mViewObj.HighLight.gameObject.SetActive(false);
                    });
                    // tempIndex is passed as this slot's own drop index, so OnDrop receives the
                    // target slot. The attach callback moves the highlight over whatever is
                    // currently hovered.
                    obj.BtnFrame.SetOnDropItem((go, itemIndex) =>
                    {
                        OnDrop(go, itemIndex);
                    }
                    , tempIndex, (go, itemIndex) =>
                    {
                        OnAttach(go);
                    });
                }
                else
                {
                    TDebug.LogErrorFormat("上阵宠物数量异常，num:{0}", heroList.Count);
                }
            }
        }
    }

    private void BtnEvt_ChangeHero(int itemIndex)
    {
        // Sends the dragged slot as the source and the drop slot as the target. The reply handler
        // only redraws from local data.
        GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_TravelChangeHero(mCurDragHeroIndex, itemIndex));
    }

    private void OnDrop(GameObject go, int itemIndex)
    {
        // A drop counts only when both a target slot and a drag source are set. The swap is sent
        // before mCurDragHeroIndex is cleared, because BtnEvt_ChangeHero reads it.
        if (itemIndex >= 0 && mCurDragHeroIndex >= 0)
        {
            BtnEvt_ChangeHero(itemIndex);
            mCurDragHeroIndex = -1;
            mDragItem.EndDrag();
            mViewObj.HighLight.gameObject.SetActive(false);
        }
    }

    private void OnAttach(GameObject go)
    {
        // A null target means the pointer left every slot, so the highlight is hidden. Otherwise
        // the highlight is moved onto the hovered object, using coordinates converted into the
        // highlight's own local space.
        if (go == null)
        {
            mViewObj.HighLight.gameObject.SetActive(false);
        }
        else
        {
            mViewObj.HighLight.localPosition = go.transform.GetRelativeLocalPos(mViewObj.HighLight);
            mViewObj.HighLight.gameObject.SetActive(true);
        }
    }

    private void AppendTravelDesc(string content, bool isAdd = false)
    {
        // Appending adds the content on a new CRLF line under the existing log; otherwise the text
        // is replaced.
        if (isAdd)
        {
            StringBuilder builder = new StringBuilder(mViewObj.TextEventResult.text);
            builder.AppendFormat("\r\n{0}", content);
            mViewObj.TextEventResult.text = builder.ToString();
        }
        else
        {
            mViewObj.TextEventResult.text = content;
        }
    }

    /// <summary>
    /// Flips the cards face-up: it restarts the card tween and makes the cards clickable only once
    /// the tween completes. Then it fills them from CurEventList, shows a random description and
    /// persists the face-up flag.
    /// </summary>
    private void BntEvt_Continue()
    {
        TravelProgressInfo travel = PlayerPrefsBridge.Instance.DevelopAccessor.TravelProgressInfo;
        mViewObj.RootCard.DORestart(false);
        // A new listener is added to onComplete on every call to this method.
        mViewObj.RootCard.onComplete.AddListener(() =>
        {
            for (int i = 0; i < mEventCardList.Count; i++)
            {
                mEventCardList[i].BtnPanel.image.raycastTarget = true;
            }
        });

        mViewObj.BtnContinue.gameObject.SetActive(false);
        mViewObj.TextChooseTips.gameObject.SetActive(true);
        FreshEventCard(travel.CurEventList);
        AppendTravelDesc(CLobbyDialogue.GetDescStr(string.Format("desc_travel_random_{0}", UnityEngine.Random.Range(0, 3))));
        mIsTurnFront = true;
    }

    /// <summary>
    /// 前往
    /// </summary>
    private void BtnEvt_ChooseEvent(int index)
    {
        // Sends only the card index; the outcome arrives through S2C_TravelSelect.
        GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_TravelSelect(index));
    }

    /// <summary>
    /// Handles the selection outcome by State. State 1 clears every HP bar and opens the finish
    /// window in its first mode with quest 0. State 2 opens the event popup at 100 progress and
    /// then OpenTravelFinish. Any other state updates the screen and turns the cards face-down.
    /// </summary>
    private void SelectResult(S2C_TravelSelect msg)
    {
        if (msg.State == 1)
        {
            ClearHeroHp();
            UIRootMgr.Instance.OpenWindow<Window_TravelFinish>(WinName.Window_TravelFinish).OpenWindow(false, mCurTravelIdx, 0);
            return;
        }
        else if (msg.State == 2)
        {
            CTravel cTravel = CTravel.Fetcher.GetCTravelNoCopy(mCurTravelIdx);
            CTravelSmallEvent cSmall = CTravelSmallEvent.Fetcher.GetCTravelSmallEventNoCopy(msg.SmallEventId);
            Action openWindowAction = () =>
            {
                OpenTravelFinish(msg);
            };

            UIRootMgr.Instance.OpenWindow<Window_TravelEventFinish>(WinName.Window_TravelEventFinish).OpenWindow(cSmall, msg.DropsAdd, 100, cTravel.Name, openWindowAction);
            return;
        }

        // The progress is read again from local data here, by the same formula as in Init, and the
        // value is also passed to the event popup.
        TravelProgressInfo travelProgressInfo = PlayerPrefsBridge.Instance.DevelopAccessor.TravelProgressInfo;
        CTravel cTravel2 = CTravel.Fetcher.GetCTravelNoCopy(travelProgressInfo.CurTravelIdx);
        CTeamLevelUp teamLevelUp = CTeamLevelUp.Fetcher.GetCTeamLevelUpByNoCopy(travelProgressInfo.TravelTeamLevel);
        float progress = (float)(travelProgressInfo.TravelProgress * 100) / teamLevelUp.TravelNum;
        mViewObj.TextProgress.text = LangMgr.GetTextFormat("探索进度：{0}%", progress);
        CTravelSmallEvent smallTravelEvent = CTravelSmallEvent.Fetcher.GetCTravelSmallEventNoCopy(msg.SmallEventId);
        // With an unknown small event, no description is appended and no popup opens. A battle
        // event gets the description without the popup, because this already runs after the battle
        // callback.
        if (smallTravelEvent != null)
        {
            AppendTravelDesc(smallTravelEvent.Desc, true);
            if (!msg.IsBattle)
            {
                UIRootMgr.Instance.OpenWindow<Window_TravelEventFinish>(WinName.Window_TravelEventFinish).OpenWindow(smallTravelEvent, msg.DropsAdd, progress, cTravel2.Name, null);
            }
        }

        FreshHeroList(travelProgressInfo.HeroList);
        // Returns the cards to the same face-down state as ResetCardAll and clears the persisted
        // flag, so a reopen also shows them face-down.
        mViewObj.RootCard.GetComponent<RectTransform>().anchoredPosition = mRootCardOriginPos;
        for (int i = 0; i < mEventCardList.Count; i++)
        {
            mEventCardList[i].BtnPanel.image.raycastTarget = false;
            mViewObj.BtnContinue.gameObject.SetActive(true);
            mViewObj.TextChooseTips.gameObject.SetActive(false);
        }

        mIsTurnFront = false;
    }

    /// <summary>
    /// Clears the loading flag, then parses the selection reply. For a battle, SelectResult is
    /// deferred until the PvE end callback fires, whatever the result. The achievement for the
    /// small event is recorded at once in either case, before any battle finishes.
    /// </summary>
    private void S2C_TravelSelect(BinaryReader ios)
    {
        UIRootMgr.Instance.IsLoading = false;
        S2C_TravelSelect msg = MessageBridge.Instance.GetPacket_S2C<S2C_TravelSelect>(SymmetricEnum.TravelSelect, ios);
        if (msg.IsBattle)
        {
            BattleMgr.Instance.SetPveEndCallback((result) =>
            {
                SelectResult(msg);
            });
        }
        else
        {
            SelectResult(msg);
        }

        CTravelSmallEvent cSmall = CTravelSmallEvent.Fetcher.GetCTravelSmallEventNoCopy(msg.SmallEventId);
        if (cSmall != null)
        {
            PlayerPrefsBridge.Instance.AchieveAccessor.AddTravel(cSmall);
        }
    }

    /// <summary>
    /// Records map completion. If the current prestige quest is nonzero and its Map matches this
    /// travel, the quest dialog is shown first and the finish window opens afterwards with that
    /// quest id. Otherwise the finish window opens straight away with quest 0.
    /// </summary>
    private void OpenTravelFinish(S2C_TravelSelect msg)
    {
        PlayerPrefsBridge.Instance.AchieveAccessor.AddTravelFinish(mCurTravelIdx);
        if (PlayerPrefsBridge.Instance.DevelopAccessor.PrestigeQuest.CurQuest > 0)
        {
            int questId = PlayerPrefsBridge.Instance.DevelopAccessor.PrestigeQuest.CurQuest;
            CPrestigeQuest cQuest = CPrestigeQuest.Fetcher.GetCPrestigeQuestNoCopy(questId);
            if (cQuest != null && cQuest.Map == mCurTravelIdx)
            {
                Action openWinDel = () =>
                {
                    UIRootMgr.Instance.OpenWindow<Window_TravelFinish>(WinName.Window_TravelFinish).OpenWindow(true, mCurTravelIdx, questId, msg.DropsAll);
                };

                OpenPrestigeQuestDialog(cQuest, msg.TravelHeroPosList, openWinDel);
                return;
            }
        }

        UIRootMgr.Instance.OpenWindow<Window_TravelFinish>(WinName.Window_TravelFinish).OpenWindow(true, mCurTravelIdx, 0, msg.DropsAll);
    }

    private void OpenPrestigeQuestDialog(CPrestigeQuest quest, List<int> travelHeroPosList, Action openWinDel)
    {
        // Hides the event card area so it does not show under the quest dialog.
        mViewObj.EventCard.gameObject.SetActive(false);
        UIRootMgr.Instance.OpenWindow<Window_QuestDialog>(WinName.Window_QuestDialog).OpenWindow(quest, travelHeroPosList, openWinDel);
    }

    /// <summary>
    /// Redraws the lineup, and so the HP bars, from the local progress data.
    /// </summary>
    public void UpdateHeroHp()
    {
        FreshHeroList(PlayerPrefsBridge.Instance.DevelopAccessor.TravelProgressInfo.HeroList);
    }

    /// <summary>
    /// Sets every slot's HP bar to zero without touching the rest of the slot.
    /// </summary>
    private void ClearHeroHp()
    {
        for (int i = 0; i < mHeroObjList.Count; i++)
        {
            mHeroObjList[i].Hp.Fresh(0, string.Empty, string.Empty);
        }
    }

    /// <summary>
    /// The packet body is not read; the lineup is redrawn from the locally stored hero list.
    /// </summary>
    private void S2C_TravelChangeHero(BinaryReader ios)
    {
        UIRootMgr.Instance.IsLoading = false;
        FreshHeroList(PlayerPrefsBridge.Instance.DevelopAccessor.TravelProgressInfo.HeroList);
    }

    /// <summary>
    /// 查看奖励
    /// </summary>
    private void BtnEvt_OpenRewardList()
    {
        // A null or empty goods list shows a message box instead of opening the rewards window,
        // which reads this same list.
        List<GoodsDrop> list = PlayerPrefsBridge.Instance.DevelopAccessor.TravelProgressInfo.GoodsList;
        if (list == null || list.Count == 0)
        {
            UIRootMgr.Instance.MessageBox.ShowInfo_OnlyOk("暂未获得奖励");
            return;
        }

        UIRootMgr.Instance.OpenWindow<Window_TravelRewards>(WinName.Window_TravelRewards).OpenWindow();
    }

    public override void CloseWindow(CloseActionType actionType = CloseActionType.None)
    {
        base.CloseWindow(actionType);
        // Restores the main background music that OpenWindow replaced with the travel track.
        AudioMgr.Instance.SwitchBgAudio(BgName.AudioBg_Main);
    }
}
