/*
 * Lets the player build a formation of developed heroes for a race, save it to the server, see
 * their race standing and next opponent, and start the next match. OpenWindow creates the view
 * wrappers and the group panel on the first call only; Init runs on every open, rewires all
 * callbacks and reloads the group from the accessor's RaceFormat. The group panel's HeroPosArray
 * is the shared state: the inventory's disabled list, saving and swapping all read it. Every
 * server request registers its reply handler before sending, and each reply rebuilds the view from
 * the accessor rather than from local edits.
 */
using System;
using System.Collections.Generic;
using System.IO;
using static SymmetricPacket;
using UnityEngine;
using UnityEngine.UI;

public class Window_DevelopRace : WindowBase
{
    /// <summary>
    /// Built once on the first OpenWindow and reused on later opens.
    /// </summary>
    private ViewObj mViewObj;

    private Panel_HeroGroup mHeroGroup;
    private Panel_HeroInventory mHeroInventory;
    /// <summary>
    /// Compared element by element with the group's current positions when saving; while it is null
    /// the comparison is skipped and the save goes on to the full-formation check.
    /// </summary>
    private int[] mHeroPosArray;
    private MyRaceInfoObj mRaceInfoObj;

    /// <summary>
    /// Looks up each named child widget of the window once, so later code reaches them through
    /// fields.
    /// </summary>
    public class ViewObj
    {
        public TextureButton BtnTitle;
        public Text TextTitle_ShouFa;
        public Text TextTitle_YuanJun;
        public TextButton BtnStartBattle;
        public Button BtnBack;
        public GameObject PanelRaceInfo;
        public GameObject Part_HeroInvenItem;
        public Transform PanelInventory;
        public GameObject Panel_HeroInventory;
        public GameObject Heros;
        public GameObject RaceInfo;
        public TextButton BtnChangeGroup;
        public TextButton BtnSaveGroup;

        public Text TextTitleBattle;
        public Text TextRule;
        public ViewObj(UIViewBase view)
        {
            BtnTitle = view.GetCommon<TextureButton>("BtnTitle");
            TextTitle_ShouFa = view.GetCommon<Text>("TextTitle_ShouFa");
            TextTitle_YuanJun = view.GetCommon<Text>("TextTitle_YuanJun");
            BtnStartBattle = view.GetCommon<TextButton>("BtnStartBattle");
            BtnBack = view.GetCommon<Button>("BtnBack");
            PanelRaceInfo = view.GetCommon<GameObject>("PanelRaceInfo");
            Part_HeroInvenItem = view.GetCommon<GameObject>("Part_HeroInvenItem");
            PanelInventory = view.GetCommon<Transform>("PanelInventory");
            Panel_HeroInventory = view.GetCommon<GameObject>("Panel_HeroInventory");
            Heros = view.GetCommon<GameObject>("Heros");
            BtnChangeGroup = view.GetCommon<TextButton>("BtnChangeGroup");
            BtnSaveGroup = view.GetCommon<TextButton>("BtnSaveGroup");
            RaceInfo = view.GetCommon<GameObject>("RaceInfo");
            TextTitleBattle = view.GetCommon<Text>("TextTitleBattle");
            TextRule = view.GetCommon<Text>("TextRule");

        }
    }

