/*
 * Hosts the three stage tabs of one double race, named by the raceSort given to OpenWindow and
 * kept in mCurRaceSort for every later lookup and request. Init wires the back, champion-list and
 * tab buttons, then picks the opening tab from the race's stored stage and the current time. For
 * each tab, OpenChildWindow decides whether the locally stored race data needs pulling. If it
 * does, it registers a reply handler, sends a pull request and opens the child window only when
 * the reply arrives. Otherwise it opens the child window at once.
 */
using System;
using System.Collections.Generic;
using System.IO;

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 凌绝顶
/// </summary>
public class WindowBig_DoubleRace : WindowBase
{
    /// <summary>
    /// Child Window Type
    /// </summary>
    public enum ChildTab
    {
        GroupRace = 0, //小组赛
        KnockoutRace, //淘汰赛
        FinalRace,//决赛
    }

    /// <summary>
    /// All MainGround View UI
    /// </summary>
    public class ViewObj
    {
        public TextButton BtnChampionList = null;
        public TextureButton BtnGroupRace = null;
        public TextureButton BtnKnockoutRace = null;
        public TextureButton BtnFinalRace = null;
        public Button BtnBack = null;

        public List<TextureButton> TextBtnList = new List<TextureButton>();
        public ViewObj(UIViewBase view)
        {
            if (BtnChampionList != null)
            {
                return;
            }
            BtnChampionList = view.GetCommon<TextButton>("BtnChampionList");
            BtnGroupRace = view.GetCommon<TextureButton>("BtnGroupRace");
            BtnKnockoutRace = view.GetCommon<TextureButton>("BtnKnockoutRace");
            BtnFinalRace = view.GetCommon<TextureButton>("BtnFinalRace");
            BtnBack = view.GetCommon<Button>("BtnBack");

            // Holds only the three stage buttons, in ChildTab order, so SelectTabBtn can use the
            // enum value as the index: GroupRace 0, KnockoutRace 1, FinalRace 2. BtnChampionList
            // is not a tab and stays out of the list.
            TextBtnList = new List<TextureButton>();
            TextBtnList.Add(BtnGroupRace);
            TextBtnList.Add(BtnKnockoutRace);
            TextBtnList.Add(BtnFinalRace);
        }

        public void SelectTabBtn(ChildTab child)
        {
            TAppUtility.Instance.SelectTabBtn(TextBtnList, (int)child);
        }
    }

    ViewObj mViewObj = null;

    /// <summary>
    /// Race identifier from OpenWindow; every accessor lookup, pull request and child window in
    /// this class uses it.
    /// </summary>
    int mCurRaceSort;

    public WindowBig_DoubleRace()
    {
    }

    /// <summary>
    /// Open Window.
    /// </summary>
    public void OpenWindow(int raceSort)
    {
        if (mViewObj == null)
        {
            mViewObj = new ViewObj(mViewBase);
        }
        OpenWin();
        Init(raceSort);
    }

    public override void FreshConstText()
    {
        base.FreshConstText();
        mViewObj.BtnChampionList.TextBtn.text = LangMgr.GetText("名人堂");
        mViewObj.BtnGroupRace.TextDisable.text = LangMgr.GetText("小组赛");
        mViewObj.BtnGroupRace.TextEnable.text = LangMgr.GetText("小组赛");
        mViewObj.BtnKnockoutRace.TextDisable.text = LangMgr.GetText("淘汰赛");
        mViewObj.BtnKnockoutRace.TextEnable.text = LangMgr.GetText("淘汰赛");
        mViewObj.BtnFinalRace.TextDisable.text = LangMgr.GetText("总决赛");
        mViewObj.BtnFinalRace.TextEnable.text = LangMgr.GetText("总决赛");
    }

    #region Funcs

