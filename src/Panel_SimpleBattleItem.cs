/*
 * One row of a simple-battle list: each side has an HP bar and hero portraits, the row plays the
 * recorded battle steps one by one, and it ends by showing win or lose and a replay button. Init
 * finds the widgets and builds a PlayerObj for the left (attacker) and right (defender) side.
 * InitPlayer resets both sides and the title. DoBattleAni is a coroutine that, for each process
 * entry, restarts both tweens, waits, updates HP and marks a dead hero, waits again, and at the
 * end shows the result and raises OnPlayEnd.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Panel_SimpleBattleItem : SmallViewObj
{
    public class HeroObj : SmallViewObj
    {
        public Image Frame;
        public Image BgHead;
        public Image IconHead;
        public GameObject Empty;

        public override void Init(UIViewBase view)
        {
            if (View != null)
            {
                return;
            }
            base.Init(view);
            Frame = view.GetCommon<Image>("Frame");
            BgHead = view.GetCommon<Image>("BgHead");
            IconHead = view.GetCommon<Image>("IconHead");
            Empty = view.GetCommon<GameObject>("Empty");
        }

        /// <summary>
        /// An index of zero or less, or one with no career entry, returns without touching the
        /// slot, so a reused slot keeps its earlier look.
        /// </summary>
        public void InitItem(int careerBookIdx)
        {
            CBookCareer bookCareer = null;
            if(careerBookIdx > 0)
            {
                bookCareer = CBookCareer.Fetcher.GetCBookCareerByIdxNoCopy(careerBookIdx);
            }

            if(bookCareer == null)
            {
                return;
            }

            Empty.gameObject.SetActive(false);
            Frame.sprite = UIRootMgr.Instance.CommonAtlas.GetSprite(bookCareer.HeadFrame);
            BgHead.color = TUtility.Switch16ToColor(bookCareer.SpeciesColor);
            IconHead.sprite = UIRootMgr.Instance.HeadIconAtlas.GetSprite(bookCareer.Head);
        }

        /// <summary>
        /// Marks this portrait's hero as dead by showing the Empty object over it.
        /// </summary>
        public void InitDead()
        {
            Empty.gameObject.SetActive(true);
        }
    }

    public class PlayerObj
    {
        public NumProgressBar Hp;
        public Text TextName;
        public Transform RootHero;
        public GameObject Part_SimpleBattlePlayer;

        /// <summary>
        /// Created on the first Init and then reused as the pool for hero slots.
        /// </summary>
        List<HeroObj> mHeroList;

        public DG.Tweening.DOTweenAnimation AnimationObj;

        public PlayerObj(UIViewBase view)
        {
            Hp = view.GetCommon<NumProgressBar>("Hp");
            TextName = view.GetCommon<Text>("TextName");
            RootHero = view.GetCommon<Transform>("RootHero");
            Part_SimpleBattlePlayer = view.GetCommon<GameObject>("Part_SimpleBattlePlayer");
            AnimationObj = RootHero.GetComponent<DG.Tweening.DOTweenAnimation>();
        }

        public void Init(string name, List<int> heroList)
        {
            // Each side starts with a full bar (1f) before any battle step.
            Hp.Fresh(1f);
            TextName.text = name;
            if(mHeroList == null)
            {
                mHeroList = new List<HeroObj>();
            }
            mHeroList = TAppUtility.Instance.AddViewInstantiate<HeroObj>(
                mHeroList, 
                Part_SimpleBattlePlayer,
                RootHero,
                heroList.Count);
            for (int i = 0; i < heroList.Count; i++)
            {
                mHeroList[i].InitItem(heroList[i]);
            }
        }


        /// <summary>
        /// hp is a fraction of full health; deadHero is a slot index, and -1 or any out-of-range
        /// value marks no one. Init must have run first so the slot list exists.
        /// </summary>
        public void Fresh(float hp, int deadHero)
        {
            Hp.Fresh(hp);
            if(deadHero >=0 && deadHero < mHeroList.Count)
            {
                mHeroList[deadHero].InitDead();
            }
        }
    }

    public Text TextTitle;
    public UIViewBase PlayerL;
    public UIViewBase PlayerR;

    public TextButton BtnPlayBack;
    public Text Text_Win;
    public Text Text_Lose;

    PlayerObj mAtkPlayer;
    PlayerObj mDefierPlayer;

    public CanvasGroup CanvasGroup;
    public GameObject Win;
    public GameObject Lose;


    public System.Action OnPlayEnd;
        
    public override void Init(UIViewBase view)
    {
        if(View != null)
        {
            return;
        }
        base.Init(view);
        TextTitle = view.GetCommon<Text>("TextTitle");
        PlayerL = view.GetCommon<UIViewBase>("PlayerL");
        PlayerR = view.GetCommon<UIViewBase>("PlayerR");
        BtnPlayBack = view.GetCommon<TextButton>("BtnPlayBack");
        Text_Win = view.GetCommon<Text>("Text_Win");
        Text_Lose = view.GetCommon<Text>("Text_Lose");
        // The CanvasGroup is looked up under the row's own prefab name.
        CanvasGroup = view.GetCommon<CanvasGroup>("Part_SimpleBattleItem");
        Win = view.GetCommon<GameObject>("Win");
        Lose = view.GetCommon<GameObject>("Lose");
        Text_Win.text = LangMgr.GetText("胜利");
        Text_Lose.text = LangMgr.GetText("失败");

        // The left view is always the attacker and the right view the defender, matching
        // InitPlayer and DoBattleAni.
        mAtkPlayer = new PlayerObj(PlayerL);
        mDefierPlayer = new PlayerObj(PlayerR);
    }

    public void InitPlayer(SimpleBattleData data, int index)
    {
        mAtkPlayer.Init(data.GetAtkerName(data.BattleSettingIdx), data.AtkerHeros);
        mDefierPlayer.Init(data.GetDefierName(data.BattleSettingIdx), data.DefierHeros);
        BtnPlayBack.gameObject.SetActive(false);
        Win.gameObject.SetActive(false);
        Lose.gameObject.SetActive(false);
        // Rounds are shown from one: index 0 gives the first round's title.
        TextTitle.text = string.Format("第{0}场", TUtility.GetRankNumStrLower(index+1));
    }

    public IEnumerator DoBattleAni(SimpleBattleData data)
    {
        // Waits one frame before the first step.
        yield return null;

        Win.gameObject.SetActive(false);
        Lose.gameObject.SetActive(false);
        List<BattleProcess> processList = data.GetBattleProcess();
        // HP values are scaled by this maximum: with a maximum of 100, AtkerHp 40 fills the bar to
        // 0.4.
        int maxHp = GameConstUtils.max_battle_simple_process_hp;
        for (int i = 0; i < processList.Count; i++)
        {
            mAtkPlayer.AnimationObj.DORestart();
            mDefierPlayer.AnimationObj.DORestart();
            yield return new WaitForSeconds(0.4f);
            bool isAtkDead;
            // Each step reports at most one dead hero; isAtkDead picks the side, and the other
            // side gets -1.
            int deadHero = processList[i].GetDeadHero(out isAtkDead);
            mAtkPlayer.Fresh(processList[i].AtkerHp / (float)maxHp, isAtkDead ? deadHero : -1);
            mDefierPlayer.Fresh(processList[i].DefierHp / (float)maxHp, !isAtkDead ? deadHero : -1);
            // Each step takes 0.8 seconds: 0.4 for the tween and 0.4 after the update.
            yield return new WaitForSeconds(0.4f);
        }
        Win.gameObject.SetActive(data.Result);
        Lose.gameObject.SetActive(!data.Result);
        BtnPlayBack.gameObject.SetActive(true);
        // Copied to a local so the replay lambda keeps this battle's index.
        int battleIdx = data.BattleIdx;
        UIExtend.SetOnAduioClick(BtnPlayBack, () => {
            BtnEvt_BattlePlay(battleIdx);
        });
        yield return new WaitForSeconds(0.4f);
        // Raised only after the result has shown for 0.4 seconds.
        if (OnPlayEnd != null)
        {
            OnPlayEnd();
        }
    }

    void BtnEvt_BattlePlay(int battleIdx)
    {
        BattleMgr.Instance.ReplayBattle(battleIdx, PVESaveEnum.LobbyRedis);
    }
}