    /// <summary>
    /// Built from the race-info panel's own UIViewBase, so these names are looked up under that
    /// panel and not under the whole window.
    /// </summary>
    public class MyRaceInfoObj
    {
        public Text TextTitle_BiSaiXinXi;
        public Text TextTeam;
        public Text TextMyRank;
        public Text TextGradeNum;
        public Text TextMyPoint;
        public Text TextWinLose;
        public Text TextRemainNum;
        public Text TextTitle_XiaChangBiSai;
        public Text TextName0;
        public Text Text_Zhan;
        public Text TextName1;
        public TextButton BtnPointRank;
        public GameObject VsInfo;
        public MyRaceInfoObj(UIViewBase view)
        {
            TextTitle_BiSaiXinXi = view.GetCommon<Text>("TextTitle_BiSaiXinXi");
            TextTeam = view.GetCommon<Text>("TextTeam");
            TextMyRank = view.GetCommon<Text>("TextMyRank");
            TextGradeNum = view.GetCommon<Text>("TextGradeNum");
            TextMyPoint = view.GetCommon<Text>("TextMyPoint");
            TextWinLose = view.GetCommon<Text>("TextWinLose");
            TextRemainNum = view.GetCommon<Text>("TextRemainNum");
            TextTitle_XiaChangBiSai = view.GetCommon<Text>("TextTitle_XiaChangBiSai");
            TextName0 = view.GetCommon<Text>("TextName0");
            Text_Zhan = view.GetCommon<Text>("Text_Zhan");
            TextName1 = view.GetCommon<Text>("TextName1");
            BtnPointRank = view.GetCommon<TextButton>("BtnPointRank");
            VsInfo = view.GetCommon<GameObject>("VsInfo");
        }
    }

    /// <summary>
    /// The wrappers and the group panel exist only after the first call, and both FreshConstText
    /// and Init use them. Init runs on every call, so callbacks and displayed data are refreshed on
    /// each open.
    /// </summary>
    public void OpenWindow()
    {
        if (mViewObj == null)
        {
            mViewObj = new ViewObj(mViewBase);
        }

        if (mRaceInfoObj == null)
        {
            // Needs mViewObj, so it must be created after it.
            mRaceInfoObj = new MyRaceInfoObj(mViewObj.PanelRaceInfo.GetComponent<UIViewBase>());
        }

        OpenWin();
        if (mHeroGroup == null)
        {
            mHeroGroup = AddSubPanel<Panel_HeroGroup>(mViewObj.Heros);
            // The group has exactly max_develop_hero_num frames. The drag target window name
            // passed here is this window's own, matching the drag calls below.
            mHeroGroup.InitPanel(GameConstUtils.max_develop_hero_num, WinName.Window_DevelopRace);
        }
        mHeroGroup.OpenPanel();


        // Runs after the group panel is opened because Init fills it through InitGroup.
        Init();
    }

    /// <summary>
    /// Sets the fixed localized labels; it reads mViewObj and mRaceInfoObj, so it only works once
    /// OpenWindow has created them.
    /// </summary>
    public override void FreshConstText()
    {
        base.FreshConstText();

        mViewObj.BtnTitle.TextDisable.text = LangMgr.GetText("新秀赛");
        mViewObj.BtnTitle.TextEnable.text = LangMgr.GetText("新秀赛");
        mViewObj.TextTitle_ShouFa.text = LangMgr.GetText("首发");
        mViewObj.TextTitle_YuanJun.text = LangMgr.GetText("援军");
        mViewObj.BtnChangeGroup.TextBtn.text = LangMgr.GetText("更换阵容");
        mViewObj.BtnStartBattle.TextBtn.text = LangMgr.GetText("开始下场比赛");
        mViewObj.BtnSaveGroup.TextBtn.text = LangMgr.GetText("保存阵容");
        mViewObj.TextTitleBattle.text = LangMgr.GetText("比赛规则");
        // The rules text comes from the dialogue description table, not from LangMgr.
        mViewObj.TextRule.text = CLobbyDialogue.GetDescStr("desc_develop_race_rule");


        mRaceInfoObj.TextTitle_BiSaiXinXi.text = LangMgr.GetText("比赛信息");
        mRaceInfoObj.TextTitle_XiaChangBiSai.text = LangMgr.GetText("下场比赛");
    }

    #region 逻辑

