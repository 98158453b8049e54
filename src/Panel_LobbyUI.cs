/*
 * Runs the lobby sub-panel. It looks up its child widgets by name, wires their clicks to feature
 * windows, and refreshes badges, localized labels, a countdown button and a weather overlay.
 * InitPanel is the entry point: it builds the view holder, opens the panel, binds handlers and
 * player-data callbacks, then checks the weather. The weather choice and its next reroll time are
 * kept in PlayerPrefs under two keys shared by UpdateWeahter and FreshWeather. Several buttons
 * first send a pull request and open their window only from a one-shot response handler that
 * unregisters itself.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Panel_LobbyUI : SubPanel
{
    #region ViewObj
    /// <summary>
    /// Caches every widget once through UIViewBase.GetCommon, so the panel reads fields instead of
    /// searching the hierarchy again. Both the ShowWeather setter and InitPanel create it only when
    /// mViewObj is still null.
    /// </summary>
    public class ViewObj
    {
        //引导使用的
        public IrregularButton BtnDevelop;
        public IrregularButton BtnHeroInventory;
        public IrregularButton BtnBookHero;
        public IrregularButton BtnFoodProduce;
        public IrregularButton BtnFarm;
        public IrregularButton BtnInventorys;

        public Text TextPlayerName;
        
        public Button BtnMail;
        public Button BtnChangeMedal;
        public Image IconMedal;

        public LobbyScrollView LobbyScrollView;

        //下方菜单
        public IrregularButton BtnActivity;//活动
        public IrregularButton BtnShop;//商城

        public Button BtnSystem;//系统设置
        public Button BtnTreasure;//背包
        
        public DOTweenAniGroup ArrowLeft;
        public DOTweenAniGroup ArrowRight;

        public TextButton TBtnRebirth;

        public GameObject MyLensFlare;
        public Image WeatherBg;
        public GameObject Rain;
        public GameObject Cloud;
        public GameObject Snow;
        public GameObject[] WeahterObj;

        public ViewObj(UIViewBase view)
        {
            BtnDevelop = view.GetCommon<IrregularButton>("BtnDevelop");
            BtnHeroInventory = view.GetCommon<IrregularButton>("BtnHeroInventory");
            BtnBookHero = view.GetCommon<IrregularButton>("BtnBookHero");
            BtnFoodProduce = view.GetCommon<IrregularButton>("BtnFoodProduce");
            BtnFarm = view.GetCommon<IrregularButton>("BtnFarm");
            BtnInventorys = view.GetCommon<IrregularButton>("BtnInventorys");

            TextPlayerName = view.GetCommon<Text>("TextPlayerName");
            LobbyScrollView = view.GetCommon<LobbyScrollView>("LobbyScrollView");
            BtnMail = view.GetCommon<Button>("BtnMail");
            BtnChangeMedal = view.GetCommon<Button>("BtnChangeMedal");

            BtnActivity = view.GetCommon<IrregularButton>("BtnActivity");
            BtnShop = view.GetCommon<IrregularButton>("BtnShop");

            BtnSystem = view.GetCommon<Button>("BtnSystem");
            BtnTreasure = view.GetCommon<Button>("BtnTreasure");
            
            ArrowLeft = view.GetCommon<DOTweenAniGroup>("ArrowLeft");
            ArrowRight = view.GetCommon<DOTweenAniGroup>("ArrowRight");

            IconMedal = view.GetCommon<Image>("IconMedal");

            TBtnRebirth = view.GetCommon<TextButton>("TBtnRebirth");

            MyLensFlare = view.GetCommon<GameObject>("MyLensFlare");
            Rain = view.GetCommon<GameObject>("Rain");
            Cloud = view.GetCommon<GameObject>("Cloud");
            Snow = view.GetCommon<GameObject>("Snow");

            WeatherBg = view.GetCommon<Image>("WeatherBg");
            // The order must match WeatherEnum: index 0 is Sun (MyLensFlare), 1 Snow, 2 Rain, 3
            // Cloud. ShowWeatherObj turns on the entry whose index equals the enum value.
            WeahterObj = new[] { MyLensFlare, Snow, Rain, Cloud };
        }
    }
    public ViewObj mViewObj;

    /// <summary>
    /// None (-1) means no weather has been chosen yet. Max (4) is a count used as the loop bound in
    /// GetRandomWeather and is never shown.
    /// </summary>
    private enum WeatherEnum
    {
        None = -1,
        Sun,
        Snow,
        Rain,
        Cloud,
        Max
    }
    /// <summary>
    /// None here means the value has not been read from PlayerPrefs yet. The ShowWeather setter
    /// loads it only in that case.
    /// </summary>
    private WeatherEnum mCurWeather = WeatherEnum.None;
    #endregion

    public bool IsLobbyOpen;
    private bool mShowWeather;

    /// <summary>
    /// Holds 0 until UpdateWeahter first reads "nextFreshWeahter" from PlayerPrefs. It is compared
    /// against curTime.ToInt_1000(), so it uses that same unit.
    /// </summary>
    private int mNextFreshWeaterTime;
    

    /// <summary>
    /// Can be set before InitPanel, so it builds the view holder itself. When true and effects are
    /// enabled, it shows the stored weather. If the stored weather is still -1, ShowWeatherObj gets
    /// None: the background turns on, all four effect objects turn off, and the color stays
    /// unchanged. When false, only the background and lens flare are turned off, and scrolling is
    /// stopped.
    /// </summary>
    public bool ShowWeather
    {
        set
        {
            if (mViewObj == null)
            {
                mViewObj = new ViewObj(gameObject.GetComponent<UIViewBase>());
            }
            mShowWeather = value;
            if (value)
            {
                if (UIRootMgr.Instance.ShowWeatherEffect)
                {
                    if (mCurWeather == WeatherEnum.None)
                    {
                        mCurWeather = (WeatherEnum)PlayerPrefs.GetInt("curWeather", -1);
                    }
                    ShowWeatherObj(mCurWeather);
                }
            }	
            else
            {
                HideWeatherObj();
            }
        }
    }

    /// <summary>
    /// Does nothing while weather effects are disabled. When the current time passes the saved
    /// reroll time, it saves a new reroll time, picks a weather different from the stored one and
    /// saves it. The result is shown only if ShowWeather was last set true, otherwise just
    /// persisted. Example: stored Rain (2) gives a random pick among Sun, Snow and Cloud.
    /// </summary>
    public void UpdateWeahter()
    {
        if (!UIRootMgr.Instance.ShowWeatherEffect)
        {
            return;
        }

        if (mNextFreshWeaterTime == 0)
        {
            mNextFreshWeaterTime = PlayerPrefs.GetInt("nextFreshWeahter", 0);
        }
        long curTime = AppTimer.CurTimeStampMsSecond;
        if (curTime.ToInt_1000() > mNextFreshWeaterTime)
        {
            mNextFreshWeaterTime = GetNextFreshWeaterTime(curTime);
            PlayerPrefs.SetInt("nextFreshWeahter", mNextFreshWeaterTime);

            mCurWeather = (WeatherEnum)PlayerPrefs.GetInt("curWeather", -1);
            mCurWeather = GetRandomWeather(mCurWeather);
            PlayerPrefs.SetInt("curWeather", (int)mCurWeather);

            if (mShowWeather)
            {
                ShowWeatherObj(mCurWeather);
            }
        }
    }
    /// <summary>
    /// Same reroll as UpdateWeahter but forced: it skips the time check, the ShowWeatherEffect
    /// check and mShowWeather, and always shows the result. mViewObj must already exist.
    /// </summary>
    public void FreshWeather(long curTime)
    {
        mNextFreshWeaterTime = GetNextFreshWeaterTime(curTime);
        PlayerPrefs.SetInt("nextFreshWeahter", mNextFreshWeaterTime);

        mCurWeather = (WeatherEnum)PlayerPrefs.GetInt("curWeather", -1);
        mCurWeather = GetRandomWeather(mCurWeather);
        PlayerPrefs.SetInt("curWeather", (int)mCurWeather);

        ShowWeatherObj(mCurWeather);
    }
 
    private void HideWeatherObj()
    {
        mViewObj.WeatherBg.gameObject.SetActive(false);
        mViewObj.MyLensFlare.SetActive(false);
        mViewObj.LobbyScrollView.ScrollView.StopMovement();
    }
    /// <summary>
    /// Activates only the effect object whose index equals the weather value, so None activates
    /// none. Sun and Cloud set the background fully transparent, while Snow and Rain give it a
    /// partly transparent tint. None or any other value leaves the color as it was.
    /// </summary>
    private void ShowWeatherObj(WeatherEnum weather)
    {
        mViewObj.WeatherBg.gameObject.SetActive(true);
        for (int i = 0; i < mViewObj.WeahterObj.Length; i++)
        {
            mViewObj.WeahterObj[i].SetActive(i == (int)weather);
        }
        switch (weather)
        {
            case WeatherEnum.Sun:
            mViewObj.WeatherBg.color = new Color(0f, 0f, 0f, 0f);
            break;
            case WeatherEnum.Snow:
            mViewObj.WeatherBg.color = new Color(1f, 1f, 1f, 0.1764706f);
                break;
            case WeatherEnum.Rain:
            mViewObj.WeatherBg.color = new Color(0.03137255f, 0.043137256f, 0.15294118f, 0.25490198f);
                break;
            case WeatherEnum.Cloud:
            mViewObj.WeatherBg.color = new Color(0f, 0f, 0f, 0f);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Collects every value from 0 up to Max-1 except the current one, then picks one with
    /// Random.Range, whose int upper bound is exclusive. The result never repeats the current
    /// weather. When current is None (-1), all four values are candidates.
    /// </summary>
    private WeatherEnum GetRandomWeather(WeatherEnum curWeather)
    {
        List<WeatherEnum> list = new List<WeatherEnum>();
        for (int i = 0, maxLen = (int)WeatherEnum.Max; i < maxLen; i++)
        {
            if (i != (int)curWeather)
            {
                list.Add((WeatherEnum)i);
            }
        }
        return list[UnityEngine.Random.Range(0, list.Count)];
    }
    /// <summary>
    /// Tries TUtility.GetOffsetTime with the app's UTC hour offset, a day offset and an hour taken
    /// from arr. It returns the first candidate later than curTime. The order of (dayDelt, hour)
    /// tried is (0,8), (0,16), (0,24), (0,8), then (1,16) and (1,24), because dayDelt becomes 1
    /// only after the i == 3 candidate fails. If none is later, the last candidate is returned.
    /// </summary>
    private int GetNextFreshWeaterTime(long curTime)
    {
        int[] arr = new[] {8, 16, 24};
        int dayDelt = 0;
        long nextFreshTime = 0L;

        for (int i = 0; i < 3 * 2; i++)
        {
            nextFreshTime = TUtility.GetOffsetTime(curTime, AppTimer.OffsetHourToUtc,dayDelt,arr[i % 3]);
            if (nextFreshTime > curTime )
            {
                break;
            }
            else 
            {
                if (i == 3)
                {
                    dayDelt = 1;
                }
            }
        }
        // Converted with ToInt_1000 so it can be compared with curTime.ToInt_1000() in
        // UpdateWeahter and stored with PlayerPrefs.SetInt.
        return nextFreshTime.ToInt_1000();
    }

    /// <summary>
    /// The order matters: Init and UpdateWeahter dereference mViewObj, so the holder is built
    /// first. The weather check runs after the panel is opened and its handlers are bound.
    /// </summary>
    public void InitPanel()
    {
        if (mViewObj == null)
        {
            mViewObj = new ViewObj(gameObject.GetComponent<UIViewBase>());
        }
        OpenPanel();
        Init();
        UpdateWeahter();
    }
    public void ResetPanel()
    {
        // Moves the scroll content's anchored position to (1,1). It needs mViewObj to exist, so it
        // must not be called before InitPanel or the ShowWeather setter.
        mViewObj.LobbyScrollView.ScrollView.content.anchoredPosition = Vector2.one;
    }

    /// <summary>
    /// Returns early if the view holder is not built yet, since this can be called before
    /// InitPanel. Each badge is cleared first and set again only if its condition holds, so a badge
    /// whose condition has ended disappears. The two numbers are per-button offsets passed to
    /// BadgeTips.
    /// </summary>
    public override void FreshBadge()
    {
        base.FreshBadge();

        if (mViewObj == null)
        {
            return;
        }

        BadgeTips.SetBadgeViewFalse(mViewObj.BtnMail.transform);
        if (PlayerPrefsBridge.Instance.MailData.IsHaveNewMail)
        {
            BadgeTips.SetBadgeView(mViewObj.BtnMail.transform, 45, 10);
        }

        BadgeTips.SetBadgeViewFalse(mViewObj.BtnActivity.transform);
        if (PlayerPrefsBridge.Instance.TrainAccessor.IsHaveWorkFinish())
        {
            BadgeTips.SetBadgeView(mViewObj.BtnActivity.transform, 117, -133);
        }

        BadgeTips.SetBadgeViewFalse(mViewObj.BtnBookHero.transform);
        if (PlayerPrefsBridge.Instance.AchieveAccessor.IsHaveAchieveCanReward())
        {
            BadgeTips.SetBadgeView(mViewObj.BtnBookHero.transform, 120, -30);
        }

        BadgeTips.SetBadgeViewFalse(mViewObj.BtnShop.transform);
        if (PlayerPrefsBridge.Instance.StoreAccessor.MysteryStore.IsNextFreshTimeArrive())
        {
            BadgeTips.SetBadgeView(mViewObj.BtnShop.transform, 120, -110);
        }

        BadgeTips.SetBadgeViewFalse(mViewObj.BtnFarm.transform);
        if (PlayerPrefsBridge.Instance.FoodProduceAccessor.IsAnyPlantCanHarvest())
        {
            BadgeTips.SetBadgeView(mViewObj.BtnFarm.transform, 140, -8);
        }
    }
    //快速刷新语言设置
    public override void FreshConstText()
    {
        // Each label comes from LangMgr by its key. Unlike FreshBadge, there is no null check
        // here, so the view holder must already exist.
        base.FreshConstText();

        mViewObj.BtnDevelop.TextBtn.text = LangMgr.GetText("新生院");
        mViewObj.BtnHeroInventory.TextBtn.text = LangMgr.GetText("精英院");
        mViewObj.BtnFoodProduce.TextBtn.text = LangMgr.GetText("厨房");
        mViewObj.BtnFarm.TextBtn.text = LangMgr.GetText("农场");
        mViewObj.BtnBookHero.TextBtn.text = LangMgr.GetText("荣誉室");
        mViewObj.BtnInventorys.TextBtn.text = LangMgr.GetText("仓库");

        mViewObj.BtnActivity.TextBtn.text = LangMgr.GetText("飞艇");
        mViewObj.BtnShop.TextBtn.text = LangMgr.GetText("商店");
    }

	// Use this for initialization
    void Init ()
    {
        // Binds each button to its handler through UIExtend.SetOnAduioClick.
        UIExtend.SetOnAduioClick(mViewObj.BtnDevelop, BtnEvt_OpenDevelop);
        UIExtend.SetOnAduioClick(mViewObj.BtnHeroInventory, BtnEvt_OpenHeroInventory);
        UIExtend.SetOnAduioClick(mViewObj.BtnFoodProduce, BtnEvt_OpenFoodProduce);
        UIExtend.SetOnAduioClick(mViewObj.BtnFarm, BtnEvt_OpenFarm);
        UIExtend.SetOnAduioClick(mViewObj.BtnChangeMedal, BtnEvt_ChangeMedal);
        UIExtend.SetOnAduioClick(mViewObj.BtnBookHero, BtnEvt_OpenCareerBook);
        UIExtend.SetOnAduioClick(mViewObj.BtnMail, BtnEvt_OpenMail);
        UIExtend.SetOnAduioClick(mViewObj.BtnSystem, BtnEvt_OpenSystem);
        UIExtend.SetOnAduioClick(mViewObj.BtnTreasure, BtnEvt_OpenTreasure);
        UIExtend.SetOnAduioClick(mViewObj.BtnActivity, BtnEvt_OpenActivity);
        UIExtend.SetOnAduioClick(mViewObj.BtnInventorys, BtnEvt_OpenInventorys);
        UIExtend.SetOnAduioClick(mViewObj.BtnShop, BtnEvt_OpenShop);

        UIExtend.SetOnAduioClick(mViewObj.TBtnRebirth, BtnEvt_Rebirth);

        // Draws the name and medal now. The snapshot handlers below redraw them when the player's
        // name or medal data changes.
        FreshPlayerName();
        FreshMedalIcon();
        PlayerPrefsBridge.Instance.RegisterSnapShotHandler(PrefsSnapShotEventType.SnapshotPlayerName, FreshPlayerName);
        PlayerPrefsBridge.Instance.RegisterSnapShotHandler(PrefsSnapShotEventType.SnapshotPlayerMedal, FreshMedalIcon);

        // Started without awaiting. The loop keeps running on its own while the countdown applies.
        RefreshRebirthAsync();
	}

    /// <summary>
    /// Waits one second before every check and repeats while IsRefreshRebirth returns true. The
    /// button is first updated one second after Init, and the loop ends the first time the check
    /// returns false.
    /// </summary>
    private async void RefreshRebirthAsync()
    {
        do
        {
            await System.Threading.Tasks.Task.Delay(1000);
        } while (IsRefreshRebirth());
    }

    /// <summary>
    /// Returns false, which ends the loop, when the view or button is gone. deltTime is the number
    /// of milliseconds since PlayerData.BirthTime, and 86400000 ms is 24 hours. Example: deltTime
    /// 3600000 (1 h) shows (86400000 - 3600000) / 1000 = 82800 seconds remaining. From 24 h on, the
    /// button is hidden and the loop stops.
    /// </summary>
    private bool IsRefreshRebirth()
    {
        if (mViewObj == null || mViewObj.TBtnRebirth == null)
        {
            return false;
        }
        long curTime = AppTimer.CurTimeStampMsSecond;
        long deltTime = curTime - PlayerPrefsBridge.Instance.PlayerData.BirthTime;
        if (deltTime < 86400000)
        {
            if (!mViewObj.TBtnRebirth.gameObject.activeSelf)
            {
                mViewObj.TBtnRebirth.gameObject.SetActive(true);
            }
            mViewObj.TBtnRebirth.TextBtn.text = TUtility.TimeSecondsToDayStr_LCD((int)((86400000 - deltTime) / 1000));
            return true;
        }

        mViewObj.TBtnRebirth.gameObject.SetActive(false);
        return false;
    }

    public void BtnEvt_Rebirth()
    {
        UIRootMgr.Instance.OpenWindow<Window_Rebirth>(WinName.Window_Rebirth, CloseUIEvent.None).OpenWindow();
    }

    public void FreshGuide()
    {
        // Only one guide step is handled per call. Step 1 takes precedence over step 17.
        if (Window_Guide.IsNeedGuide(GuideStepNum._1))
        {
            Window_Guide.CheckGuide(GuideStepNum._1, mViewObj.BtnDevelop.transform, mViewObj.BtnDevelop, BtnEvt_OpenDevelop);
        }
        else if (Window_Guide.IsNeedGuide(GuideStepNum._17))
        {
            Window_Guide.CheckGuide(GuideStepNum._17, mViewObj.BtnFoodProduce.transform, mViewObj.BtnFoodProduce, BtnEvt_OpenFoodProduce);
        }
    }
    /// <summary>
    /// Plays or pauses both arrow animation groups together.
    /// </summary>
    public void SwitchArrowAni(bool isOpen)
    {
        if (isOpen)
        {
            mViewObj.ArrowLeft.AniGroupPlay();
            mViewObj.ArrowRight.AniGroupPlay();
        }
        else
        {
            mViewObj.ArrowLeft.AniGroupPause();
            mViewObj.ArrowRight.AniGroupPause();
        }
    }

    private void FreshMedalIcon()
    {
        // Only an index above 0 replaces the icon sprite. An index of 0 or less leaves the current
        // icon as it is.
        int curMedalIdx = PlayerPrefsBridge.Instance.PlayerData.CurMedalIdx;
        CMedal medal = null;
        if (curMedalIdx > 0)
        {
            mViewObj.IconMedal.overrideSprite = CMedal.GetMedalSprite(curMedalIdx);
        }
    }
    private void FreshPlayerName()
    {
        GamePlayer player = PlayerPrefsBridge.Instance.PlayerData;
        mViewObj.TextPlayerName.text = player.Name;
    }
    private void BtnEvt_OpenActivity()
    {
        UIRootMgr.Instance.OpenWindow<Window_DailyActivity>(WinName.Window_DailyActivity, CloseUIEvent.CloseAll).OpenWindow();
    }
    /// <summary>
    /// Opens the shop at once only if the mystery store data is loaded and its next refresh time
    /// has not been reached. Otherwise it fetches the store from the server first.
    /// </summary>
    private void BtnEvt_OpenShop()
    {
        MysteryStore mystery = PlayerPrefsBridge.Instance.StoreAccessor.MysteryStore;
        if (mystery.IsInit && AppTimer.CurTimeStampMsSecond < mystery.NextFreshTime)
        {
            UIRootMgr.Instance.OpenWindow<WindowBig_Shop>(WinName.WindowBig_Shop, CloseUIEvent.CloseAll).OpenWindow();
        }
        else
        {
            // The handler is registered before the request is sent. It clears the loading flag,
            // and registering null removes it, so later PullInfo responses do not reopen the shop.
            RegisterNetCodeHandlerSym(SymmetricEnum.PullInfo, delegate (System.IO.BinaryReader ios)
            {
                UIRootMgr.Instance.IsLoading = false;
                RegisterNetCodeHandlerSym(SymmetricEnum.PullInfo, null);
                UIRootMgr.Instance.OpenWindow<WindowBig_Shop>(WinName.WindowBig_Shop, CloseUIEvent.CloseAll).OpenWindow();
            });
            GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_PullInfo(PullInfoType.MysteryStore), true);
        }
    }
    private void BtnEvt_OpenDevelop()
    {
        LobbySceneMainUIMgr.Instance.OpenHeroDevelopWindow();
    }
    private void BtnEvt_OpenHeroInventory()
    {
        // With no developed heroes, a warning box is shown and no window opens. Otherwise the
        // copied list is passed to the window.
        List<HeroItem> result = PlayerPrefsBridge.Instance.GetDevelopedHeroAllCopy();
        if (result.Count == 0)
        {
            UIRootMgr.Instance.MessageBox.ShowInfo_OnlyOk(ServerStatusCode.HERO_WARN_NO_DEVELOPED_HERO); 
            return;
        }
        UIRootMgr.Instance.OpenWindow<Window_HeroInventory>(WinName.Window_HeroInventory, CloseUIEvent.CloseAll).OpenWindow(result);
    }
    private void BtnEvt_OpenFoodProduce()
    {
        UIRootMgr.Instance.OpenWindow<Window_FoodKitchen>(WinName.Window_FoodKitchen, CloseUIEvent.CloseAll).OpenWindow();
    }
    private void BtnEvt_OpenFarm()
    {
        // The seed inventory is pulled from the server only on the first open. After that,
        // IsFoodSeedInvenInit lets the window open directly.
        if (!PlayerPrefsBridge.Instance.IsFoodSeedInvenInit)
        {
            RegisterNetCodeHandlerSym(SymmetricEnum.PullInfo, delegate (System.IO.BinaryReader ios) 
            {
                UIRootMgr.Instance.IsLoading = false;
                RegisterNetCodeHandlerSym(SymmetricEnum.PullInfo, null);
                UIRootMgr.Instance.OpenWindow<Window_FoodPlant>(WinName.Window_FoodPlant, CloseUIEvent.CloseAll).OpenWindow();
            });
            GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_PullInfo(PullInfoType.FoodSeed), true);
        }
        else
        {
            UIRootMgr.Instance.OpenWindow<Window_FoodPlant>(WinName.Window_FoodPlant, CloseUIEvent.CloseAll).OpenWindow();
        }
        
    }
    private void BtnEvt_ChangeMedal()
    {
        UIRootMgr.Instance.OpenWindow<Window_ChangeMedal>(WinName.Window_ChangeMedal, CloseUIEvent.CloseAll).OpenWindow();
    }
    private void BtnEvt_OpenInventorys()
    {
        // Same pull-then-open pattern as the farm, keyed on IsSpellBookInvenInit and
        // PullInfoType.SpellBook.
        if (!PlayerPrefsBridge.Instance.IsSpellBookInvenInit)
        {
            RegisterNetCodeHandlerSym(SymmetricEnum.PullInfo, delegate (System.IO.BinaryReader ios)
            {
                UIRootMgr.Instance.IsLoading = false;
                RegisterNetCodeHandlerSym(SymmetricEnum.PullInfo, null);
                UIRootMgr.Instance.OpenWindow<Window_Inventorys>(WinName.Window_Inventorys, CloseUIEvent.CloseAll).OpenWindow();
            });
            GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_PullInfo(PullInfoType.SpellBook), true);
        }
        else
        {
            UIRootMgr.Instance.OpenWindow<Window_Inventorys>(WinName.Window_Inventorys, CloseUIEvent.CloseAll).OpenWindow();
        }
    }
    private void BtnEvt_OpenCareerBook()
    {
        // Uses the PullInfoByAchieve channel instead of PullInfo. Within this branch the flag sent
        // is always true.
        bool isNeedPullMedalInfo = !PlayerPrefsBridge.Instance.PrestigeAccessor.IsInit;
        if (isNeedPullMedalInfo)
        {
            RegisterNetCodeHandlerSym(SymmetricEnum.PullInfoByAchieve, delegate(System.IO.BinaryReader ios)
            {
                UIRootMgr.Instance.IsLoading = false;
                RegisterNetCodeHandlerSym(SymmetricEnum.PullInfoByAchieve, null);
                UIRootMgr.Instance.OpenWindow<WindowBig_Honor>(WinName.WindowBig_Honor, CloseUIEvent.CloseAll).OpenWindow();
            });
            GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_PullInfoByAchieve(isNeedPullMedalInfo), true);
        }
        else
        {
            UIRootMgr.Instance.OpenWindow<WindowBig_Honor>(WinName.WindowBig_Honor, CloseUIEvent.CloseAll).OpenWindow();
        }
    }
    private void BtnEvt_OpenSystem()
    {
        // System and Treasure open with CloseUIEvent.None, while most feature buttons here use
        // CloseAll.
        UIRootMgr.Instance.OpenWindow<Window_System>(WinName.Window_System, CloseUIEvent.None).OpenWindow();
    }
    private void BtnEvt_OpenTreasure()
    {
        UIRootMgr.Instance.OpenWindow<Window_ItemInventorys>(WinName.Window_ItemInventorys, CloseUIEvent.None).OpenWindow();
    }
    /// <summary>
    /// Mail is pulled at most once per three minutes. After a pull response, NextPullMailTime is
    /// set to now plus 180000 ms, so opens inside that window reuse the cached list. The request
    /// includes the current mail count.
    /// </summary>
    private void BtnEvt_OpenMail()
    {
        MailAccessor accessor = PlayerPrefsBridge.Instance.MailData;
        if (AppTimer.CurTimeStampMsSecond > accessor.NextPullMailTime)
        {
            RegisterNetCodeHandlerSym(SymmetricEnum.PullInfo, delegate (System.IO.BinaryReader ios)
            {
                UIRootMgr.Instance.IsLoading = false;
                RegisterNetCodeHandlerSym(SymmetricEnum.PullInfo, null);
                UIRootMgr.Instance.OpenWindow<Window_Mail>(WinName.Window_Mail, CloseUIEvent.None).OpenWindow();
                accessor.NextPullMailTime = AppTimer.CurTimeStampMsSecond + 3 * 60 * 1000;
            });
            GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_PullInfo(PullInfoType.Mail, accessor.MailList.Count), true);
        }
        else
        {
            UIRootMgr.Instance.OpenWindow<Window_Mail>(WinName.Window_Mail, CloseUIEvent.None).OpenWindow();
        }
    }
    
   
    #region 功能跳转（新功能提示等调用）
    /// <summary>
    /// These forward to the button handlers, so code outside this panel opens a feature with the
    /// same checks and pull-first flow as a click.
    /// </summary>
    public void OpenFoodKitchen()
    {
        BtnEvt_OpenFoodProduce();
    }
    public void OpenHeroInventory()
    {
        BtnEvt_OpenHeroInventory();
    }
    public void OpenFarm()
    {
        BtnEvt_OpenFarm();
    }
    public void OpenInventorys()
    {
        BtnEvt_OpenInventorys();
    }
    public void OpenShop()
    {
        BtnEvt_OpenShop();
    }
    public void OpenHeroDevelop()
    {
        BtnEvt_OpenDevelop();
    }
    /// <summary>
    /// These open their windows directly. None of them is bound to a button in this panel.
    /// </summary>
    public void OpenWork()
    {
        UIRootMgr.Instance.OpenWindow<Window_Work>(WinName.Window_Work, CloseUIEvent.CloseAll).OpenWindow();
    }
    public void OpenExpedition()
    {
        UIRootMgr.Instance.OpenWindow<WindowBig_Expedition>(WinName.WindowBig_Expedition, CloseUIEvent.CloseAll).OpenWindow();
    }
    public void OpenTower()
    {
        UIRootMgr.Instance.OpenWindow<Window_Tower>(WinName.Window_Tower, CloseUIEvent.CloseAll).OpenWindow();
    }
    public void OpenTrainSp()
    {
        UIRootMgr.Instance.OpenWindow<WindowBig_SpTrain>(WinName.WindowBig_SpTrain, CloseUIEvent.CloseAll).OpenWindow();
    }
    #endregion
}
