/*
 * Lobby screen that offers two daily activities, Expedition and Work, as rows built from one
 * template. Init fills both rows, connects each Enter button to BtnEvt_OpenRaceWindow and sets a
 * badge on the Work row when a work result is ready. Entering Expedition may first pull expedition
 * data from the server; OpenExpedition then picks the next window based on the remaining attempts
 * and the stored heroes. The Back button returns to the main lobby.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections.Generic;
using UnityEngine.UI;

public class Window_DailyActivity : global::WindowBase
{
	#region 结构

	/// <summary>
	/// The enum values 0 and 1 match the row positions, because Init casts the loop index to this
	/// type.
	/// </summary>
	public enum ActivityType
	{
        Expedition,
        Work,
	}
	public class RaceObj : SmallViewObj
	{
		public Text TextName;
		public Text TextDesc;
		public TextButton BtnEnter;
		public Image Pic;
		public override void Init( UIViewBase view )
		{
			if ( View != null )
			{
				return;
			}
			base.Init( view );
            TextName = View.GetCommon<Text>("TextName");
            TextDesc = View.GetCommon<Text>("TextDesc");
            BtnEnter = View.GetCommon<TextButton>("BtnEnter");
			Pic = View.GetCommon<Image>("Pic");
		}
		/// <summary>
		/// Sets the row's picture, title and description for the given activity. Any value other
		/// than these two leaves the row unchanged.
		/// </summary>
		public void InitItem( ActivityType type )
        {
            if(type == ActivityType.Expedition)
            {
                Pic.overrideSprite = UIRootMgr.Instance.CommonAtlas.GetSprite("icon_expedition");
                TextName.text = LangMgr.GetText("远征");

                TextDesc.text = CLobbyDialogue.GetDescStr("desc_expedition_reward");
            }
            else if(type == ActivityType.Work)
            {
                Pic.overrideSprite = UIRootMgr.Instance.CommonAtlas.GetSprite("icon_work");
                TextName.text = LangMgr.GetText("巡演");

                TextDesc.text = CLobbyDialogue.GetDescStr("desc_work_reward");
            }
        }
    }
    public class ViewObj
    {
        public GameObject Part_ItemDailyActivity;
        public TextureButton BtnTitle;
		public Transform Content;
        public UnityEngine.UI.Button BtnBack;
        public ViewObj(UIViewBase view)
        {
            Part_ItemDailyActivity = view.GetCommon<GameObject>("Part_ItemDailyActivity");
            BtnTitle = view.GetCommon<TextureButton>("BtnTitle");
            Content =  view.GetCommon<Transform>("Content");
            BtnBack = view.GetCommon<Button>("BtnBack");
        }


    }
    #endregion
    private ViewObj mViewObj;
	private List<RaceObj> mRaceObjList = new List<RaceObj>();
	public void OpenWindow()
    {
        if (mViewObj == null)
        {
            mViewObj = new ViewObj(mViewBase);
        }
        OpenWin();
        Init();
    }
    /// <summary>
    /// The title button has a separate text for its enabled and disabled states, so both get the
    /// same translated label.
    /// </summary>
    public override void FreshConstText()
    {
        base.FreshConstText();
        mViewObj.BtnTitle.TextDisable.text = LangMgr.GetText("飞艇");
        mViewObj.BtnTitle.TextEnable.text = LangMgr.GetText("飞艇");
    }
    private void Init()
    {
        UIExtend.SetOnAduioClick(mViewObj.BtnBack, () => {
            LobbySceneMainUIMgr.Instance.TurnToMainLobby();
        });

        if (mRaceObjList == null)
        {
            mRaceObjList = new List<RaceObj>();
        }
        mRaceObjList = TAppUtility.Instance.AddViewInstantiate<RaceObj>(mRaceObjList, mViewObj.Part_ItemDailyActivity, mViewObj.Content, 2);
        // The loop runs exactly twice, so it relies on AddViewInstantiate returning at least two
        // rows.
        for(int i = 0; i < 2; i++)
        {
            // raceType is declared inside the loop, so each button handler keeps its own activity
            // value instead of the last one.
            ActivityType raceType = (ActivityType)i;
            mRaceObjList[i].InitItem(raceType);
            UIExtend.SetOnAduioClick(mRaceObjList[i].BtnEnter, () => {
                BtnEvt_OpenRaceWindow(raceType);
            });
            //巡演
            if (raceType == ActivityType.Work)
            {
                // The badge is cleared first, so reopening the window removes a badge once no work
                // result is ready.
                BadgeTips.SetBadgeViewFalse(mRaceObjList[i].BtnEnter.transform);
                if (PlayerPrefsBridge.Instance.TrainAccessor.IsHaveWorkFinish())
                {
                    BadgeTips.SetBadgeView(mRaceObjList[i].BtnEnter.transform, 60, 15);
                }
            }
        }
    }
    private void BtnEvt_OpenRaceWindow(ActivityType type)
	{
        switch(type)
        {
            case ActivityType.Expedition:
                BtnEvt_OpenExpedition();
                break;
            case ActivityType.Work:
                OpenWork();
                break;
        }
    }
    private void OpenWork()
    {
        Window_Work win = UIRootMgr.Instance.OpenWindow<Window_Work>(WinName.Window_Work, CloseUIEvent.CloseAll);
        win.OpenWindow();
    }
    private void BtnEvt_OpenExpedition()
    {
        ExpeditionAccessor acc = PlayerPrefsBridge.Instance.ExpeditionAccessor;
        // Expedition data is pulled again when it has never been loaded or when the current
        // millisecond timestamp is past NextFreshTime. Otherwise the cached data is used.
        if (!acc.IsInit || AppTimer.CurTimeStampMsSecond > acc.NextFreshTime)
        {
            GameClient.Instance.RegisterNetCodeHandlerSym(SymmetricEnum.PullExpedition, delegate (System.IO.BinaryReader ios) {
                UIRootMgr.Instance.IsLoading = false;
                // The handler unregisters itself after the first reply, so later PullExpedition
                // replies do not open the window again.
                GameClient.Instance.RegisterNetCodeHandlerSym(SymmetricEnum.PullExpedition, null);
                OpenExpedition();
            });
            GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_PullExpedition(), true);
        }
        else
        {
            OpenExpedition();
        }
    }
    private void OpenExpedition()
    {
        ExpeditionAccessor acc = PlayerPrefsBridge.Instance.ExpeditionAccessor;
        // When the attempts are used up, a status message is shown. The method stops only if
        // ShowStatus returns true; otherwise it goes on to open a window.
        if (acc.ExpediteNum >= GameConstUtils.num_expedition_challenge)
        {
            if (UIRootMgr.Instance.MessageBox.ShowStatus("今日远征次数已用完"))
            {
                return;
            }
        }
        // With heroes already stored, the expedition window opens. Without them,
        // Window_ExpeditionFormat opens instead.
        if (acc.HeroDic.Count > 0)
        {
            Window_Expedition win = UIRootMgr.Instance.OpenWindow<Window_Expedition>(WinName.Window_Expedition, CloseUIEvent.CloseAll);
            win.OpenWindow();
        }
        else
        {
            Window_ExpeditionFormat win = UIRootMgr.Instance.OpenWindow<Window_ExpeditionFormat>(WinName.Window_ExpeditionFormat, CloseUIEvent.CloseAll);
            win.OpenWindow();
        }
    }
}