    void Init(int raceSort)
    {
        mCurRaceSort = raceSort;

        mViewObj.BtnBack.SetOnAduioClick(() =>
        {
            UIRootMgr.Instance.OpenWindow<Window_RaceList>(WinName.Window_RaceList, CloseUIEvent.CloseAll).OpenWindow();
            CloseWindow();
        });
        mViewObj.BtnChampionList.SetOnAduioClick(BtnEvt_OpenChampionList);
        mViewObj.BtnGroupRace.SetOnAduioClick(() => { OpenChildWindow(ChildTab.GroupRace); });
        mViewObj.BtnKnockoutRace.SetOnAduioClick(() => { OpenChildWindow(ChildTab.KnockoutRace); });
        mViewObj.BtnFinalRace.SetOnAduioClick(() => { OpenChildWindow(ChildTab.FinalRace); });

        // The starting tab follows the stored stage. In the group stage it is GroupRace until
        // GroupRaceEndTime passes, then KnockoutRace. In the knockout stage it is KnockoutRace
        // while KnockoutRound is below the last index of time_double_race_knockout_battle, then
        // FinalRace. With a four-entry table, rounds 0 to 2 give KnockoutRace and round 3 gives
        // FinalRace. Any other stage opens no tab.
        var raceItem = PlayerPrefsBridge.Instance.DoubleRaceAccessor.GetDoubleRaceItem(mCurRaceSort);
        if (raceItem.DoubleRaceStage == DoubleRaceStage.Group)
        {
            //小组赛
            if (AppTimer.CurTimeStampMsSecond < raceItem.GroupRaceEndTime)
            {
                //还在小组赛中
                OpenChildWindow(ChildTab.GroupRace);
            }
            else
            {
                OpenChildWindow(ChildTab.KnockoutRace);
            }
        }
        else if (raceItem.DoubleRaceStage == DoubleRaceStage.Knockout)
        {
            //淘汰赛
            if (raceItem.KnockoutRound < GameConstUtils.time_double_race_knockout_battle.Length - 1)
            {
                //还在淘汰赛阶段
                OpenChildWindow(ChildTab.KnockoutRace);
            }
            else
            {
                OpenChildWindow(ChildTab.FinalRace);
            }
        }
    }

