/*
 * Fills the end-of-battle panel with the reward list, a win or fail title, and a
 * damage-and-healing comparison of one hero from each side. Init caches the view wrapper, sets the
 * fixed labels, records whether this is a replay and calls ShowBattleEnd. ShowBattleEnd reads the
 * drops and statistics from BattleMgr's current record. On each team it picks the hero with the
 * largest damage plus healing, and FreshItem draws both with bars scaled against the largest
 * single value in each dictionary. BattleStatisItem groups a hero position with its damage and
 * healing numbers.
 */
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using DG.Tweening;

public class Panel_BattleEnd : SubPanel {
    ViewObj mViewObj;
    BattleResultType mResultType;

    /// <summary> 回放 </summary>
    bool mIsReplay;
    public Panel_BattleEnd() {
    }

    /// <summary>
    /// Reward entries reused across calls; AddDropInstantiate receives the old list, and its return
    /// value replaces it.
    /// </summary>
    List<Part_ItemGoodsDrop> mRewardObjList = new List<Part_ItemGoodsDrop>();

    /// <summary>
    /// The view wrapper is created once per panel. mIsReplay is set before ShowBattleEnd runs
    /// because it decides whether rewards are shown.
    /// </summary>
    public void Init(BattleResultType resultTy, bool isReplay) {
        if (mViewObj == null) {
            mViewObj = new ViewObj(base.GetComponent<UIViewBase>());
        }
        gameObject.SetActive(true);

        mIsReplay = isReplay;

        mViewObj.TextRewardTitle.text = LangMgr.GetByCnText("获得奖励");
        mViewObj.TextStatisTitle.text = LangMgr.GetByCnText("战斗统计");
        mViewObj.TextDamage.text = LangMgr.GetText("伤害量");
        mViewObj.TextCure.text = LangMgr.GetText("治疗量");

        mViewObj.EndTBtn.TextBtn.text = LangMgr.GetText("退出战斗");

        mViewObj.TextFailTips.text = LangMgr.GetText("己方全体阵亡或最大回合数内未击败对方");



        // 获得奖励
        ShowBattleEnd(resultTy);

        // The exit button closes the battle window.
        mViewObj.EndTBtn.SetOnClick(Window_Battle.Instance.CloseWin);
    }