    private void Init()
    {
        // The inventory callbacks are registered before the group is filled and the mode is
        // chosen.
        InitHeroGroup();

        DevelopRaceAccessor developRaceAccessor = PlayerPrefsBridge.Instance.DevelopRaceAccessor;
        FreshHeroGroup(developRaceAccessor.RaceFormat);
        // An empty saved formation (Count 0) opens the inventory for picking heroes; otherwise the
        // window starts in race-info mode with the formation locked.
        OpenHeroInventory(developRaceAccessor.RaceFormat.Count <= 0);

        // Also enables the start button only when the saved formation has entries.
        InitMyRaceInfo();


        UIExtend.SetOnAduioClick(mViewObj.BtnStartBattle, BtnEvt_StartBattle);
        // Disabled and greyed here, and no click handler is attached to it.
        mViewObj.BtnChangeGroup.Enabled = false;

        mViewObj.BtnChangeGroup.TextBtn.color = TUtility.Color_Text_Disable;

        UIExtend.SetOnAduioClick(mViewObj.BtnSaveGroup, BtnEvt_SaveHeroGroup);
        // The back button first returns to the main lobby, then opens the hero develop window with
        // CloseAll.
        UIExtend.SetOnAduioClick(mViewObj.BtnBack, () =>
        {
            LobbySceneMainUIMgr.Instance.TurnToMainLobby();

            UIRootMgr.Instance.OpenWindow<Window_HeroDevelop>(WinName.Window_HeroDevelop, CloseUIEvent.CloseAll).OpenWindow();
        });
        // After a hero is taken out of a frame, the disabled list is rebuilt from the current
        // positions, so that hero can be picked again. Empty frames add -1 entries to the list.
        mHeroGroup.OnUnLoadHeroDel = (heroPos) =>
        {
            mHeroInventory.DisableHeroList = new List<int>(mHeroGroup.HeroPosArray);
            mHeroInventory.SetItemDisable(mHeroInventory.DisableHeroList);
        };

        FreshGuide();
    }

    /// <summary>
    /// Step 32 points at the race-info panel and passes FreshGuide as its follow-up, so finishing
    /// it re-enters here and moves on to step 33. Step 33 points at the start button and runs
    /// BtnEvt_StartBattle.
    /// </summary>
    private void FreshGuide()
    {
        if (Window_Guide.IsNeedGuide(GuideStepNum._32))
        {
            Window_Guide.CheckGuide(GuideStepNum._32, mViewObj.PanelRaceInfo.transform, null, FreshGuide);
        }
        else if (Window_Guide.IsNeedGuide(GuideStepNum._33))
        {
            Window_Guide.CheckGuide(GuideStepNum._33, mViewObj.BtnStartBattle.transform, mViewObj.BtnStartBattle, BtnEvt_StartBattle);
        }
    }


    /// <summary>
    /// Turns a frame-to-hero dictionary into a dense array with one slot per frame and -1 for empty
    /// frames. Keys outside the frame range are ignored. Example with 5 frames: {0:12, 2:7} becomes
    /// [12,-1,7,-1,-1].
    /// </summary>
    private void FreshHeroGroup(Dictionary<int, int> equipHeroPosDic)
    {
        int[] heroPosArray = new int[GameConstUtils.max_develop_hero_num]; //对应frame
        for (int i = 0; i < heroPosArray.Length; i++)
        {
            if (equipHeroPosDic.ContainsKey(i))
            {
                heroPosArray[i] = equipHeroPosDic[i];
            }
            else
            {
                heroPosArray[i] = -1;
            }
        }
        mHeroGroup.InitGroup(heroPosArray);
    }

