/*
 * Lets the player arrange the starting and reserve heroes for one race sort and send the
 * arrangement to the server. OpenWindow creates two Panel_HeroGroup sub-panels once, opens them,
 * links them to each other and then calls Init. Init reads the player's saved slot maps and the
 * configured slot limits for the sort, and FreshHeroGroup turns them into four-entry arrays for
 * each panel. Saving reads the panels' HeroPosArray back into slot maps, sends them, and closes
 * the window when the reply arrives.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// 双人竞技场阵型界面
/// </summary>
public class Window_DoubleRaceChangeFormat :WindowBase
{
    private ViewObj mViewObj;

    public class ViewObj
    {
        public Button BtnMask;
        public Text TextTitle;
        public GameObject EquipHeros;
        public GameObject ReserveHeros;
        public TextButton BtnSaveGroup;
        public Text TextTitle_ShouFa;
        public Text TextTitle_YuanJun;
        public Text TextTitle_BeiXuan;
        public Button BtnClose;

        public ViewObj(UIViewBase view)
        {
            if (BtnMask)
                return;

            BtnMask = view.GetCommon<Button>("BtnMask");
            TextTitle = view.GetCommon<Text>("TextTitle");
            EquipHeros = view.GetCommon<GameObject>("EquipHeros");
            ReserveHeros = view.GetCommon<GameObject>("ReserveHeros");
            BtnSaveGroup = view.GetCommon<TextButton>("BtnSaveGroup");
            TextTitle_ShouFa = view.GetCommon<Text>("TextTitle_ShouFa");
            TextTitle_YuanJun = view.GetCommon<Text>("TextTitle_YuanJun");
            TextTitle_BeiXuan = view.GetCommon<Text>("TextTitle_BeiXuan");
            BtnClose = view.GetCommon<Button>("BtnClose");
        }
    }

    /// <summary>
    /// Sub-panels are created and initialised only on the first opening; later openings just reopen
    /// them.
    /// </summary>
    private Panel_HeroGroup mEquipHeroGroup;
    private Panel_HeroGroup mReserveHeroGroup;
    int mCurRaceSort;

    public void OpenWindow(int raceSort)
    {
        if (mViewObj == null)
        {
            mViewObj = new ViewObj(mViewBase);
        }

        OpenWin();
        UIExtend.SetOnAduioClick(mViewObj.BtnClose, new UnityAction(() => { CloseWindow(); }));
        if (mEquipHeroGroup == null)
        {
            mEquipHeroGroup = this.AddSubPanel<Panel_HeroGroup>(mViewObj.EquipHeros);
            mEquipHeroGroup.InitPanel(GameConstUtils.max_grade_race_format_hero, WinName.Window_DoubleRaceChangeFormat);
        }
        mEquipHeroGroup.OpenPanel();
        if (mReserveHeroGroup == null)
        {
            mReserveHeroGroup = this.AddSubPanel<Panel_HeroGroup>(mViewObj.ReserveHeros);
            mReserveHeroGroup.InitPanel(GameConstUtils.max_grade_race_format_hero, WinName.Window_DoubleRaceChangeFormat);
        }
        mReserveHeroGroup.OpenPanel();
        // Linking happens before Init, which then sets each panel's unload and drop flags.
        Panel_HeroGroup.SetAttachHeroGroup(mEquipHeroGroup, mReserveHeroGroup);
        Init(raceSort);
    }

    void Init(int raceSort)
    {
        mCurRaceSort = raceSort;
        // Neither panel may unload a hero, and only the starting group accepts drops.
        mEquipHeroGroup.CanUnLoadHero = false;
        mEquipHeroGroup.CanDrop = true;
        mReserveHeroGroup.CanUnLoadHero = false;
        mReserveHeroGroup.CanDrop = false;

        mViewObj.TextTitle.text = LangMgr.GetText("调整阵容");
        mViewObj.TextTitle_ShouFa.text = LangMgr.GetText("首发");
        mViewObj.TextTitle_YuanJun.text = LangMgr.GetText("援军");
        mViewObj.TextTitle_BeiXuan.text = LangMgr.GetText("备选");
        UIExtend.SetOnAduioClick(mViewObj.BtnSaveGroup, BtnEvt_SaveHeroGroup);
        UIExtend.SetOnAduioClick(mViewObj.BtnMask, new UnityAction(() => { CloseWindow(); }));

        var doubleRaceItem = PlayerPrefsBridge.Instance.DoubleRaceAccessor.GetDoubleRaceItem(mCurRaceSort);
        var dbItem =
        CDoubleRace.Fetcher.GetCDoubleRaceBySortNoCopy(mCurRaceSort);
        // Without a config entry for the sort, a message box is shown and the panels keep whatever
        // they held before.
        if (dbItem == null)
        {
            UIRootMgr.Instance.MessageBox.ShowInfo_OnlyOk(ServerStatusCode.GLOBAL_WARN_CODE_PEI_ZHI_CUO_WU);
            return;
        }

        FreshHeroGroup(dbItem.MaxBattleMember, dbItem.MaxBackup,
        doubleRaceItem.EquipHeroPosDic, doubleRaceItem.ReserveHeroPosDic);
    }

    /// <summary>
    /// Each array has four slots. A slot below the configured limit holds the saved value for that
    /// index, or -1 when none is saved, and a slot at or past the limit holds -2. For example, a
    /// limit of 2 with saved {0: 17} gives [17, -1, -2, -2].
    /// </summary>
    void FreshHeroGroup(int equipNum, int reserveNum,
    System.Collections.Generic.Dictionary<int, int> equipHeroPosDic,
    System.Collections.Generic.Dictionary<int, int> reserveHeroPosDic)
    {
        {
            int[] equipHeroPosArray = new int[4];
            for (int index = 0, count = equipHeroPosArray.Length; index < count; index++)
            {
                if (index < equipNum)
                {
                    if (equipHeroPosDic.ContainsKey(index))
                    {
                        equipHeroPosArray[index] = equipHeroPosDic[index];
                    }
                    else
                    {
                        equipHeroPosArray[index] = -1;
                    }
                }
                else
                {
                    equipHeroPosArray[index] = -2;
                }
            }

            mEquipHeroGroup.InitGroup(equipHeroPosArray);
        }

        {
            // Same layout as the starting group, with the backup count as the limit.
            int[] reserveHeroPosArray = new int[4];
            for (int index = 0, count = reserveHeroPosArray.Length; index < count; index++)
            {
                if (index < reserveNum)
                {
                    if (reserveHeroPosDic.ContainsKey(index))
                    {
                        reserveHeroPosArray[index] = reserveHeroPosDic[index];
                    }
                    else
                    {
                        reserveHeroPosArray[index] = -1;
                    }
                }
                else
                {
                    reserveHeroPosArray[index] = -2;
                }
            }

            mReserveHeroGroup.InitGroup(reserveHeroPosArray);
        }
    }

    /// <summary>
    /// Only non-negative entries are kept, so empty (-1) and locked (-2) slots are left out and the
    /// server receives just the filled slots, keyed by their index.
    /// </summary>
    void BtnEvt_SaveHeroGroup()
    {
        var equipHeroPosDic = new System.Collections.Generic.Dictionary<int, int>();
        var reserveHeroPosDic = new System.Collections.Generic.Dictionary<int, int>();
        for (int index2 = 0, count = mReserveHeroGroup.HeroPosArray.Length; index2 < count; index2++)
        {
            if (mReserveHeroGroup.HeroPosArray[index2] >= 0)
            {
                reserveHeroPosDic.Add(index2, mReserveHeroGroup.HeroPosArray[index2]);
            }
        }
        for (int index2 = 0, count = mEquipHeroGroup.HeroPosArray.Length; index2 < count; index2++)
        {
            if (mEquipHeroGroup.HeroPosArray[index2] >= 0)
            {
                equipHeroPosDic.Add(index2, mEquipHeroGroup.HeroPosArray[index2]);
            }
        }

        // The window closes only after the server acknowledges the change; the panels are not
        // reset here.
        RegisterNetCodeHandlerSym(SymmetricEnum.DoubleRaceChangeFormat, delegate (BinaryReader ios)
        {
            UIRootMgr.Instance.IsLoading = false;

            CloseWindow();
        });

        GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_DoubleRaceChangeFormat(mCurRaceSort, equipHeroPosDic, reserveHeroPosDic), true);
    }
}