    public void ShowBattleEnd(BattleResultType resultTy) {

        List<GoodsDrop> goodsList = BattleMgr.Instance.GetBattleGoodsList();

        // Playback speed is set back to normal when the results appear.
        BattleMgr.PLAY_TIME_SCALE = 1f;

        int winnerFlag = BattleMgr.Instance.GetWinnerFlag();

        // Each role still present gets BackMainSpell(null) before the results are drawn; null
        // entries are skipped.
        foreach (var kv in Window_Battle.Instance.RoleDict) {
            if (kv.Value != null)
            kv.Value.BackMainSpell(null);
        }
        // A winner flag of -1 only logs an error; the panel is still filled using resultTy.
        if (winnerFlag == -1) {
            TDebug.LogError("没有收到战斗结果");
        }

        //-- 如果不是回放则结算
        if (!mIsReplay && goodsList != null && goodsList.Count > 0) {
            mViewObj.RootReward.gameObject.SetActive(true);
            if (mRewardObjList == null) {
                mRewardObjList = new List<Part_ItemGoodsDrop>();
            }
            mRewardObjList = TAppUtility.Instance.AddDropInstantiate(mRewardObjList,
            mViewObj.Part_ItemGoodsDropMini, mViewObj.RootDropItem, goodsList, true);

            // The end panel grows with the drop grid: a grid 120 high gives a height of 689 + 120
            // = 809, while without rewards the height is fixed at 574.
            mViewObj.RootEnd.sizeDelta = new Vector2(867.1f, 689 + mViewObj.RootDropItem.RectTransform.sizeDelta.y);
        } else {

            mViewObj.RootReward.gameObject.SetActive(false);
            mViewObj.RootEnd.sizeDelta = new Vector2(867.1f, 574);
        }

        mViewObj.TextFailTips.gameObject.SetActive(resultTy == BattleResultType.Fail);
        if (resultTy == BattleResultType.Win) {
            mViewObj.SpTitle.overrideSprite = UIRootMgr.Instance.BattleAtlas.GetSprite("sp_win");
        } else {
            mViewObj.SpTitle.overrideSprite = UIRootMgr.Instance.BattleAtlas.GetSprite("sp_fail");
        }

        mViewObj.SpTitle.SetNativeAutoSize();
        // 驱魔师
        BattleRecordHero hostStatisHero = null;
        int hostStatisDataVal = 0;
        // A hero missing from a dictionary counts as 0 there. Because of <=, ties go to the later
        // hero: with totals 300 and 300, the second is kept, and if every total is 0, the last
        // hero is chosen.
        foreach (var keyValue in BattleMgr.Instance.CurRecord.ChallengerTeam.HeroMap) {
            int damageVal = 0;
            BattleMgr.Instance.CurRecord.HeroDamageDict.TryGetValue(keyValue.Value.UniquePos, out damageVal);
            int cureVal = 0;
            BattleMgr.Instance.CurRecord.HeroCureDict.TryGetValue(keyValue.Value.UniquePos, out cureVal);
            int heroTotalValue = damageVal + cureVal;
            if (hostStatisDataVal <= heroTotalValue) {
                hostStatisHero = keyValue.Value;
                hostStatisDataVal = heroTotalValue;
            }
        }
        //驱魔师
        BattleRecordHero enemyStatisHero = null;
        // The same running maximum is reset to 0 and reused for the defending team.
        hostStatisDataVal = 0;
        foreach (var keyValue in BattleMgr.Instance.CurRecord.DefierTeam.HeroMap) {
            int damageVal = 0;
            BattleMgr.Instance.CurRecord.HeroDamageDict.TryGetValue(keyValue.Value.UniquePos, out damageVal);
            int cureVal = 0;
            BattleMgr.Instance.CurRecord.HeroCureDict.TryGetValue(keyValue.Value.UniquePos, out cureVal);
            int heroTotalValue = damageVal + cureVal;
            if (hostStatisDataVal <= heroTotalValue) {
                enemyStatisHero = keyValue.Value;
                hostStatisDataVal = heroTotalValue;
            }
        }

        // Bar scales come from the largest single damage and healing values across both teams, not
        // from the two chosen heroes.
        int mostDamageVal = GetMostValue(BattleMgr.Instance.CurRecord.HeroDamageDict);
        int mostCureVal = GetMostValue(BattleMgr.Instance.CurRecord.HeroCureDict);

        TDebug.LogInEditor(BattleMgr.Instance.CurRecord.HeroDamageDict.Count);
        TDebug.LogInEditor(BattleMgr.Instance.CurRecord.HeroCureDict.Count);

        FreshItem(mViewObj.Part_BattleRoleStatisL, hostStatisHero, mostDamageVal, mostCureVal);
        FreshItem(mViewObj.Part_BattleRoleStatisR, enemyStatisHero, mostDamageVal, mostCureVal);



        System.GC.Collect();
    }

    /// <summary>
    /// Each bar shows the hero's value divided by the largest value, with a floor of 0.21 so small
    /// values stay visible. Damage 500 against a best of 2000 gives 0.25, while 100 gives 0.05 and
    /// is drawn at 0.21. A best of 0 leaves the ratio at 0 and the bar at 0.21.
    /// </summary>
    void FreshItem(Part_BattleRoleStatisObj statisHeroObj, BattleRecordHero battleRecordHero, int mostDamageVal, int mostCureVal) {
        int uPos = battleRecordHero.UniquePos;
        int damageVal = 0;
        BattleMgr.Instance.CurRecord.HeroDamageDict.TryGetValue(uPos, out damageVal);
        int cureVal = 0;
        BattleMgr.Instance.CurRecord.HeroCureDict.TryGetValue(uPos, out cureVal);

        float damagePct = 0;
        if (mostDamageVal > 0) {
            damagePct = (float)damageVal / (float)mostDamageVal;
        }
        statisHeroObj.Damage.Fresh(Mathf.Max(0.21f, damagePct), damageVal.ToString(), string.Empty);

        float curePct = 0;
        if (mostCureVal > 0) {
            curePct = (float)cureVal / (float)mostCureVal;
        }
        statisHeroObj.Cure.Fresh(Mathf.Max(0.21f, curePct), cureVal.ToString(), string.Empty);

        if (battleRecordHero != null) {
            statisHeroObj.InitItem(battleRecordHero);
        }
    }

