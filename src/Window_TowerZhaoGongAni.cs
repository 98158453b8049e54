/*
 * Plays a scored animation in which each equipped hero in turn faces a row of NPC portraits, then
 * hands off to the tower game finish window. OpenWindow builds the view wrappers once, opens the
 * window and calls Init. Init resets the skip state, wires the skip button, resolves each
 * inventory position to a hero and its career entry, and starts the async AsyAnimation loop. The
 * loop and the skip handler share mIsStopAsync and the cancellation source: skipping sets the
 * flag, cancels pending delays and opens the finish window itself, so the loop returns instead of
 * opening it a second time. RootNpcAni reuses one tween to slide the NPC row left after each
 * result.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Window_TowerZhaoGongAni : WindowBase
{
    /// <summary>
    /// Portrait for the hero currently being scored; bound once to the view's "Hero" child and
    /// reused on later openings.
    /// </summary>
    private HeroObj mHeroObj;

    private ViewObj mViewObj;

    /// <summary>
    /// Pool of NPC portrait views reused between heroes; AddViewInstantiate sizes it to the current
    /// group's count.
    /// </summary>
    private List<HeroObj> mNpcList = new List<HeroObj>();

    /// <summary>
    /// Season points to announce through the drop popup when the sequence ends or is skipped; zero
    /// or less shows nothing.
    /// </summary>
    private int mAddSeasonPoint;

    private Color mColor2 = TUtility.ConvertColorRGB(255, 216, 0);

    private Color mColorText0 = TUtility.ConvertColorRGB(49, 255, 50);

    private Color mColorText1 = TUtility.ConvertColorRGB(161, 161, 161);

    /// <summary>
    /// One reusable tween for sliding the NPC row. SetAutoKill(false) keeps it alive after it
    /// completes, so later moves can restart it instead of building a new tween.
    /// </summary>
    private Tweener mRootNpcTweener = null;

    /// <summary>
    /// Cancels the Task.Delay waits in AsyAnimation when the skip button is pressed; replaced on
    /// every opening.
    /// </summary>
    private CancellationTokenSource CancellationToken = null;

    /// <summary>
    /// Set by the skip button; the animation loop checks it before each NPC and in its catch block
    /// so it can exit early.
    /// </summary>
    private bool mIsStopAsync = false;

    public void OpenWindow(List<int> equipHeros, Dictionary<int, List<CBookCareer>> heroGroups, int expAdd, TowerGameStatis statis, int seasonPoint)
    {
        // Wrappers are created only on the first opening and reused afterwards.
        if (this.mViewObj == null)
        {
            this.mViewObj = new ViewObj(base.mViewBase);
        }
        if (this.mHeroObj == null)
        {
            this.mHeroObj = new HeroObj();
            this.mHeroObj.Init(this.mViewObj.Hero);
        }

        OpenWin();
        Init(equipHeros, heroGroups, expAdd, statis, seasonPoint);
    }

    private void Init(List<int> equipHeros, Dictionary<int, List<CBookCareer>> heroGroups, int expAdd, TowerGameStatis statis, int seasonPoint)
    {
        this.mAddSeasonPoint = seasonPoint;
        // Clears state from a previous opening. The old tween is killed and nulled so the first
        // slide of this run creates a fresh one.
        mIsStopAsync = false;
        if (mRootNpcTweener != null)
        {
            mRootNpcTweener.Kill();
            mRootNpcTweener = null;
        }
        // A new source is needed each time, because the previous one may already be cancelled.
        CancellationToken = new CancellationTokenSource();
        mViewObj.BtnSkip.SetOnAduioClick(delegate
        {
            // Guards against a second click opening the finish window twice.
            if (mIsStopAsync)
            {
                return;
            }
            mIsStopAsync = true;
            ShowSeasonPointDrop();
            // Any pending Task.Delay in the loop throws; its catch block sees mIsStopAsync and
            // returns without opening the finish window.
            CancellationToken.Cancel(false);
            base.CloseWindow(CloseActionType.None);
            Window_TowerGameFinish window_TowerGameFinish3 = UIRootMgr.Instance.OpenWindow<Window_TowerGameFinish>(WinName.Window_TowerGameFinish);
            var statiss = new List<TowerGameStatis>();
            statiss.Add(statis);
            window_TowerGameFinish3.OpenWindow(statiss, expAdd, TowerGameEnum.ZhaoGong);
        });
        var heros = new List<CBookCareer>();
        var heroList = new List<HeroItem>();
        // Positions with no hero are skipped, so heros and heroList get entries together and stay
        // aligned index by index.
        for (int i = 0; i < equipHeros.Count; i++)
        {
            var hero = PlayerPrefsBridge.Instance.GetHeroByPosInInventoryNoCopy(equipHeros[i]);
            if (hero != null)
            {
                heroList.Add(hero);
                var heroCareer = CBookCareer.Fetcher.GetCBookCareerByIdxNoCopy((int)hero.MyHero.Species, hero.GetCurCareer());
                heros.Add(heroCareer);
            }
        }
        // async void runs without being awaited, so Init returns as soon as the loop reaches its
        // first delay.
        AsyAnimation(heros, heroList, heroGroups, expAdd, statis);
    }

    private void RootNpcAni(bool firstMove)
    {
        // Target is 142 units left of wherever the row is now, so successive calls from x = 0 go
        // to -142, then -284, and so on.
        Vector3 targetPos = new Vector3(this.mViewObj.RootNpc.localPosition.x - 142, this.mViewObj.RootNpc.localPosition.y, 0f);
        if (firstMove)
        {
            // First slide creates the 0.2 second tween and stores it.
            this.mRootNpcTweener = this.mViewObj.RootNpc.DOLocalMove(targetPos, 0.2f, false).SetAutoKill(false);
        }
        else
        {
            // Later slides reuse the tween: the end value is changed with the start snapped to the
            // current position, then the tween is replayed.
            this.mRootNpcTweener.ChangeEndValue(targetPos, true).Restart(true, -1f);
        }
    }

    /// <summary>
    /// For each hero, shows its portrait, fills the NPC row from npcGroups keyed by the hero's
    /// index, then scores the hero against each NPC in order. Each NPC takes about 200 + 1000 + 240
    /// = 1440 ms of delays before the row slides on. After the last hero the window closes and the
    /// finish window opens.
    /// </summary>
    private async void AsyAnimation(List<CBookCareer> equipHeros, List<HeroItem> heroItems, Dictionary<int, List<CBookCareer>> npcGroups, int expAdd, TowerGameStatis statis)
    {
        for (int i = 0; i < equipHeros.Count; i++)
        {
            CBookCareer career = equipHeros[i];
            var heroItem = heroItems[i];
            List<CBookCareer> npcGroup = npcGroups[i];
            if (career != null)
            {
                this.mHeroObj.InitItem(career);
            }
            // Row is moved back to x = 0 for each hero so its 142-unit slides start again from the
            // same place.
            this.mNpcList = TAppUtility.Instance.AddViewInstantiate<HeroObj>(this.mNpcList, this.mViewObj.Part_TowerZhaoGongNpc, this.mViewObj.RootNpc, npcGroup.Count, true);
            this.mViewObj.RootNpc.localPosition = new Vector3(0, this.mViewObj.RootNpc.localPosition.y, 0);
            for (int j = 0; j < npcGroup.Count; j++)
            {
                this.mNpcList[j].InitItem(npcGroup[j]);
                // Position and alpha are reset because the previous hero's MoveLeft, AlphaFade and
                // MoveTop/MoveDown animations left portraits moved and faded.
                this.mNpcList[j].RootAni.transform.localPosition = Vector3.zero;
                this.mNpcList[j].RootAni.GetComponent<CanvasGroup>().alpha = 1;
            }
            // Streak of consecutive NPCs with a positive score; a failure resets it. Scores 5, 3,
            // 0, 4 give streaks 1, 2, 0, 1.
            int continueNum = 0;
            for (int j = 0; j < npcGroup.Count; j++)
            {
                if (this.mIsStopAsync)
                {
                    return;
                }
                int score = TowerZhaoGong.GetZhaoGongScore(heroItem, npcGroup[j], 1);
                if (score > 0)
                {
                    continueNum++;
                }
                else
                {
                    continueNum = 0;
                }
                // Cancellation makes Task.Delay throw, which lands in the catch block below.
                try
                {
                    this.mNpcList[j].RootAni.DORestartById("MoveLeft");
                    this.mNpcList[j].RootAni.DORestartById("AlphaFade");
                    this.mNpcList[j].RootAni.DORestartById(score > 0 ? "MoveTop" : "MoveDown");
                    this.mViewObj.TextScore.text = score > 0 ? LangMgr.GetTextFormat("+{0}", score) : LangMgr.GetText("失败");
                    this.mViewObj.TextScore.color = score > 0 ? this.mColorText0 : this.mColorText1;
                    await Task.Delay(200, CancellationToken.Token);
                    this.mViewObj.TextScore.gameObject.SetActive(true);
                    AudioMgr.Instance.PlayeAudio(score > 0 ? AudioName.FriendHeadClick : AudioName.Magic2);
                    this.mViewObj.ScoreAni.DORestart(false);
                    // Multiplier text appears only from the second success in a row, capped at the
                    // game constant. A streak of 2 shows "×2" in mColor2 at size 66; 3 or more
                    // shows red at size 80.
                    if (continueNum > 1)
                    {
                        continueNum = Mathf.Min(continueNum, GameConstUtils.max_tower_zhao_gong_ratio);
                        this.mViewObj.TextContinueNum.text = string.Format("×{0}", continueNum);
                        if (continueNum > 2)
                        {
                            this.mViewObj.TextContinueNum.color = Color.red;
                            this.mViewObj.TextContinueNum.fontSize = 80;
                        }
                        else
                        {
                            this.mViewObj.TextContinueNum.color = this.mColor2;
                            this.mViewObj.TextContinueNum.fontSize = 66;
                        }
                        this.mViewObj.TextContinueNum.gameObject.SetActive(true);
                        this.mViewObj.ContinueAni.DORestart(false);
                    }
                    await Task.Delay(1000, CancellationToken.Token);
                    // Passes true only while no tween exists yet, which selects creation instead
                    // of restart.
                    RootNpcAni(this.mRootNpcTweener == null);
                    await Task.Delay(240, CancellationToken.Token);
                }
                catch (System.Exception)
                {
                    // When not skipped, the exception is swallowed and the loop goes on to the
                    // next NPC.
                    if (this.mIsStopAsync)
                    {
                        return;
                    }
                }
            }
            // Reached inside the loop only after the last hero's NPCs are done.
            if (i == equipHeros.Count - 1)
            {
                base.CloseWindow(CloseActionType.None);
                // Here the window closes before the drop popup; the skip path shows the popup
                // first, then closes.
                ShowSeasonPointDrop();
                Window_TowerGameFinish window_TowerGameFinish2 = UIRootMgr.Instance.OpenWindow<Window_TowerGameFinish>(WinName.Window_TowerGameFinish);
                var statiss = new List<TowerGameStatis>();
                statiss.Add(statis);
                window_TowerGameFinish2.OpenWindow(statiss, expAdd, TowerGameEnum.ZhaoGong);
            }
        }
    }

    private void ShowSeasonPointDrop()
    {
        if (mAddSeasonPoint > 0)
        {
            var gd = GoodsDrop.CreateWealth(GamePlayer.WealthType.SeasonPoint, mAddSeasonPoint);
            LobbySceneMainUIMgr.Instance.ShowDropInfoWithIcon(gd);
        }
    }

    /// <summary>
    /// Looks up the window's named children once. ScoreAni and ContinueAni are the DOTweenAnimation
    /// components on the score and multiplier texts themselves.
    /// </summary>
    public class ViewObj
    {
        public Text TextScore;

        public TextButton BtnSkip;

        public UIViewBase Hero;

        public Transform RootNpc;

        public GameObject Part_TowerZhaoGongNpc;

        public DOTweenAnimation ScoreAni = null;

        public Text TextContinueNum;

        public DOTweenAnimation ContinueAni = null;

        public ViewObj(UIViewBase view)
        {
            TextScore = view.GetCommon<Text>("TextScore");
            ScoreAni = TextScore.GetComponent<DOTweenAnimation>();
            BtnSkip = view.GetCommon<TextButton>("BtnSkip");
            Hero = view.GetCommon<UIViewBase>("Hero");
            RootNpc = view.GetCommon<Transform>("RootNpc");
            TextContinueNum = view.GetCommon<Text>("TextContinueNum");
            ContinueAni = TextContinueNum.GetComponent<DOTweenAnimation>();
            Part_TowerZhaoGongNpc = view.GetCommon<GameObject>("Part_TowerZhaoGongNpc");
        }
    }

    /// <summary>
    /// Portrait view used both for the scored hero and for each pooled NPC entry.
    /// </summary>
    public class HeroObj : SmallViewObj
    {
        public Image Frame;

        public Image BgHead;

        public Image IconHead;

        public DOTweenAnimation RootAni;

        public override void Init(UIViewBase view)
        {
            // Returns early when already bound, so pooled entries that are reused are not looked
            // up again.
            if (View != null)
            {
                return;
            }
            base.Init(view);
            Frame = view.GetCommon<Image>("Frame");
            BgHead = view.GetCommon<Image>("BgHead");
            IconHead = view.GetCommon<Image>("IconHead");
            RootAni = view.GetCommon<DOTweenAnimation>("RootAni");
        }

        public void InitItem(CBookCareer bookCareer)
        {
            // Tints the head background from the career's SpeciesColor value and sets frame and
            // head sprites through overrideSprite.
            this.BgHead.color = TUtility.Switch16ToColor(bookCareer.SpeciesColor);

            this.Frame.overrideSprite = UIRootMgr.Instance.CommonAtlas.GetSprite(bookCareer.HeadFrame);
            this.IconHead.overrideSprite = UIRootMgr.Instance.HeadIconAtlas.GetSprite(bookCareer.Head);
        }
    }
}
