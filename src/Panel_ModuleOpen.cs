/*
 * Shows a column of at most three "new function" tip buttons and keeps the list of pending
 * functions per player in PlayerPrefs. AppendModuleOpenTips records a function and queues it.
 * ShowModuleOpenTips moves queued functions into pooled tip views one at a time, and each slide-in
 * animation's completion starts the next one. FreshModuleOpenTips rebuilds everything from the
 * saved record: the first entries are shown already in place and the rest are queued. UpdteModules
 * removes a function from the lists, the queue and the record, and returns its view to the pool.
 * mModuleOpens and mModuleFuncs are kept in step, and mCurShowModuleNum counts the tips treated as
 * shown.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Text;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;

public class Panel_ModuleOpen : SubPanel
{
    /// <summary>
    /// Looks up, by name, the grid root that holds the tips and the template object that each tip
    /// view is cloned from.
    /// </summary>
    public class ViewObj
    {
        public MGridLayoutGroup RootModuleOpen;
        public GameObject Part_ModuleOpen;

        public ViewObj(UIViewBase view)
        {
            RootModuleOpen = view.GetCommon<MGridLayoutGroup>("RootModuleOpen");
            Part_ModuleOpen = view.GetCommon<GameObject>("Part_ModuleOpen");
        }
    }

    /// <summary>
    /// Wraps one tip view: its button, two labels, the DOTween animation on the button, and the
    /// function the tip currently stands for.
    /// </summary>
    public class TipsObj : SmallViewObj
    {
        public Button BtnAni;
        public Text TextName;
        public Text TextTips;
        public DOTweenAnimation Animation;
        //组件数据
        public CModuleOpen.FunctionEnum FunctionEnum;

        public override void Init(UIViewBase view)
        {
            // A pooled tip that is reused keeps its View, so repeated Init calls return here and
            // don't fetch the components again.
            if (this.View != null) return;
            base.Init(view);
            BtnAni = view.GetCommon<Button>("BtnAni");
            TextName = view.GetCommon<Text>("TextName");
            TextTips = view.GetCommon<Text>("TextTips");
            Animation = BtnAni.GetComponent<DOTweenAnimation>();
        }

        /// <summary>
        /// Fills the labels and stores the function, so UpdteModules can find this view by
        /// FunctionEnum when no view is passed in.
        /// </summary>
        public void InitItem(CModuleOpen moduleOpen)
        {
            if (moduleOpen != null)
            {
                TextName.text = LangMgr.GetTextFormat("新功能：{0}", moduleOpen.Name);
            }
            TextTips.text = LangMgr.GetText("点击快速前往");
            FunctionEnum = moduleOpen.Function;
        }

        /// <summary>
        /// Raycasts on the button are off while it slides in, so it can't be clicked mid-animation;
        /// the completion listener turns them back on before calling completeDel.
        /// </summary>
        public void DoAnimation(Action completeDel = null)
        {
            BtnAni.image.raycastTarget = false;
            Animation.DORestart(false);
            Animation.onComplete.AddListener(() =>
            {
                BtnAni.image.raycastTarget = true;
                if (completeDel != null)
                {
                    completeDel();
                }
            });
        }

        /// <summary>
        /// Blocks clicks and puts the tween back at its start state.
        /// </summary>
        public void DoRewind()
        {
            BtnAni.image.raycastTarget = false;
            Animation.DORewind();
        }
    }


    ViewObj mViewObj;
    /// <summary>
    /// Every tip view created so far, both visible and pooled; FreshModuleOpenTips indexes it by
    /// position.
    /// </summary>
    List<TipsObj> mTipsObjs = new List<TipsObj>();
    /// <summary>
    /// Hidden views waiting to be reused by GetNewObj.
    /// </summary>
    private Queue<TipsObj> mUnUsedObjs = new Queue<TipsObj>();
    public static int DevelopEnd;
    public static int CurGuideMapIdx;
    /// <summary>
    /// Pending functions in record order; mModuleFuncs holds the same functions and is used for
    /// duplicate checks and for the saved record.
    /// </summary>
    private List<CModuleOpen> mModuleOpens = new List<CModuleOpen>();
    private List<CModuleOpen.FunctionEnum> mModuleFuncs = new List<CModuleOpen.FunctionEnum>();
    /// <summary>
    /// Functions waiting for a free slot before they can be shown.
    /// </summary>
    private Queue<CModuleOpen> mTempModuleOpens = new Queue<CModuleOpen>();
    /// <summary>
    /// Number of tips counted as on screen, never raised past MAX_SHOW_MODULE by
    /// ShowModuleOpenTips.
    /// </summary>
    private int mCurShowModuleNum;
    int MAX_SHOW_MODULE = 3;
    public Panel_ModuleOpen()
    {

    }
    /// <summary>
    /// Builds the ViewObj only on the first call, then opens the panel.
    /// </summary>
    public void InitPanel()
    {
        if (mViewObj == null)
        {
            mViewObj = new ViewObj(this.gameObject.GetComponent<UIViewBase>());
        }
        this.Open();
    }

    /// <summary>
    /// Repeated functions and functions the fetcher doesn't return are ignored. Otherwise the
    /// record is saved at once, so it survives a restart. The tip is shown right away only in the
    /// main lobby; elsewhere it stays queued until a later show or refresh.
    /// </summary>
    public void AppendModuleOpenTips(CModuleOpen.FunctionEnum functionEnum)//增加功能tips
    {
        if (mModuleFuncs.Contains(functionEnum)) return;//不增加重复
        CModuleOpen mo = CModuleOpen.Fetcher.GetCModuleOpenNoCopy(functionEnum);
        if (mo == null) return;
        mModuleOpens.Add(mo);
        mModuleFuncs.Add(functionEnum);
        this.SaveModuleOpenRecord((int)PlayerPrefsBridge.Instance.PlayerData.PlayerIdx, this.ToRecordStr(mModuleFuncs));
        mTempModuleOpens.Enqueue(mo);
        if (LobbySceneMainUIMgr.Instance.IsInMainLobby)
        {
            ShowModuleOpenTips();
        }
    }
    /// <summary>
    /// Shows one queued tip if fewer than three are counted. Because the animation's completion
    /// calls this method again, three queued functions with nothing shown come up one after
    /// another, and a fourth call stops at the cap.
    /// </summary>
    public void ShowModuleOpenTips()
    {
        if (mCurShowModuleNum >= MAX_SHOW_MODULE)
        {
            return;
        }
        if (mTempModuleOpens.Count == 0) return;
        CModuleOpen mo = mTempModuleOpens.Dequeue();
        var tipsObj = GetNewObj();
        // The grid is rebuilt after the view is parented, so the new child has its layout before
        // the animation runs.
        mViewObj.RootModuleOpen.Rebuild();
        tipsObj.InitItem(mo);
        // Copied to a local so each click handler keeps the function of its own tip.
        var functionEnum = mo.Function;
        UIExtend.SetOnAduioClick(tipsObj.BtnAni, () =>
        {
            BtnEvt_OpenNewModule(functionEnum, tipsObj);
        });
        tipsObj.DoAnimation(ShowModuleOpenTips);

        mCurShowModuleNum++;
    }

    /// <summary>
    /// Reuses a pooled view by reparenting and activating it. Otherwise it clones the template,
    /// wraps it in a new TipsObj and adds it to mTipsObjs, where pooled views already are.
    /// </summary>
    TipsObj GetNewObj()
    {

        if (mUnUsedObjs.Count > 0)
        {
            TipsObj useTip = mUnUsedObjs.Dequeue();
            TUtility.SetParent(useTip.View.transform, mViewObj.RootModuleOpen.transform, -1);
            useTip.View.gameObject.SetActive(true);
            return useTip;
        }
        //否则
        GameObject newObj = GameObject.Instantiate(mViewObj.Part_ModuleOpen) as GameObject;
        TUtility.SetParent(newObj.transform, mViewObj.RootModuleOpen.transform, -1);
        newObj.SetActive(true);
        UIViewBase view = newObj.GetComponent<UIViewBase>();
        TipsObj smallHeadObj = new TipsObj();
        smallHeadObj.Init(view);

        mTipsObjs.Add(smallHeadObj);

        return smallHeadObj;
    }
    /// <summary>
    /// Puts the button back at a fixed anchored position, hides the view, pools it and lays the
    /// grid out again.
    /// </summary>
    void SetObjFalse(TipsObj obj)
    {

        obj.BtnAni.GetComponent<RectTransform>().anchoredPosition = new Vector2(287f, 0f);
        obj.View.gameObject.SetActive(false);
        mUnUsedObjs.Enqueue(obj);
        this.mViewObj.RootModuleOpen.Rebuild();
    }
    /// <summary>
    /// Reloads the pending list from the saved pipe-separated record. Entries that are None,
    /// repeated or fail CheckModuleOpen are dropped, and a part that does not parse becomes 0. The
    /// filtered list is not written back here; the next save writes it.
    /// </summary>
    public void FreshModuleOpenTips()//刷新正在显示的ui；多的调整position，不够的从队列取
    {
        mModuleOpens = new List<CModuleOpen>();
        mModuleFuncs = new List<CModuleOpen.FunctionEnum>();
        string modStr = GetModuleOpenRecord((int)PlayerPrefsBridge.Instance.PlayerData.PlayerIdx);
        string[] idxStrs = modStr.Split('|');
        for (int i = 0; i < idxStrs.Length; i++)
        {
            int idx = 0;
            if (!int.TryParse(idxStrs[i], out idx)) idx = 0;
            var f = (CModuleOpen.FunctionEnum)idx;
            if (f != CModuleOpen.FunctionEnum.None && !mModuleFuncs.Contains(f))
            {
                CModuleOpen mo = CModuleOpen.Fetcher.GetCModuleOpenNoCopy(f);
                if (GameConditionMgr.CheckModuleOpen(mo))
                {
                    mModuleFuncs.Add(f);
                    mModuleOpens.Add(mo);
                }
            }
        }
        // Example: five valid functions give three shown and two queued, and one function gives
        // one shown.
        mCurShowModuleNum = Mathf.Min(mModuleOpens.Count, MAX_SHOW_MODULE);
        mTipsObjs = TAppUtility.Instance.AddViewInstantiate(mTipsObjs, this.mViewObj.Part_ModuleOpen, this.mViewObj.RootModuleOpen.transform, mCurShowModuleNum);
        // The pool is reset before the loop below, so it ends up holding only the views hidden
        // there.
        mUnUsedObjs = new Queue<TipsObj>();
        // Walks mTipsObjs from the end, hiding every view past the shown count.
        int mIndex = mTipsObjs.Count - 1;
        while (mIndex >= this.mCurShowModuleNum)
        {
            TipsObj item = mTipsObjs[mIndex];
            this.SetObjFalse(item);
            mIndex--;
        }
        mTempModuleOpens = new Queue<CModuleOpen>();
        // Everything after the shown ones waits in the queue in record order.
        for (int j = mCurShowModuleNum; j < mModuleOpens.Count; j++)//添加剩余
        {
            mTempModuleOpens.Enqueue(mModuleOpens[j]);
        }
        mViewObj.RootModuleOpen.Rebuild();
        // The first mCurShowModuleNum functions are bound to the first views, made clickable, and
        // snapped to the animation's end value, so they appear without sliding in.
        for (int i = 0; i < mCurShowModuleNum; i++)
        {
            CModuleOpen mo = mModuleOpens[i];
            TipsObj tipsObj = mTipsObjs[i];
            tipsObj.InitItem(mo);
            var functionEnum = mo.Function;
            UIExtend.SetOnAduioClick(tipsObj.BtnAni, () =>
            {
                BtnEvt_OpenNewModule(functionEnum, tipsObj);
            });
            tipsObj.BtnAni.image.raycastTarget = true;
            tipsObj.Animation.SetToMoveEndValue();
        }

    }
    /// <summary>
    /// Opens the target window. If the tip is still active afterwards, it is removed here through
    /// UpdteModules.
    /// </summary>
    void BtnEvt_OpenNewModule(CModuleOpen.FunctionEnum functionEnum, TipsObj obj)
    {
        OpenNewModuleWindow(functionEnum);
        if (obj.View.gameObject.activeInHierarchy)
        {
            this.UpdteModules(functionEnum, obj);
            TDebug.Log("未注册功能按钮，直接隐藏修正");
        }
    }
    /// <summary>
    /// 把开启后的功能从缓存中移除；刷新正在显示的tips栏顺序以及内容
    /// </summary>
    public void UpdteModules(CModuleOpen.FunctionEnum functionEnum, TipsObj obj = null)
    {
        // Returns when nothing is cached or the function is not found, so the record is saved only
        // on a real removal.
        if (mModuleOpens.Count <= 0) return;//没有缓存的直接数组
        bool bSuccRemove = false;
        for (int i = mModuleOpens.Count - 1; i >= 0; i--)
        {
            if (mModuleOpens[i].Function == functionEnum)
            {
                mModuleOpens.RemoveAt(i);
                bSuccRemove = true;
                break;
            }
        }
        if (!bSuccRemove)
        {
            return;
        }
        mModuleFuncs.Remove(functionEnum);
        int queuedCount = mTempModuleOpens.Count;
        mTempModuleOpens = new Queue<CModuleOpen>(mTempModuleOpens.Where(m => m.Function != functionEnum));
        // A queue of the same length means the function was not waiting, so it was one of the
        // shown tips and the shown count drops. Example: a queue of 2 holding the function becomes
        // 1, and the count is unchanged.
        if (queuedCount == mTempModuleOpens.Count) mCurShowModuleNum--;
        this.SaveModuleOpenRecord((int)PlayerPrefsBridge.Instance.PlayerData.PlayerIdx, this.ToRecordStr(mModuleFuncs));
        // With no view given, the first view in mTipsObjs carrying this function is hidden.
        if (obj == null)
        {
            for (int i = 0; i < mTipsObjs.Count; i++)
            {
                if (mTipsObjs[i].FunctionEnum == functionEnum)
                {
                    obj = mTipsObjs[i];
                    break;
                }
            }
        }
        if (obj != null)
        {
            SetObjFalse(obj);
        }
    }


    /// <summary>
    /// Maps each function to the lobby call that opens its window; functions not listed open
    /// nothing.
    /// </summary>
    private void OpenNewModuleWindow(CModuleOpen.FunctionEnum functionEnum)
    {
        switch (functionEnum)
        {
            case CModuleOpen.FunctionEnum.HeroInventory:
                LobbySceneMainUIMgr.Instance.PanelLobby.OpenHeroInventory();
                break;
            case CModuleOpen.FunctionEnum.FoodProduce:
                LobbySceneMainUIMgr.Instance.PanelLobby.OpenFoodKitchen();
                break;
            case CModuleOpen.FunctionEnum.FoodPlant:
                LobbySceneMainUIMgr.Instance.PanelLobby.OpenFarm();
                break;
            case CModuleOpen.FunctionEnum.Inventory:
                LobbySceneMainUIMgr.Instance.PanelLobby.OpenInventorys();
                break;
            case CModuleOpen.FunctionEnum.Shop:
                LobbySceneMainUIMgr.Instance.PanelLobby.OpenShop();
                break;
            case CModuleOpen.FunctionEnum.HeroDevelop:
                LobbySceneMainUIMgr.Instance.PanelLobby.OpenHeroDevelop();
                break;
            case CModuleOpen.FunctionEnum.GradeRace:
                LobbySceneMainUIMgr.Instance.OpenGradeRace();
                break;
            case CModuleOpen.FunctionEnum.Work:
                LobbySceneMainUIMgr.Instance.PanelLobby.OpenWork();
                break;
            case CModuleOpen.FunctionEnum.Expedition:
                LobbySceneMainUIMgr.Instance.PanelLobby.OpenExpedition();
                break;
            case CModuleOpen.FunctionEnum.Tower:
                LobbySceneMainUIMgr.Instance.PanelLobby.OpenTower();
                break;
            case CModuleOpen.FunctionEnum.TrainSp:
                LobbySceneMainUIMgr.Instance.PanelLobby.OpenTrainSp();
                break;
        }
    }

    /// <summary>
    /// Joins the functions' integer values with '|', for example values 3, 8 and 12 give "3|8|12".
    /// </summary>
    private string ToRecordStr(List<CModuleOpen.FunctionEnum> functionEnums)
    {
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < functionEnums.Count; i++)
        {
            sb.AppendFormat(i == 0 ? "{0}" : "|{0}", (int)functionEnums[i]);
        }
        return sb.ToString();
    }
    /// <summary>
    /// The record key includes the player index, so each player keeps a separate list.
    /// </summary>
    private string GetModuleOpenRecord(int playerIdx)
    {
        return PlayerPrefs.GetString(string.Format("moduleOpen_{0}", playerIdx));
    }
    private void SaveModuleOpenRecord(int playerIdx, string str)
    {
        PlayerPrefs.SetString(string.Format("moduleOpen_{0}", playerIdx), str);
    }
}