    /// <summary>
    /// Returns the largest value in the dictionary, or 0 when it is empty or holds no positive
    /// value.
    /// </summary>
    int GetMostValue(Dictionary<int, int> heroDict) {
        int mostValue = 0;
        foreach (var keyValue in heroDict) {
            if (keyValue.Value > mostValue) {
                mostValue = keyValue.Value;
            }
        }
        return mostValue;
    }
    public class Part_BattleRoleStatisObj {
        public Part_BattleRoleStatisObj(UIViewBase view) {
            TextName = view.GetCommon<Text>("TextName");
            Cure = view.GetCommon<NumProgressBar>("Cure");
            Frame = view.GetCommon<Image>("Frame");
            Damage = view.GetCommon<NumProgressBar>("Damage");
            IconHead = view.GetCommon<Image>("IconHead");
            BgHead = view.GetCommon<Image>("BgHead");
        }

        public Text TextName;
        public NumProgressBar Cure;
        public Image Frame;
        public NumProgressBar Damage;
        public Image IconHead;
        public Image BgHead;

        /// <summary>
        /// The name is always set; colour, frame and head icon change only when a career book is
        /// found for BookCareer.
        /// </summary>
        public void InitItem(BattleRecordHero battleRecordHero) {
            TextName.text = battleRecordHero.Name;
            CBookCareer book = CBookCareer.Fetcher.GetCBookCareerByIdxNoCopy((int)battleRecordHero.BookCareer);
            if (book != null) {
                BgHead.color = TUtility.Switch16ToColor(book.SpeciesColor);
                Frame.sprite = UIRootMgr.Instance.CommonAtlas.GetSprite(book.HeadFrame);
                IconHead.sprite = UIRootMgr.Instance.HeadIconAtlas.GetSprite(book.Head);
            }
        }


    }
    public class ViewObj {
        public TextButton EndTBtn;
        public Image SpTitle;
        public GameObject Part_ItemGoodsDropMini;
        public Text TextRewardTitle;
        public Transform MyStatisItemRoot;
        public Transform EnemyStatisItemRoot;
        public Text TextStatisTitle;
        public Text TextDamage;
        public Text TextCure;
        public GameObject BgReward;
        public MGridLayoutGroup RootDropItem;
        public Part_BattleRoleStatisObj Part_BattleRoleStatisL;
        public Part_BattleRoleStatisObj Part_BattleRoleStatisR;

        public RectTransform RootEnd;
        public GameObject RootReward;
        public Text TextFailTips;
        public ViewObj(UIViewBase view) {
            EndTBtn = view.GetCommon<TextButton>("EndTBtn");
            SpTitle = view.GetCommon<Image>("SpTitle");
            Part_ItemGoodsDropMini = view.GetCommon<GameObject>("Part_ItemGoodsDropMini");
            TextRewardTitle = view.GetCommon<Text>("TextRewardTitle");
            RootDropItem = view.GetCommon<MGridLayoutGroup>("RootDropItem");
            MyStatisItemRoot = view.GetCommon<Transform>("MyStatisItemRoot");
            EnemyStatisItemRoot = view.GetCommon<Transform>("EnemyStatisItemRoot");
            TextStatisTitle = view.GetCommon<Text>("TextStatisTitle");
            TextDamage = view.GetCommon<Text>("TextDamage");
            TextCure = view.GetCommon<Text>("TextCure");
            BgReward = view.GetCommon<GameObject>("BgReward");
            Part_BattleRoleStatisL = new Part_BattleRoleStatisObj(view.GetCommon<UIViewBase>("Part_BattleRoleStatisL"));
            Part_BattleRoleStatisR = new Part_BattleRoleStatisObj(view.GetCommon<UIViewBase>("Part_BattleRoleStatisR"));

            RootEnd = view.GetCommon<RectTransform>("RootEnd");
            RootReward = view.GetCommon<GameObject>("RootReward");
            TextFailTips = view.GetCommon<Text>("TextFailTips");
        }
    }
}

/// <summary>
/// The constructor stores the hero position and raw totals; DamagePct and CurePct keep their
/// default of 0.
/// </summary>
public class BattleStatisItem {

    public BattleStatisItem(int heroUPos, int damageNum, int cureNum) {
        HeroUPos = heroUPos;
        DamageNum = damageNum;
        CureNum = cureNum;
    }
    public int HeroUPos;
    public int DamageNum;
    public int DamagePct;
    public int CureNum;
    public int CurePct;


}