    public void OpenChildWindow(ChildTab toTab)
    {
        // The highlight moves before any request, so it changes at once even when the child window
        // waits for a server reply.
        mViewObj.SelectTabBtn(toTab);

        // This snapshot only decides whether to pull. The KnockoutRace full-pull handler reads the
        // item again after its reply.
        var raceItem = PlayerPrefsBridge.Instance.DoubleRaceAccessor.GetDoubleRaceItem(mCurRaceSort);
        switch (toTab)
        {
            case ChildTab.GroupRace:
                // && binds tighter than ||, so this reads as two cases. The first is the group
                // stage, before GroupRaceEndTime and more than 60 * 1000 ms past
                // GroupRaceNextBattleTime. The second is the knockout stage with GroupRaceRound
                // below GetGroupBattleRoundNum(). For example, with the next group battle at T, no
                // pull happens until the clock passes T + 60000.
                if (raceItem.DoubleRaceStage == DoubleRaceStage.Group && AppTimer.CurTimeStampMsSecond < raceItem.GroupRaceEndTime && AppTimer.CurTimeStampMsSecond > (raceItem.GroupRaceNextBattleTime + 60 * 1000) ||
                    (raceItem.DoubleRaceStage == DoubleRaceStage.Knockout && raceItem.GroupRaceRound < DoubleRaceItem.GetGroupBattleRoundNum()))
                {
                    // The handler is registered before SendMessage, so it is in place when the
                    // reply comes. The handler clears IsLoading and then opens the child window.
                    RegisterNetCodeHandlerSym(SymmetricEnum.PullDoubleRaceGroup, (BinaryReader ios) =>
                    {
                        UIRootMgr.Instance.IsLoading = false;
                        OpenChildTabWindow<Window_DoubleGroupRace>(WinName.Window_DoubleGroupRace, CloseUIEvent.None).OpenWindow(mCurRaceSort);
                    });
                    // A negative index from GetGroupIndex is sent as 0.
                    var groupIndex = Mathf.Max(0, raceItem.GetGroupIndex());
                    GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_PullDoubleRaceGroup(mCurRaceSort, groupIndex), true);
                }
                else
                {
                    OpenChildTabWindow<Window_DoubleGroupRace>(WinName.Window_DoubleGroupRace, CloseUIEvent.None).OpenWindow(mCurRaceSort);
                }
                break;
            case ChildTab.KnockoutRace:
                // When the clock is past GroupRaceEndTime but the stored stage is still Group, the
                // whole race is pulled rather than one round.
                if (raceItem.DoubleRaceStage == DoubleRaceStage.Group && AppTimer.CurTimeStampMsSecond > raceItem.GroupRaceEndTime)
                {
                    RegisterNetCodeHandlerSym(SymmetricEnum.PullDoubleRace, (BinaryReader ios) =>
                    {
                        UIRootMgr.Instance.IsLoading = false;
                        // Reassigns the captured raceItem from the accessor after the reply. A
                        // null item shows the no-information warning and opens no child window.
                        raceItem = PlayerPrefsBridge.Instance.DoubleRaceAccessor.GetDoubleRaceItem(mCurRaceSort);
                        if (raceItem == null)
                        {
                            UIRootMgr.Instance.MessageBox.ShowInfo_NoOk(ServerStatusCode.GLOBAL_WARN_CODE_MEI_YOU_XIN_XI);
                            return;
                        }
                        OpenChildTabWindow<Window_DoubleKnockoutRace>(WinName.Window_DoubleKnockoutRace, CloseUIEvent.None).OpenWindow(mCurRaceSort);
                    });
                    GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_PullDoubleRace(mCurRaceSort), true);
                }
                else if (raceItem.DoubleRaceStage == DoubleRaceStage.Knockout && raceItem.KnockoutRound < GameConstUtils.time_double_race_knockout_battle.Length - 1 && AppTimer.CurTimeStampMsSecond > (raceItem.KnockoutNextBattleTime + 60 * 1000))
                {
                    RegisterNetCodeHandlerSym(SymmetricEnum.PullDoubleRaceKnockoutRound, (BinaryReader ios) =>
                    {
                        UIRootMgr.Instance.IsLoading = false;
                        OpenChildTabWindow<Window_DoubleKnockoutRace>(WinName.Window_DoubleKnockoutRace, CloseUIEvent.None).OpenWindow(mCurRaceSort);
                    });
                    // The requested round is capped at the last non-final index. With a four-entry
                    // table this is Min(KnockoutRound, 2), so this tab never requests the final
                    // round.
                    var knockoutRound = Mathf.Min(raceItem.KnockoutRound, GameConstUtils.time_double_race_knockout_battle.Length - 2);
                    GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_PullDoubleKnockoutRound(mCurRaceSort, knockoutRound), true);
                }
                else
                {
                    OpenChildTabWindow<Window_DoubleKnockoutRace>(WinName.Window_DoubleKnockoutRace, CloseUIEvent.None).OpenWindow(mCurRaceSort);
                }
                break;
            case ChildTab.FinalRace:
                // The final is the last index of time_double_race_knockout_battle, so a four-entry
                // table gives 3.
                var finalRound = GameConstUtils.time_double_race_knockout_battle.Length - 1;
                // Pulls the final round once KnockoutRound has reached it and one of two things
                // holds. Either KnockoutPlayerDicLose has no loser for that round, or
                // KnockoutNextBattleTime has passed and the champion still has no hero indexes.
                if (raceItem.KnockoutRound >= finalRound && (!raceItem.KnockoutPlayerDicLose.ContainsKey(finalRound)
                    || (AppTimer.CurTimeStampMsSecond > raceItem.KnockoutNextBattleTime && raceItem.DoubleChampionItem.HeroIdxs.Count <= 0)))
                {
                    RegisterNetCodeHandlerSym(SymmetricEnum.PullDoubleRaceKnockoutRound, (BinaryReader ios) =>
                    {
                        UIRootMgr.Instance.IsLoading = false;
                        OpenChildTabWindow<Window_DoubleFinalRace>(WinName.Window_DoubleFinalRace, CloseUIEvent.None).OpenWindow(mCurRaceSort);
                    });
                    GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_PullDoubleKnockoutRound(mCurRaceSort, finalRound), true);
                }
                else
                {
                    OpenChildTabWindow<Window_DoubleFinalRace>(WinName.Window_DoubleFinalRace, CloseUIEvent.None).OpenWindow(mCurRaceSort);
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
	/// Close Window 
	/// </summary>
	public override void CloseWindow(CloseActionType actionType = CloseActionType.None)
    {
        base.CloseWindow(actionType);
    }
    #endregion

    private void BtnEvt_OpenChampionList()
    {
        // Opens the champion list for mCurRaceSort with CloseUIEvent.None, where the back button
        // uses CloseAll.
        UIRootMgr.Instance.OpenWindow<Window_DoubleRaceChampionList>(WinName.Window_DoubleRaceChampionList, CloseUIEvent.None).OpenWindow(mCurRaceSort);
    }
}
