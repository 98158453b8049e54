/*
 * Runs a timed mining mini-game on six slot views. Pressing start needs at least three heroes in
 * the equip list. It then resets the score and either plays the position list already held by
 * TowerAccessor or asks the server for one and plays it when the reply comes. A coroutine reveals
 * slots two per step and links each pair through AttachIndex. Tapping one slot turns both down,
 * records that step's chosen index and adds the item's score. When a turn-down animation ends on
 * the last step, the choices are sent, and the reply opens the finish window. Update drives the
 * countdown shown on the start button.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class Panel_TowerDaDiShu : SubPanel
{
    /// <summary>
    /// Finds the labels, the grid, the slot template, the start button and the click effect by
    /// name.
    /// </summary>
    public class ViewObj
    {
        //View数据
        public Text TextPoint;
        public Text TextNum0;
        public Text TextNum1;
        public Text TextFaultNum;
        public MGridLayoutGroup RootItem;
        public GameObject Part_ItemMining;
        public TextButton BtnStart;
        public RectTransform ClickEffect;
        //逻辑数据
        public List<Text> TextScores = new List<Text>();

        public ViewObj(UIViewBase view)
        {
            TextPoint = view.GetCommon<Text>("TextPoint");
            TextNum0 = view.GetCommon<Text>("TextNum0");
            TextNum1 = view.GetCommon<Text>("TextNum1");
            TextFaultNum = view.GetCommon<Text>("TextFaultNum");
            RootItem = view.GetCommon<MGridLayoutGroup>("RootItem");
            Part_ItemMining = view.GetCommon<GameObject>("Part_ItemMining");
            BtnStart = view.GetCommon<TextButton>("BtnStart");
            ClickEffect = view.GetCommon<RectTransform>("ClickEffect");
            // FreshGameScore casts list index i to TowerDiShuEnum, so this order decides which
            // label shows which type's count.
            TextScores = new List<Text> { TextFaultNum, TextNum0, TextNum1 };
        }
    }

    /// <summary>
    /// One mining slot with its touch button, icon and the turn-up and turn-down tweens.
    /// </summary>
    public class MiningObj : SmallViewObj
    {
        //View数据
        public Button BtnTouch;
        public RectTransform AniObj;
        public Image Icon;
        public DOTweenAnimation TurnUpAni;
        public DOTweenAnimation TurnDownAni;
        //组件数据
        public bool IsTrunDown;//是否翻到下面
        /// <summary>
        /// Index of the partner slot revealed in the same step; tapping either slot turns both
        /// down.
        /// </summary>
        public int AttachIndex;//关联index
        public RectTransform RectTrans;
        public override void Init(UIViewBase view)
        {
            if (this.View != null) return;
            base.Init(view);
            BtnTouch = view.GetCommon<Button>("BtnTouch");
            AniObj = view.GetCommon<RectTransform>("AniObj");
            Icon = view.GetCommon<Image>("Icon");
            TurnUpAni = view.GetCommon<DOTweenAnimation>("TurnUpAni");
            TurnDownAni = view.GetCommon<DOTweenAnimation>("TurnDownAni");
            RectTrans = this.View.GetComponent<RectTransform>();
        }

        /// <summary>
        /// Type 0, 1 or 2 selects one of three common-atlas sprites, then the turn-up tween replays
        /// from its start.
        /// </summary>
        public void DoTurnUpAni(int type)
        {
            string spriteName = string.Empty;
            if (type == 0)
            {
                spriteName = "icon_NP";
            }
            else if (type == 1)
            {
                spriteName = "icon_Dblue";
            }
            else if (type == 2)
            {
                spriteName = "icon_Dpurple";
            }
            Icon.overrideSprite = UIRootMgr.Instance.CommonAtlas.GetSprite(spriteName);
            TurnUpAni.DORestart(false);

        }

        /// <summary>
        /// IsTrunDown is true while the turn-down tween plays, so a slot whose partner was already
        /// tapped isn't restarted. The turn-up tween is paused first so the two don't fight.
        /// </summary>
        public void DoTurnDownAni()
        {
            if (!IsTrunDown)
            {
                TurnUpAni.DOPause();
                TurnDownAni.DORestart(false);
            }
        }
    }

    ViewObj mViewObj;
    private Window_TowerDaDiShu mFatherWindow;
    /// <summary>
    /// The six slot views, indexed by the Pos values of the position items.
    /// </summary>
    private List<MiningObj> mObjList = new List<MiningObj>();
    /// <summary>
    /// Position items from the server; items 2i and 2i+1 form step i.
    /// </summary>
    private List<TowerDaDiShuPosItem> mDiShuPosItems = new List<TowerDaDiShuPosItem>();
    //得分统计
    private int mCurScore;
    /// <summary>
    /// Hit counts per TowerDiShuEnum, used for the labels and the finish statistics.
    /// </summary>
    private Dictionary<TowerDiShuEnum, int> mScoreDic = new Dictionary<TowerDiShuEnum, int>();
    //挖采时间
    private int mCountDownTime = 24000;
    /// <summary>
    /// Decoration ratio, applied only to the displayed score through ToFloat_10000.
    /// </summary>
    private int mDecorateAddition;

    /// <summary>
    /// Elapsed milliseconds since start; mRemainTime is the length minus this, clamped at zero.
    /// </summary>
    private float mTempTime;
    private float mRemainTime;
    private bool mIsCountDown;
    //发送进度
    private bool mIsSendMsg;
    /// <summary>
    /// Current reveal step, set by the coroutine and used to match taps to items.
    /// </summary>
    private int mCurSeq;
    /// <summary>
    /// Step to chosen slot index; this is what is sent to the server on finish.
    /// </summary>
    private Dictionary<int, int> mChooseItemIndexs = new Dictionary<int, int>();
    /// <summary>
    /// The running reveal coroutine, kept so it can be stopped.
    /// </summary>
    IEnumerator mDaDiShuAni;
    #region life
    public Panel_TowerDaDiShu()
    {

    }
    /// <summary>
    /// Creates the ViewObj once, then opens the panel and resets the game for this window.
    /// </summary>
    public void OpenPanel(Window_TowerDaDiShu fatherWindow)
    {
        if (mViewObj == null)
        {
            mViewObj = new ViewObj(this.gameObject.GetComponent<UIViewBase>());
        }
        this.Open();
        Init(fatherWindow);
    }
    #endregion

    #region tools
    /// <summary>
    /// Resets per-open state and wires the six slots. Their buttons start disabled and the turn-up
    /// tween is rewound, so slots begin hidden.
    /// </summary>
    void Init(Window_TowerDaDiShu fatherWindow)
    {
        mIsSendMsg = false;
        mCurScore = 0;
        mDecorateAddition = CDecorate.GetDecorateEffectRatio(PlayerPrefsBridge.Instance.PlayerData.DecorateBinary, PlayerPrefsBridge.Instance.PlayerData.DecorateOwnTimeDic, CDecorate.DecorateEnum.TowerDaDiShuScoreAddRatio);
        mFatherWindow = fatherWindow;
        mScoreDic = new Dictionary<TowerDiShuEnum, int>();
        //初始化坑位信息
        if (mObjList == null) mObjList = new List<MiningObj>();
        // The loop below indexes entries 0 to 5 of the list this returns.
        mObjList = TAppUtility.Instance.AddViewInstantiate(mObjList, mViewObj.Part_ItemMining, mViewObj.RootItem, 6);
        for (int i = 0; i < 6; i++)
        {
            // A per-iteration copy, because the for variable is shared by every closure made in
            // the loop.
            int tempIndex = i;
            MiningObj miningObj = mObjList[i];
            UIExtend.SetOnClick(miningObj.BtnTouch, () =>
            {
                AudioMgr.Instance.PlayeAudio(AudioName.Audio_WaKuang);
                BtnEvt_TouchObj(tempIndex);
            });
            miningObj.BtnTouch.enabled = false;
            miningObj.IsTrunDown = false;
            miningObj.TurnDownAni.onPlay.AddListener(() =>
            {
                miningObj.IsTrunDown = true;
            });
            miningObj.TurnDownAni.onComplete.AddListener(() =>
            {
                miningObj.IsTrunDown = false;
                // Sends only when the panel is open and the coroutine is on the last step.
                // Example: 8 items give 4 steps, so sending happens when mCurSeq is 3.
                if (this.IsOpen && mCurSeq == (mDiShuPosItems.Count) / 2 - 1)
                {
                    //当前动画结束，调用方法
                    SendChooseResult();
                }
            });
            miningObj.TurnUpAni.DORewind();
        }
        mViewObj.BtnStart.enabled = true;
        UIExtend.SetOnAduioClick(mViewObj.BtnStart, BtnEvt_StartGame);
        mViewObj.BtnStart.TextBtn.text = LangMgr.GetText("开始挖矿");
        FreshGameScore();
    }

    /// <summary>
    /// 刷新当前游戏统计信息
    /// </summary>
    void FreshGameScore()
    {
        // The shown score is the base score times one plus the decoration ratio.
        mViewObj.TextPoint.text = LangMgr.GetTextFormat("矿石分数：{0}", mCurScore * (1 + mDecorateAddition.ToFloat_10000()));
        for (int i = 0; i < mViewObj.TextScores.Count; i++)
        {
            TowerDiShuEnum diShuEnum = (TowerDiShuEnum)i;
            int count = 0;
            if (mScoreDic.ContainsKey(diShuEnum))
            {
                count = mScoreDic[diShuEnum];
            }
            mViewObj.TextScores[i].text = count.ToString();
        }
    }

    /// <summary>
    /// Adds frame time in milliseconds and shows seconds and hundredths. Example: 12345 ms
    /// remaining gives 12 seconds and (345/10) as int = 34, so "12:34". At zero the countdown
    /// stops.
    /// </summary>
    void Update()
    {
        if (mIsCountDown)//计时器
        {
            mTempTime += Time.deltaTime * 1000f;
            mRemainTime = mCountDownTime - mTempTime;
            if (mRemainTime <= 0f)
            {
                mRemainTime = 0f;
                mIsCountDown = false;
            }
            mViewObj.BtnStart.TextBtn.text = string.Format("{0}:{1}", TUtility.PadZeroLeft((int)(mRemainTime / 1000f), 2), TUtility.PadZeroLeft((int)((mRemainTime % 1000f) / 10), 2));
        }
    }
    #endregion

    #region 逻辑
    /// <summary>
    /// 发送请求开始答题
    /// </summary>
    void BtnEvt_StartGame()
    {
        // The list is copied before the count check; with fewer than three heroes nothing is
        // reset.
        List<int> equipHeroListTemp = new List<int>(mFatherWindow.GetEquipHeroList());
        if (equipHeroListTemp.Count < 3)
        {
            UIRootMgr.Instance.MessageBox.ShowInfo_OnlyOk("上阵人数不足");
            return;
        }
        mChooseItemIndexs = new Dictionary<int, int>();
        mCurScore = 0;
        mScoreDic = new Dictionary<TowerDiShuEnum, int>();
        FreshGameScore();
        mCurSeq = 0;
        mTempTime = 0;
        mIsCountDown = true;
        // A list already held locally is replayed without a request; otherwise StartGameHandler
        // plays it once the server replies. The countdown starts in both cases.
        this.mDiShuPosItems = PlayerPrefsBridge.Instance.TowerAccessor.DaDiShu.DiShuList;
        if (this.mDiShuPosItems.Count > 0)
        {
            mViewObj.BtnStart.enabled = false;
            //创建动画
            PlayIEnumerator(this.mDiShuPosItems);
        }
        else
        {
            RegisterNetCodeHandlerSym(SymmetricEnum.TowerDaDiShuStart, StartGameHandler);
            GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_TowerDaDiShuStart(equipHeroListTemp), true);
        }
    }

    void StartGameHandler(BinaryReader ios)
    {
        // Ends the loading state, disables start and plays the list that the reply put into
        // TowerAccessor.
        UIRootMgr.Instance.IsLoading = false;
        mViewObj.BtnStart.enabled = false;
        //创建动画
        this.mDiShuPosItems = PlayerPrefsBridge.Instance.TowerAccessor.DaDiShu.DiShuList;
        PlayIEnumerator(this.mDiShuPosItems);
    }

    /// <summary>
    /// 点击格子
    /// </summary>
    /// <param name="index"></param>
    private void BtnEvt_TouchObj(int index)
    {
        // Moves the click effect 40 units above the tapped slot, then turns down and disables both
        // the slot and its partner.
        MiningObj miningObj = mObjList[index];
        Vector2 clickPosition = miningObj.RectTrans.SwitchToSameFatherTransPos(this.mViewObj.ClickEffect);
        this.mViewObj.ClickEffect.anchoredPosition = new Vector2(clickPosition.x, clickPosition.y + 40f);
        this.mViewObj.ClickEffect.gameObject.SetActive(true);
        miningObj.DoTurnDownAni();
        miningObj.BtnTouch.enabled = false;
        MiningObj attachObj = mObjList[miningObj.AttachIndex];
        attachObj.DoTurnDownAni();
        attachObj.BtnTouch.enabled = false;
        TowerDaDiShu temp = PlayerPrefsBridge.Instance.TowerAccessor.DaDiShu;
        // Score and choice are recorded only when an item matches the current step and the tapped
        // position; otherwise the tap changes nothing.
        TowerDaDiShuPosItem posItem = GetDiShuPosItem(mCurSeq, index);
        if (posItem != null)
        {
            // An indexer write, so a later tap in the same step replaces the earlier choice.
            mChooseItemIndexs[mCurSeq] = index;
            int addScore = posItem.GetScore(temp.PromDic);
            mCurScore += addScore;
            int count = 0;
            mScoreDic.TryGetValue((TowerDiShuEnum)posItem.Type, out count);
            count += 1;
            mScoreDic[(TowerDiShuEnum)posItem.Type] = count;
            FreshGameScore();
        }

    }

    /// <summary>
    /// Linear search over the position list for the item at this step and slot, or null.
    /// </summary>
    private TowerDaDiShuPosItem GetDiShuPosItem(int seq, int index)
    {
        foreach (TowerDaDiShuPosItem item in this.mDiShuPosItems)
        {
            if (item.Seq == seq && item.Pos == index)
            {
                return item;
            }
        }
        return null;
    }

    /// <summary>
    /// mIsSendMsg stops a second send until the reply arrives. The start button is enabled again
    /// here.
    /// </summary>
    void SendChooseResult()
    {
        if (this.mIsSendMsg) return;
        mIsSendMsg = true;
        mViewObj.BtnStart.enabled = true;
        RegisterNetCodeHandlerSym(SymmetricEnum.TowerDaDiShuFinish, (BinaryReader ios) =>
        {
            UIRootMgr.Instance.IsLoading = false;
            // Stops any reveal still running before the finish window opens.
            if (mDaDiShuAni != null)
            {
                StopCoroutine(mDaDiShuAni);
            }
            this.mIsSendMsg = false;
            SymmetricPacket.S2C_TowerDaDiShuFinish packet = MessageBridge.Instance.GetPacket_S2C<SymmetricPacket.S2C_TowerDaDiShuFinish>(SymmetricEnum.TowerDaDiShuFinish, ios);
            int blueCount = 0;
            mScoreDic.TryGetValue(TowerDiShuEnum.Lan, out blueCount);
            int purpleCount = 0;
            mScoreDic.TryGetValue(TowerDiShuEnum.Zi, out purpleCount);
            int goldCount = 0;
            mScoreDic.TryGetValue(TowerDiShuEnum.YouNianShu, out goldCount);
            // Statistics use the counts for Lan, Zi and YouNianShu and the base score, without the
            // decoration ratio.
            TowerGameStatis statis = new TowerGameStatis(blueCount, purpleCount, goldCount, mCurScore);
            Window_TowerGameFinish finishWindow = UIRootMgr.Instance.OpenWindow<Window_TowerGameFinish>(WinName.Window_TowerGameFinish, CloseUIEvent.None);
            List<TowerGameStatis> gameStatis = new List<TowerGameStatis>();
            gameStatis.Add(statis);
            finishWindow.OpenWindow(gameStatis, packet.ExpAdd, TowerGameEnum.DaDiShu);
            // The season point drop is shown only when the reply grants a positive amount.
            if (packet.SeasonPoint > 0)
            {
                LobbySceneMainUIMgr.Instance.ShowDropInfoWithIcon(GoodsDrop.CreateWealth(GamePlayer.WealthType.SeasonPoint, packet.SeasonPoint));
            }
        });
        GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_TowerDaDiShuFinish(mChooseItemIndexs), true);
    }

    #endregion

    #region 动画效果
    /// <summary>
    /// Stops any previous reveal, so only one coroutine drives mCurSeq.
    /// </summary>
    void PlayIEnumerator(List<TowerDaDiShuPosItem> items)
    {
        if (mDaDiShuAni != null)
        {
            StopCoroutine(mDaDiShuAni);
        }
        mDaDiShuAni = AniIEnumerator(items);
        StartCoroutine(mDaDiShuAni);
    }
    /// <summary>
    /// Runs items.Count / 2 steps, so an odd last item is skipped: 7 items give 3 steps. There is a
    /// 2.5 s wait after each step, and mCurSeq stays on the last step afterwards.
    /// </summary>
    IEnumerator AniIEnumerator(List<TowerDaDiShuPosItem> items)
    {
        for (int i = 0, length = items.Count / 2; i < length; i++)
        {
            mCurSeq = i;//当前seq
            mObjList[items[i * 2].Pos].DoTurnUpAni(items[i * 2].Type);
            mObjList[items[i * 2].Pos].AttachIndex = items[i * 2 + 1].Pos;
            mObjList[items[i * 2 + 1].Pos].DoTurnUpAni(items[i * 2 + 1].Type);
            mObjList[items[i * 2 + 1].Pos].AttachIndex = items[i * 2].Pos;
            yield return new WaitForSeconds(2.5f);
        }
    }
    /// <summary>
    /// Stops the countdown and the reveal coroutine before the base close.
    /// </summary>
    public override void ClosePanel()
    {
        mIsCountDown = false;
        if (mDaDiShuAni != null)
        {
            StopCoroutine(mDaDiShuAni);
        }
        base.ClosePanel();
    }
    #endregion
}