    /// <summary>
    /// Creates the inventory sub-panel once, but registers its four callbacks again on every Init.
    /// </summary>
    private void InitHeroGroup()
    {
        if (mHeroInventory == null)
        {
            mHeroInventory = AddSubPanel<Panel_HeroInventory>(mViewObj.Panel_HeroInventory, mViewObj.PanelInventory);
        }


        // 打开小窗口
        mHeroInventory.SetItemLongPressDel((heroPos) =>
        {
            // A long press opens the hero intro for that inventory position; a position with no
            // hero does nothing.
            HeroItem heroItem = PlayerPrefsBridge.Instance.GetHeroByPosInInventory(heroPos);
            if (heroItem != null)
            {
                UIRootMgr.Instance.OpenWindow<Window_HeroIntro>(WinName.Window_HeroIntro, CloseUIEvent.None).OpenWindow(heroItem);
            }
        }, null);
        // 换英雄位置
        mHeroInventory.SetItemDoubleClickDel((itemIndex, heroPos) =>
        {
            // A double click loads the drag item with the hero and the career book entry for its
            // species and current career, then EquipHero animates it into the first free frame.
            HeroItem heroItem = PlayerPrefsBridge.Instance.GetHeroByPosInInventory(heroPos);
            if (heroItem != null)
            {
                CBookCareer bookCareer = CBookCareer.Fetcher.GetCBookCareerByIdxNoCopy((int)heroItem.MyHero.Species, heroItem.GetCurCareer());
                mHeroInventory.DragHeroItem.Init(heroItem, bookCareer);

                EquipHero(heroPos, itemIndex);
            }
        });

        mHeroInventory.SetItemDragBeginDel((itemIndex, heroPos) =>
        {
            // The drag visual starts only when the item index is within the item list; the group's
            // drag state below is set either way.
            if (itemIndex < mHeroInventory.HeroItemList.Count)
            {
                mHeroInventory.DragHeroItem.BeginDrag(mHeroInventory.HeroItemList[itemIndex].View.transform, WinName.Window_DevelopRace);
            }

            // Tells the group which hero is being dragged, and on a drop the group calls
            // OnEquipHero, which refreshes the disabled list.
            mHeroGroup.CurDragHeroPos = heroPos;
            mHeroGroup.OnEquipHero = (frameIndex, dragHeroPos) =>
            {
                mHeroInventory.DisableHeroList = new List<int>(mHeroGroup.HeroPosArray);
                mHeroInventory.SetItemDisable(mHeroInventory.DisableHeroList);
            };

            HeroItem heroItem = PlayerPrefsBridge.Instance.GetHeroByPosInInventory(heroPos);
            if (heroItem != null)
            {
                CBookCareer bookCareer = CBookCareer.Fetcher.GetCBookCareerByIdxNoCopy((int)heroItem.MyHero.Species, heroItem.GetCurCareer());
                mHeroInventory.DragHeroItem.Init(heroItem, bookCareer);
            }
        });
        mHeroInventory.SetItemDragEndDel(() =>
        {
            mHeroInventory.DragHeroItem.EndDrag();
            // Ending a drag clears the group's attach target and resets CurDragHeroPos to -1,
            // meaning no drag.
            mHeroGroup.OnAttach(null);
            mHeroGroup.CurDragHeroPos = -1;
        });
    }

