/*
 * Lets the player spend one of a hero's training points on an unlocked training type and see the
 * resulting stat changes. OpenWindow records the hero position, registers the TrainStart reply
 * handler and a hero snapshot handler, and clears the previous result. It then calls FreshTrain,
 * which redraws the point count and every training row from TrainAccessor. A training button sends
 * C2S_TrainStart. S2C_TrainStart lists each changed stat and calls FreshTrain again, and hero
 * snapshots trigger FreshTrain as well.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 训练：列出各项训练（等级、经验、是否解锁），花一个训练点让英雄做一项已解锁的训练，显示属性变化
/// </summary>
public class Window_Train : WindowBase
{
    public class ViewObj
    {
        public Button BtnMask;
        public Button BtnClose;
        public Text TextTitle;
        public Text TextTrainNum;
        public Transform RootTrain;
        public GameObject Part_ItemTrain;
        public Text TextResult;
        public Transform RootProm;
        public GameObject Part_ItemProm;

        public ViewObj(UIViewBase view)
        {
            BtnMask = view.GetCommon<Button>("BtnMask");
            BtnClose = view.GetCommon<Button>("BtnClose");
            TextTitle = view.GetCommon<Text>("TextTitle");
            TextTrainNum = view.GetCommon<Text>("TextTrainNum");
            RootTrain = view.GetCommon<Transform>("RootTrain");
            Part_ItemTrain = view.GetCommon<GameObject>("Part_ItemTrain");
            TextResult = view.GetCommon<Text>("TextResult");
            RootProm = view.GetCommon<Transform>("RootProm");
            Part_ItemProm = view.GetCommon<GameObject>("Part_ItemProm");
        }
    }

    /// <summary>
    /// 一项训练
    /// </summary>
    public class TrainObj : SmallViewObj
    {
        public Image Icon;
        public Text TextName;
        public Text TextLevel;
        public Text TextExp;
        public Text TextDesc;
        public TextButton TBtnTrain;

        /// <summary>
        /// A row that already has a view keeps its widgets when reused.
        /// </summary>
        public override void Init(UIViewBase view)
        {
            if (View != null) return;
            base.Init(view);
            Icon = view.GetCommon<Image>("Icon");
            TextName = view.GetCommon<Text>("TextName");
            TextLevel = view.GetCommon<Text>("TextLevel");
            TextExp = view.GetCommon<Text>("TextExp");
            TextDesc = view.GetCommon<Text>("TextDesc");
            TBtnTrain = view.GetCommon<TextButton>("TBtnTrain");
        }
    }

    private ViewObj mViewObj;
    private List<TrainObj> mTrainList = new List<TrainObj>();
    private List<Part_ItemPromNum> mPromList = new List<Part_ItemPromNum>();
    /// <summary>
    /// Inventory position of the hero being trained; read when a train button is clicked.
    /// </summary>
    private int mHeroPos;

    public void OpenWindow(int heroPos)
    {
        if (mViewObj == null)
        {
            mViewObj = new ViewObj(mViewBase);
        }
        OpenWin();
        mHeroPos = heroPos;

        UIExtend.SetOnClick(mViewObj.BtnMask, () => CloseWindow());
        UIExtend.SetOnAduioClick(mViewObj.BtnClose, () => CloseWindow());
        RegisterNetCodeHandlerSym(SymmetricEnum.TrainStart, S2C_TrainStart);
        // 训练等级和英雄训练点由快照更新
        RegisterSnapShotHandler(PrefsSnapShotEventType.SnapshotHeroItem, FreshTrain);

        mViewObj.TextResult.text = string.Empty;
        // Resizing to 0 clears any stat-change rows left from an earlier open.
        mPromList = TAppUtility.Instance.AddViewInstantiate(mPromList, mViewObj.Part_ItemProm, mViewObj.RootProm, 0, true);
        FreshTrain();
    }

    public override void FreshConstText()
    {
        mViewObj.TextTitle.text = LangMgr.GetText("训练");
        base.FreshConstText();
    }

    private void FreshTrain()
    {
        HeroItem hero = PlayerPrefsBridge.Instance.GetHeroByPosInInventoryNoCopy(mHeroPos);
        // A missing hero counts as 0 points, which disables every train button below.
        int remainNum = hero != null ? hero.GetRemainTrainNum() : 0;
        mViewObj.TextTrainNum.text = LangMgr.GetTextFormat("训练点：{0}", remainNum);

        List<PlayerTrainElem> trains = PlayerPrefsBridge.Instance.TrainAccessor.GetTrainLevelMap();
        // Row instances are reused and resized to the number of trainings.
        mTrainList = TAppUtility.Instance.AddViewInstantiate(mTrainList, mViewObj.Part_ItemTrain, mViewObj.RootTrain, trains.Count, true);
        for (int i = 0; i < trains.Count; i++)
        {
            PlayerTrainElem train = trains[i];
            TrainObj obj = mTrainList[i];
            obj.Icon.sprite = UIRootMgr.Instance.ItemIconAtlas.GetSprite(train.CTrain.Icon);
            obj.TextName.text = LangMgr.GetText(train.CTrain.Name);
            obj.TextDesc.text = train.CTrain.Desc;
            // 未解锁的训练（服务器未下发）只显示前置要求
            if (train.IsUnlock)
            {
                obj.TextLevel.text = LangMgr.GetTextFormat("Lv{0}", train.CTrain.Level);
                obj.TextExp.text = string.Format("{0}/{1}", train.CurExp, train.CTrain.LevelExp);
            }
            else
            {
                obj.TextLevel.text = LangMgr.GetText("未解锁");
                obj.TextExp.text = GetNeedStr(train.CTrain);
            }
            obj.TBtnTrain.TextBtn.text = LangMgr.GetText("训练");
            // Enabled only for unlocked trainings while the hero has at least one point.
            obj.TBtnTrain.Enabled = train.IsUnlock && remainNum > 0;
            // Copied into a local so each button's closure sends its own training type; mHeroPos
            // is read at click time.
            CTrain.TrainEnum type = train.CTrain.Type;
            UIExtend.SetOnAduioClick(obj.TBtnTrain, () =>
            {
                GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_TrainStart(type, mHeroPos), true);
            });
        }
    }

    /// <summary>
    /// 前置训练要求，如 "需要跑步Lv1"
    /// </summary>
    private string GetNeedStr(CTrain cTrain)
    {
        string str = string.Empty;
        // Walks both arrays up to the shorter length, pairing NeedType[i] with NeedLevel[i].
        // Requirements with no config are skipped, and the rest are joined with no separator.
        for (int i = 0; i < cTrain.NeedType.Length && i < cTrain.NeedLevel.Length; i++)
        {
            CTrain need = CTrain.Fetcher.GetCTrainNoCopy((CTrain.TrainEnum)cTrain.NeedType[i], cTrain.NeedLevel[i]);
            if (need != null)
            {
                str += LangMgr.GetTextFormat("需要{0}Lv{1}", LangMgr.GetText(need.Name), need.Level);
            }
        }
        return str;
    }

    private void S2C_TrainStart(BinaryReader ios)
    {
        UIRootMgr.Instance.IsLoading = false;
        var msg = MessageBridge.Instance.GetPacket_S2C<SymmetricPacket.S2C_TrainStart>(SymmetricEnum.TrainStart, ios);
        // An empty change dictionary shows the plain completion text and leaves zero stat rows.
        mViewObj.TextResult.text = LangMgr.GetText(msg.ChangePromDic.Count > 0 ? "训练完成，属性变化：" : "训练完成");
        mPromList = TAppUtility.Instance.AddViewInstantiate(mPromList, mViewObj.Part_ItemProm, mViewObj.RootProm, msg.ChangePromDic.Count, true);
        int i = 0;
        foreach (var pair in msg.ChangePromDic)
        {
            // Rows are filled in the dictionary's enumeration order, one per changed stat.
            mPromList[i++].InitItem(pair.Key, pair.Value);
        }
        // Redraws the point count and rows from the accessor's current data after the result is
        // shown.
        FreshTrain();
    }
}
