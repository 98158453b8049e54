/*
 * Lists the races in RaceProgressAccessor.ProgressList. On open, it first pulls the list from the
 * server when the accessor is not initialised or reports IsRefresh. Init classifies each entry by
 * its RaceSort as a cup race or a double race, and drops entries that match neither. It then fills
 * one row per kept entry, each showing a time-based status. Pressing Enter pulls that race's data;
 * the reply handler then picks and opens the next window.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 赛事列表：比赛进度（RaceProgressAccessor，未拉取或有分组已结束时先 C2S_PullRaceList）中的杯赛和双人赛各一行，
/// 显示名称和状态。进入时先拉取该赛事数据：杯赛打开 Window_CupRace；双人赛已上阵打开 WindowBig_DoubleRace，
/// 否则在本窗口之上打开 Window_DoubleRaceFormat 布阵。
/// 进度项的赛事种类按其 RaceSort 查配置：有该 Sort 的杯赛为杯赛，否则有该 Sort 的双人赛为双人赛，其余不列出。
/// </summary>
public class Window_RaceList : WindowBase
{
    public class RaceObj : SmallViewObj
    {
        public Text TextName;
        public Text TextStatus;
        public TextButton BtnEnter;

        public override void Init(UIViewBase view)
        {
            if (View != null)
            {
                return;
            }
            base.Init(view);
            TextName = view.GetCommon<Text>("TextName");
            TextStatus = view.GetCommon<Text>("TextStatus");
            BtnEnter = view.GetCommon<TextButton>("BtnEnter");
        }

        /// <summary>
        /// Status depends on where the current time falls. Before OpenTime it shows a countdown,
        /// from OpenTime up to CompeteEndTime it shows "in progress", and from CompeteEndTime on it
        /// shows "ended".
        /// </summary>
        public void InitItem(string name, RaceProgressElem elem)
        {
            TextName.text = name;
            long curTime = AppTimer.CurTimeStampMsSecond;
            if (curTime < elem.OpenTime)
            {
                // The millisecond gap is divided down to seconds and formatted in minutes. For
                // example, OpenTime 600,000 ms ahead passes 600 seconds.
                TextStatus.text = LangMgr.GetTextFormat("距离开赛：{0}", TUtility.GetStringTime((elem.OpenTime - curTime) / 1000, TimeUnit.Minute));
            }
            else if (curTime < elem.CompeteEndTime)
            {
                TextStatus.text = LangMgr.GetText("比赛中");
            }
            else
            {
                TextStatus.text = LangMgr.GetText("已结束");
            }
            BtnEnter.TextBtn.text = LangMgr.GetText("进入");
        }
    }

    public class ViewObj
    {
        public MGridLayoutGroup RootItem;
        public GameObject Part_ItemRace;
        public Button BtnBack;

        public ViewObj(UIViewBase view)
        {
            RootItem = view.GetCommon<MGridLayoutGroup>("RootItem");
            Part_ItemRace = view.GetCommon<GameObject>("Part_ItemRace");
            BtnBack = view.GetCommon<Button>("BtnBack");
        }
    }

    private ViewObj mViewObj;
    private List<RaceObj> mRaceObjList = new List<RaceObj>();

    public void OpenWindow()
    {
        if (mViewObj == null)
        {
            mViewObj = new ViewObj(mViewBase);
        }
        OpenWin();
        // Back closes this window first and then switches to the main lobby.
        mViewObj.BtnBack.SetOnAduioClick(() =>
        {
            CloseWindow();
            LobbySceneMainUIMgr.Instance.TurnToMainLobby();
        });

        RaceProgressAccessor accessor = PlayerPrefsBridge.Instance.RaceProgressAccessor;
        // The server pull is needed when the accessor was never filled or reports stale data;
        // otherwise the cached list is shown at once.
        if (!accessor.IsInit || accessor.IsRefresh())
        {
            RegisterNetCodeHandlerSym(SymmetricEnum.PullRaceList, (BinaryReader ios) =>
            {
                UIRootMgr.Instance.IsLoading = false;
                // The code is re-registered with null before Init runs, so later PullRaceList
                // replies are not routed to this callback.
                RegisterNetCodeHandlerSym(SymmetricEnum.PullRaceList, null);
                Init();
            });
            GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_PullRaceList(), true);
        }
        else
        {
            Init();
        }
    }

    private void Init()
    {
        List<RaceProgressElem> progressList = PlayerPrefsBridge.Instance.RaceProgressAccessor.ProgressList;
        // These three lists are filled together and stay index-aligned: entry i, its display name
        // and its cup flag.
        List<RaceProgressElem> raceList = new List<RaceProgressElem>();
        List<string> nameList = new List<string>();
        List<bool> isCupList = new List<bool>();
        for (int i = 0; i < progressList.Count; i++)
        {
            // 按 Sort 查找时查不到会记错误，这里在全部杯赛中找
            int raceSort = progressList[i].RaceSort;
            // Searches the full cup-race list by Sort; the first match wins, and null means this
            // sort is not a cup race.
            CCupRace cupRace = CCupRace.Fetcher.GetCCupRaceAllNoCopy().Find(c => c.Sort == raceSort);
            // The double-race lookup only happens when no cup race matched, so a sort found in
            // both configs is always treated as a cup race.
            CDoubleRace doubleRace = cupRace == null ? CDoubleRace.Fetcher.GetCDoubleRaceBySortNoCopy(raceSort) : null;
            if (cupRace == null && doubleRace == null)
            {
                continue;
            }
            raceList.Add(progressList[i]);
            nameList.Add(cupRace != null ? cupRace.Name : doubleRace.Name);
            isCupList.Add(cupRace != null);
        }

        mRaceObjList = TAppUtility.Instance.AddViewInstantiate(mRaceObjList, mViewObj.Part_ItemRace, mViewObj.RootItem, raceList.Count);
        for (int i = 0; i < raceList.Count; i++)
        {
            mRaceObjList[i].InitItem(nameList[i], raceList[i]);
            // The sort and the kind are copied into locals so each row's lambda enters its own
            // race.
            int raceSort = raceList[i].RaceSort;
            bool isCup = isCupList[i];
            mRaceObjList[i].BtnEnter.SetOnAduioClick(() =>
            {
                if (isCup)
                {
                    BtnEvt_EnterCupRace(raceSort);
                }
                else
                {
                    BtnEvt_EnterDoubleRace(raceSort);
                }
            });
        }
    }

    private void BtnEvt_EnterCupRace(int raceSort)
    {
        RegisterNetCodeHandlerSym(SymmetricEnum.PullCupRace, (BinaryReader ios) =>
        {
            UIRootMgr.Instance.IsLoading = false;
            RegisterNetCodeHandlerSym(SymmetricEnum.PullCupRace, null);
            // Opens the cup-race window only after its data has arrived, closing the other
            // windows.
            UIRootMgr.Instance.OpenWindow<Window_CupRace>(WinName.Window_CupRace, CloseUIEvent.CloseAll).OpenWindow(raceSort);
        });
        GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_PullCupRace(raceSort), true);
    }

    private void BtnEvt_EnterDoubleRace(int raceSort)
    {
        RegisterNetCodeHandlerSym(SymmetricEnum.PullDoubleRace, (BinaryReader ios) =>
        {
            UIRootMgr.Instance.IsLoading = false;
            RegisterNetCodeHandlerSym(SymmetricEnum.PullDoubleRace, null);
            DoubleRaceItem raceItem = PlayerPrefsBridge.Instance.DoubleRaceAccessor.GetDoubleRaceItem(raceSort);
            // A missing item, or one whose heroes are not yet assembled, goes to the formation
            // window instead of the race window.
            if (raceItem != null && raceItem.IsAssemHero)
            {
                UIRootMgr.Instance.OpenWindow<WindowBig_DoubleRace>(WinName.WindowBig_DoubleRace, CloseUIEvent.CloseAll).OpenWindow(raceSort);
            }
            else
            {
                // The formation window opens over this one and hides Window_RaceList instead of
                // closing everything.
                UIRootMgr.Instance.OpenWindowWithHide<Window_DoubleRaceFormat>(WinName.Window_DoubleRaceFormat, new WinName[] { WinName.Window_RaceList }).OpenWindow(raceSort);
            }
        });
        GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_PullDoubleRace(raceSort), true);
    }
}