    /// <summary>
    /// 上阵阵位交换
    /// </summary>
    private void SwitchEqupHeroPos(int originIndex, int targetIndex)
    {
        // Works on a copy, so the group's own array is not changed here. The group is only rebuilt
        // from RaceFormat when the server replies. Example: [12,7,-1] with frames 0 and 2 swapped
        // gives [-1,7,12], sent as {1:7, 2:12}.
        List<int> formatHeroPosList = new List<int>(mHeroGroup.HeroPosArray);


        int originHeroPos = formatHeroPosList[targetIndex];
        formatHeroPosList[targetIndex] = formatHeroPosList[originIndex];
        formatHeroPosList[originIndex] = originHeroPos;


        Dictionary<int, int> heroPosDic = GetHeroPosDic(formatHeroPosList.ToArray());


        // The reply reloads the group from the accessor and stays in the locked race-info mode.
        RegisterNetCodeHandlerSym(SymmetricEnum.DevelopRaceChangeFormat, (BinaryReader ios) =>
        {
            UIRootMgr.Instance.IsLoading = false;


            FreshHeroGroup(PlayerPrefsBridge.Instance.DevelopRaceAccessor.RaceFormat);
            OpenHeroInventory(false);
        });
        GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_DevelopRaceChangeFormat(heroPosDic));
    }

    /// <summary>
    /// 从背包装备英雄到阵容，包括从已上阵英雄交换位置
    /// </summary>
    private void EquipHero(int heroPos, int itemIndex)
    {
        // Ignored while a move animation is playing, so a second double click cannot start another
        // equip.
        if (mHeroInventory.DragHeroItem.IsMoving)
        {
            return;
        }

        int targetIndex = 0;
        // A null return means the hero is already in a frame or no frame is free; either way
        // nothing is equipped.
        Transform targetRoot = GetNextFrameTrans(out targetIndex, heroPos);

        if (targetRoot == null)
        {
            return;
        }


        Panel_HeroInventory.HeroItemObj item = mHeroInventory.HeroItemList[itemIndex];
        Transform originRoot = item.View.transform;

        // A 0.4 second move from the inventory item to the frame. The hero is placed and the
        // disabled list rebuilt only when it finishes.
        mHeroInventory.DragHeroItem.SetMoveAni(originRoot, targetRoot, 0.4f, () =>
        {
            mHeroGroup.AddHeroOnPos(targetIndex, heroPos);


            mHeroInventory.DisableHeroList = new List<int>(mHeroGroup.HeroPosArray);
            mHeroInventory.SetItemDisable(mHeroInventory.DisableHeroList);
        });
    }

    /// <summary>
    /// 获取下一个空位置
    /// </summary>
    /// <param name="targetIndex">空位的frameIndex，-1：没空位</param>
    /// <returns></returns>
    private Transform GetNextFrameTrans(out int targetIndex, int heroPos)
    {
        // Scans every frame. Finding the hero anywhere returns null, even if an earlier empty
        // frame was already recorded. Example: positions [-1,5,-1] with hero 9 give frame 0; with
        // hero 5 they give null, and targetIndex is left at 0. Callers check only the returned
        // transform.
        targetIndex = -1;

        List<Panel_HeroGroup.HeroObj> heroList = new List<Panel_HeroGroup.HeroObj>();
        heroList = mHeroGroup.HeroObjList;

        for (int i = 0; i < heroList.Count; ++i)
        {
            if (heroList[i].HeroPos == heroPos)
            {
                return null;
            }
            if (heroList[i].HeroPos < 0 && targetIndex == -1)
            {
                targetIndex = i;
            }
        }
        if (targetIndex == -1)
        {
            return null;
        }
        return heroList[targetIndex].View.transform;
    }


    /// <summary>
    /// false locks the formation: heroes cannot be removed, start is enabled, race info is shown,
    /// and frame swaps are sent to the server. true is editing mode: heroes can be removed, start
    /// is disabled, the inventory lists the developed heroes with placed ones disabled, and the
    /// swap handler is cleared.
    /// </summary>
    private void OpenHeroInventory(bool open)
    {
        if (!open)
        {
            mHeroGroup.CanUnLoadHero = false;
            mViewObj.BtnStartBattle.Enabled = true;
            mViewObj.PanelInventory.gameObject.SetActive(false);
            mViewObj.PanelRaceInfo.SetActive(true);


            mHeroGroup.OnChangeHeroPosDel = (originIndex, targetIndex) =>
            {
                SwitchEqupHeroPos(originIndex, targetIndex);
            };
        }
        else
        {
            mHeroGroup.CanUnLoadHero = true;
            mViewObj.BtnStartBattle.Enabled = false;
            mViewObj.PanelRaceInfo.SetActive(false);
            mViewObj.PanelInventory.gameObject.SetActive(true);

            mHeroGroup.OnChangeHeroPosDel = null;

            List<HeroItem> developHeros = PlayerPrefsBridge.Instance.GetDevelopedHeroAllCopy();
            mHeroInventory.OpenPanel(developHeros);

            mHeroInventory.DisableHeroList = new List<int>(mHeroGroup.HeroPosArray);
            mHeroInventory.SetItemDisable(mHeroInventory.DisableHeroList);
        }
        // Only one of change-group and save-group is visible at a time, matching the mode.
        mViewObj.BtnChangeGroup.gameObject.SetActive(!open);
        mViewObj.BtnSaveGroup.gameObject.SetActive(open);
    }

    /// <summary>
    /// 选择完英雄点击事件
    /// </summary>
    private void BtnEvt_SaveHeroGroup()
    {
        // If the positions match the snapshot exactly, the window just leaves editing mode without
        // sending anything.
        if (mHeroPosArray != null && mHeroPosArray.Length == mHeroGroup.HeroPosArray.Length)
        {
            bool isUnchanged = true;
            for (int i = 0; i < mHeroPosArray.Length; i++)
            {
                if (mHeroPosArray[i] != mHeroGroup.HeroPosArray[i])
                {
                    isUnchanged = false;
                    break;
                }
            }
            if (isUnchanged)
            {
                OpenHeroInventory(false);
                return;
            }
        }

        Dictionary<int, int> heroPosDic = GetHeroPosDic(mHeroGroup.HeroPosArray);
        // The dictionary counts only non-negative positions, so any empty frame blocks saving.
        // Example: 5 frames with one empty give Count 4, and a warning is shown.
        if (heroPosDic.Count < GameConstUtils.max_develop_hero_num)
        {
            UIRootMgr.Instance.MessageBox.ShowInfo_OnlyOk(ServerStatusCode.HERO_WARN_ZHEN_RONG_REN_SHU_BU_ZU);
            return;
        }
        // On reply the group is rebuilt from the server-held format and the window switches to
        // race-info mode.
        RegisterNetCodeHandlerSym(SymmetricEnum.DevelopRaceChangeFormat, (BinaryReader ios) =>
        {
            UIRootMgr.Instance.IsLoading = false;


            FreshHeroGroup(PlayerPrefsBridge.Instance.DevelopRaceAccessor.RaceFormat);
            OpenHeroInventory(false);
        });
        GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_DevelopRaceChangeFormat(heroPosDic));
    }

    /// <summary>
    /// The reverse of FreshHeroGroup: keys are frame indexes and empty (negative) frames are left
    /// out. Example: [12,-1,7] gives {0:12, 2:7}.
    /// </summary>
    private Dictionary<int, int> GetHeroPosDic(int[] heroPosArray)
    {
        Dictionary<int, int> heroPosDic = new Dictionary<int, int>();
        for (int i = 0; i < heroPosArray.Length; i++)
        {
            if (heroPosArray[i] >= 0)
            {
                heroPosDic.Add(i, heroPosArray[i]);
            }
        }
        return heroPosDic;
    }

    private void InitMyRaceInfo()
    {
        DevelopRaceAccessor developRaceAccessor = PlayerPrefsBridge.Instance.DevelopRaceAccessor;
        // The race config comes from the accessor's RaceIdx; its Npc array length is the number of
        // matches.
        CDevelopRace cDevelopRace = CDevelopRace.Fetcher.GetCDevelopRaceNoCopy(developRaceAccessor.RaceIdx);

        mViewObj.BtnStartBattle.Enabled = developRaceAccessor.RaceFormat.Count > 0;
        mViewObj.RaceInfo.SetActive(true);

        // 最大挑战次数
        int maxRaceNum = cDevelopRace.Npc.Length;
        mRaceInfoObj.TextRemainNum.text = LangMgr.GetTextFormat("最大场次：{0}场", maxRaceNum);
        // 排名
        string rank = (developRaceAccessor.MyPointRank + 1).ToString();
        if (developRaceAccessor.MyPointRank < 0)
        {
            rank = "无";
        }
        mRaceInfoObj.TextMyRank.text = LangMgr.GetTextFormat("小组排名：{0}", rank);
        // 分数
        mRaceInfoObj.TextMyPoint.text = LangMgr.GetTextFormat("我的积分：{0}", developRaceAccessor.GetPoint(developRaceAccessor.PointKey));
        // 小组名字
        mRaceInfoObj.TextTeam.text = LangMgr.GetTextFormat("所在小组：{0}", cDevelopRace.Name);
        // 胜/负
        mRaceInfoObj.TextWinLose.text = LangMgr.GetTextFormat("胜/负场次：{0}/{1}", developRaceAccessor.GetWinNum(developRaceAccessor.PointKey), developRaceAccessor.GetFaliNum(developRaceAccessor.PointKey));
        // ChallengeNum counts matches already played, so the shown current match is one higher,
        // and it also picks the opponent from the Npc list.
        mRaceInfoObj.TextGradeNum.text = LangMgr.GetTextFormat("当前场次：第{0}场", developRaceAccessor.ChallengeNum + 1);
        // 玩家名字
        mRaceInfoObj.TextName0.text = PlayerPrefsBridge.Instance.PlayerData.Name;
        mRaceInfoObj.TextName1.text = developRaceAccessor.GetEnemyName(cDevelopRace.Npc, developRaceAccessor.ChallengeNum);
        mRaceInfoObj.Text_Zhan.text = LangMgr.GetText("战");
        // Rebound on every refresh, including after each non-final match reply.
        UIExtend.SetOnAduioClick(mRaceInfoObj.BtnPointRank, BtnEvt_OpenPointRank);

        mRaceInfoObj.VsInfo.SetActive(true);
    }

    /// <summary>
    /// 开始比赛
    /// </summary>
    private void BtnEvt_StartBattle()
    {
        DevelopRaceAccessor developRaceAccessor = PlayerPrefsBridge.Instance.DevelopRaceAccessor;
        CDevelopRace cDevelopRace = CDevelopRace.Fetcher.GetCDevelopRaceNoCopy(developRaceAccessor.RaceIdx);
        // When every Npc match has been played a status message is shown, but it returns only if
        // ShowStatus reports true; otherwise the challenge request is still sent.
        if (developRaceAccessor.ChallengeNum >= cDevelopRace.Npc.Length)
        {
            bool isShow = UIRootMgr.Instance.MessageBox.ShowStatus(ServerStatusCode.LOBBY_WARN_TIAO_ZHAN_CI_SHU_BU_ZU);
            if (isShow)
            {
                return;
            }
        }

        // The reply handler is registered before the request goes out.
        RegisterNetCodeHandlerSym(SymmetricEnum.DevelopRaceChallenge, S2C_StartBattle);
        GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_DevelopRaceChallenge());
    }
    /// <summary>
    /// Parses the challenge reply. If the race is finished, the finish window is deferred to the
    /// battle-end callback, with the rank, points, success flag and drops captured from the
    /// message. If not, the race info is refreshed for the next match and opponent.
    /// </summary>
    private void S2C_StartBattle(BinaryReader ios)
    {
        UIRootMgr.Instance.IsLoading = false;

        SymmetricPacket.S2C_DevelopRaceChallenge msg = MessageBridge.Instance.GetPacket_S2C<S2C_DevelopRaceChallenge>(SymmetricEnum.DevelopRaceChallenge, ios);
        if (msg.IsFinish)
        {
            BattleMgr.Instance.SetSimpleBattleEndCallback(() =>
            {
                UIRootMgr.Instance.OpenWindow<Window_DevelopRaceFinish>(WinName.Window_DevelopRaceFinish, CloseUIEvent.None).
                    OpenWindow(msg.PointRank,msg.Point,msg.IsSuccess,msg.Drops);
            });
        }
        else 
        {
            InitMyRaceInfo();
        }
    }

    private void BtnEvt_OpenPointRank()
    {
        DevelopRaceAccessor developRaceAccessor = PlayerPrefsBridge.Instance.DevelopRaceAccessor;
        // The rank window is opened before Init gives it the point ranking list and the player's
        // own zero-based rank.
        Window_RaceRank window = UIRootMgr.Instance.OpenWindow<Window_RaceRank>(WinName.Window_RaceRank, CloseUIEvent.None);
        window.OpenWindow();
        window.Init(developRaceAccessor.GetPointRankList(), developRaceAccessor.MyPointRank);
    }
    #endregion
}
