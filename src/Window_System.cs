/*
 * Drives the settings window, which shows the player's name, ID, card time and phone binding and
 * has switches for music, sound effects, night mode, weather effects and language. OpenWindow
 * builds the ViewObj once, opens the window and then runs Init, which fills the fields from the
 * player data and hooks every button. Each switch handler flips a flag on AudioMgr or UIRootMgr
 * and then redraws a pair of indicator objects, one for off and one for on. Language buttons are
 * matched to LanguageType by their place in ListLanguageBtn.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Window_System : WindowBase
{
    /// <summary>
    /// Created on the first OpenWindow and reused on every later open, so the widget lookups run
    /// only once.
    /// </summary>
    private ViewObj mViewObj;

    public void OpenWindow()
    {
        if (mViewObj == null)
            mViewObj = new ViewObj(mViewBase);

        // Init runs after OpenWin and fills the values and click handlers again on each open.
        OpenWin();
        Init();
    }

    public override void FreshConstText()
    {
        base.FreshConstText();

         mViewObj.TextTitle.text = LangMgr.GetText("设置");
        mViewObj.TextTitleName.text = LangMgr.GetText("昵称");
        mViewObj.TextTitleID.text = LangMgr.GetText("ID");
        // These keys contain a line break between the two characters, so the label is split over
        // two lines.
        mViewObj.TextTitleVoice.text = LangMgr.GetText("声\r\n音");
        mViewObj.TextTitleLanguage.text = LangMgr.GetText("语\r\n言");
        mViewObj.TextTitleMusic.text = LangMgr.GetText("音乐");
        mViewObj.TextTitleAudio.text = LangMgr.GetText("音效");
        // The three language labels are literal, not looked up, so each button shows its own
        // language's name whatever language is active.
        mViewObj.BtnCH.TextBtn.text = "简体中文";
        mViewObj.BtnCN.TextBtn.text = "繁體中文";
        mViewObj.BtnEN.TextBtn.text = "English";
        mViewObj.TextSwitchEffect.text = LangMgr.GetText("效\r\n果");
        mViewObj.TextTitleNight.text = LangMgr.GetText("夜间");
        mViewObj.TextTitleWeather.text = LangMgr.GetText("天气");
    }

    private void Init()
    {
        mViewObj.BtnMask.SetOnClick(() =>
        {
            CloseWindow();
        });
        mViewObj.BtnClose.SetOnAduioClick(() =>
        {
            CloseWindow();
        });

        //昵称
        mViewObj.TextName.text = PlayerPrefsBridge.Instance.PlayerData.Name;
        mViewObj.BtnChangeName.SetOnAduioClick(BtnEvt_ChangeName);

        //ID
        GamePlayer player = PlayerPrefsBridge.Instance.PlayerData;
        mViewObj.TextPlayerId.text = player.PlayerIdx.ToString();
        // The card time is the VIP timestamp minus the current timestamp, passed through
        // ToInt_1000 and then formatted by GetDayHourTime.
        mViewObj.TextVipTime.text = LangMgr.GetTextFormat("月卡时间 {0}", TUtility.GetDayHourTime( (player.VipTime - AppTimer.CurTimeStampMsSecond).ToInt_1000()));

        //手机
        if (player.MobileMonth > 0)
        {
            // The label is chosen only here, when the window opens. A positive MobileMonth counts
            // as already bound.
            mViewObj.BtnBindPassport.TextBtn.text = LangMgr.GetText("解绑手机");
        }
        else
        {
            mViewObj.BtnBindPassport.TextBtn.text = LangMgr.GetText("绑定手机");
        }
        mViewObj.BtnBindPassport.SetOnAduioClick(() =>
        {
            // The lambda captures the player object, so MobileMonth is read again at click time.
            // The handler then shows an OK-only message box whatever the flag is.
            BtnEvt_BindPassport(player.MobileMonth <= 0);
        });

        //音乐音效开关
        mViewObj.Music_0.SetActive(!AudioMgr.Instance.IsMusicOn);
        mViewObj.Music_1.SetActive(AudioMgr.Instance.IsMusicOn);
        mViewObj.Audio_0.SetActive(!AudioMgr.Instance.IsAudioOn);
        mViewObj.Audio_1.SetActive(AudioMgr.Instance.IsAudioOn);

        //夜间模式
        mViewObj.Night_0.SetActive(!UIRootMgr.Instance.IsNight);
        mViewObj.Night_1.SetActive(UIRootMgr.Instance.IsNight);

        //天气效果
        mViewObj.Weather_0.SetActive(!UIRootMgr.Instance.ShowWeatherEffect);
        mViewObj.Weather_1.SetActive(UIRootMgr.Instance.ShowWeatherEffect);

        mViewObj.BtnAudio.SetOnAduioClick(BtnEvt_SwitchAudio);
        mViewObj.BtnMusic.SetOnAduioClick(BtnEvt_SwitchMusic);
        mViewObj.BtnNight.SetOnAduioClick(BtnEvt_Night);
        mViewObj.BtnWeather.SetOnAduioClick(BtnEvt_SwitchWeather);

        // Button i maps to LanguageType i + 1, so BtnCH is 1, BtnCN is 2 and BtnEN is 3. This
        // needs the enum values to follow the list order.
        for (int i = 0, length_ = mViewObj.ListLanguageBtn.Count; i < length_; i++)
        {
            // The type is copied into a local inside the loop. The lambdas would otherwise all
            // share the single loop variable i and would see its final value.
            LanguageType type = (LanguageType)(i + 1);
            mViewObj.ListLanguageBtn[i].SetOnAduioClick(() =>
            {
                BtnEvt_SwitchLanguage(type);
            });
        }

        // Sets the first look of the language buttons from the active language.
        BtnEvt_SwitchLanguage(LangMgr.LangType);
    }

    /// <summary>
    /// Restyles the buttons only. The button for the given type is disabled, tinted with disColor
    /// and given its disabled sprite, and every other button is enabled, tinted with enColor and
    /// given its highlighted sprite.
    /// </summary>
    void BtnEvt_SwitchLanguage(LanguageType type)
    {
        // The channels are byte values scaled to 0–1; for example, 17 / 255f is about 0.067.
        Color disColor = new Color(17 / 255f, 97 / 255f, 0);
        Color enColor = new Color(79 / 255f, 41 / 255f, 2 / 255f);

        for (int i = 0, length_ = mViewObj.ListLanguageBtn.Count; i < length_; i++)
        {
            LanguageType _type = (LanguageType)(i + 1);
            if (_type == type)
            {
                // Turning off the Button component stops the current language's button from taking
                // clicks until another language is selected.
                mViewObj.ListLanguageBtn[i].enabled = false;
                mViewObj.ListLanguageBtn[i].TextBtn.color = disColor;
                mViewObj.ListLanguageBtn[i].image.sprite = mViewObj.ListLanguageBtn[i].spriteState.disabledSprite;
            }
            else
            {
                mViewObj.ListLanguageBtn[i].enabled = true;
                mViewObj.ListLanguageBtn[i].TextBtn.color = enColor;
                mViewObj.ListLanguageBtn[i].image.sprite = mViewObj.ListLanguageBtn[i].spriteState.highlightedSprite;
            }
        }
    }

    void BtnEvt_BindPassport(bool isBind)
    {
        UIRootMgr.Instance.MessageBox.ShowInfo_OnlyOk("暂未开放");
    }

    void BtnEvt_ChangeName()
    {
        // Opens the rename window with CloseUIEvent.CloseAll and then starts it in
        // ChangePlayerName mode with -1 as its second argument.
        UIRootMgr.Instance.OpenWindow<Window_ChangeName>(WinName.Window_ChangeName, CloseUIEvent.CloseAll).OpenWindow(Window_ChangeName.Type.ChangePlayerName, -1);
    }

    void BtnEvt_SwitchMusic()
    {
        // The setter on AudioMgr receives the inverted flag. The indicators below read the flag
        // back afterwards, so they show whatever value the setter kept.
        AudioMgr.Instance.IsMusicOn = !AudioMgr.Instance.IsMusicOn;
        mViewObj.Music_0.SetActive(!AudioMgr.Instance.IsMusicOn);
        mViewObj.Music_1.SetActive(AudioMgr.Instance.IsMusicOn);
    }

    void BtnEvt_SwitchAudio()
    {
        AudioMgr.Instance.IsAudioOn = !AudioMgr.Instance.IsAudioOn;
        mViewObj.Audio_0.SetActive(!AudioMgr.Instance.IsAudioOn);
        mViewObj.Audio_1.SetActive(AudioMgr.Instance.IsAudioOn);
    }

    void BtnEvt_Night()
    {
        UIRootMgr.Instance.IsNight = !UIRootMgr.Instance.IsNight;
        mViewObj.Night_0.SetActive(!UIRootMgr.Instance.IsNight);
        mViewObj.Night_1.SetActive(UIRootMgr.Instance.IsNight);
        // Unlike the other switches here, night mode is also written to PlayerPrefs under
        // "IsNight" as 1 or 0.
        PlayerPrefs.SetInt("IsNight", UIRootMgr.Instance.IsNight ? 1 : 0);

        // The weather switch is hidden while night mode is on.
        mViewObj.SwWeather.SetActive(!UIRootMgr.Instance.IsNight);

        if (UIRootMgr.Instance.IsNight)
        {
            // Turning night on forces the weather effect off. Turning night off leaves weather
            // off, so the player has to turn it on again.
            UIRootMgr.Instance.ShowWeatherEffect = false;
        }

        // Redrawn after the forced change so that the weather indicators match the flag.
        mViewObj.Weather_0.SetActive(!UIRootMgr.Instance.ShowWeatherEffect);
        mViewObj.Weather_1.SetActive(UIRootMgr.Instance.ShowWeatherEffect);
    }

    void BtnEvt_SwitchWeather()
    {
        UIRootMgr.Instance.ShowWeatherEffect = !UIRootMgr.Instance.ShowWeatherEffect;
        mViewObj.Weather_0.SetActive(!UIRootMgr.Instance.ShowWeatherEffect);
        mViewObj.Weather_1.SetActive(UIRootMgr.Instance.ShowWeatherEffect);
    }

    /// <summary>
    /// Holds references to the window's widgets, each fetched by its object name from the
    /// UIViewBase.
    /// </summary>
    public class ViewObj
    {
        public Button BtnMask;
        public Text TextTitle;

        public Button BtnClose;

        //ID
        public Text TextTitleID;
        public Text TextPlayerId;

        //昵称
        public Text TextName;
        public Text TextTitleName;
        public Button BtnChangeName;
        public Text TextVipTime;

        //绑定手机
        public TextButton BtnBindPassport;

        //音乐
        public Text TextTitleVoice;
        public Text TextTitleMusic;
        public Button BtnMusic;
        public GameObject Music_0;
        public GameObject Music_1;

        //音效
        public Text TextTitleAudio;
        public Button BtnAudio;
        public GameObject Audio_0;
        public GameObject Audio_1;

        //语言
        public Text TextTitleLanguage;
        public TextButton BtnCH;
        public TextButton BtnCN;
        public TextButton BtnEN;

        //夜间模式
        public Text TextSwitchEffect;
        public Text TextTitleNight;
        public Button BtnNight;
        public Button BtnWeather;
        public GameObject Night_0;
        public GameObject Night_1;

        //天气效果
        public Text TextTitleWeather;
        public GameObject Weather_0;
        public GameObject Weather_1;

        /// <summary>
        /// The whole weather switch row, which BtnEvt_Night shows or hides.
        /// </summary>
        public GameObject SwWeather;

        /// <summary>
        /// The order of this list sets the mapping from buttons to LanguageType, so adding a
        /// language means adding its button in matching enum order.
        /// </summary>
        public List<TextButton> ListLanguageBtn;

        public ViewObj(UIViewBase view)
        {
            if (BtnMask != null)
                return;
            // Each GetCommon call finds a widget by name in the view, so these strings must match
            // the object names in the window's layout.
            BtnMask = view.GetCommon<Button>("BtnMask");
            TextTitle = view.GetCommon<Text>("TextTitle");
            BtnClose = view.GetCommon<Button>("BtnClose");

            //ID
            TextTitleID = view.GetCommon<Text>("TextTitleID");
            TextPlayerId = view.GetCommon<Text>("TextPlayerId");

            //昵称
            TextName = view.GetCommon<Text>("TextName");
            TextTitleName = view.GetCommon<Text>("TextTitleName");
            BtnChangeName = view.GetCommon<Button>("BtnChangeName");
            TextVipTime = view.GetCommon<Text>("TextVipTime");

            //绑定手机
            BtnBindPassport = view.GetCommon<TextButton>("BtnBindPassport");

            //音乐
            TextTitleVoice = view.GetCommon<Text>("TextTitleVoice");
            TextTitleMusic = view.GetCommon<Text>("TextTitleMusic");
            BtnMusic = view.GetCommon<Button>("BtnMusic");
            Music_0 = view.GetCommon<GameObject>("Music_0");
            Music_1 = view.GetCommon<GameObject>("Music_1");


            //音效
            TextTitleAudio = view.GetCommon<Text>("TextTitleAudio");
            BtnAudio = view.GetCommon<Button>("BtnAudio");
            Audio_0 = view.GetCommon<GameObject>("Audio_0");
            Audio_1 = view.GetCommon<GameObject>("Audio_1");


            //语言
            TextTitleLanguage = view.GetCommon<Text>("TextTitleLanguage");
            BtnCH = view.GetCommon<TextButton>("BtnCH");
            BtnCN = view.GetCommon<TextButton>("BtnCN");
            BtnEN = view.GetCommon<TextButton>("BtnEN");

            TextSwitchEffect = view.GetCommon<Text>("TextSwitchEffect");

            //夜间模式
            TextTitleNight = view.GetCommon<Text>("TextTitleNight");
            BtnNight = view.GetCommon<Button>("BtnNight");
            Night_0 = view.GetCommon<GameObject>("Night_0");
            Night_1 = view.GetCommon<GameObject>("Night_1");


            //天气效果
            TextTitleWeather = view.GetCommon<Text>("TextTitleWeather");
            Weather_0 = view.GetCommon<GameObject>("Weather_0");
            Weather_1 = view.GetCommon<GameObject>("Weather_1");

            SwWeather = view.GetCommon<GameObject>("SwWeather");

            BtnWeather = view.GetCommon<Button>("BtnWeather");

            // Filled from the three fields already looked up, so the list holds the same objects
            // as BtnCH, BtnCN and BtnEN.
            ListLanguageBtn = new List<TextButton>();
            ListLanguageBtn.Add(BtnCH);
            ListLanguageBtn.Add(BtnCN);
            ListLanguageBtn.Add(BtnEN);
        }
    }
}
