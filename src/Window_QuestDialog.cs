/*
 * Runs a quest's scripted dialog one line per tap, then asks the server to start the quest's PVE
 * battle. OpenWindow stores the quest, the hero positions to send and a finish callback, then
 * registers the reply handler. Init resets the step and looks up the first developing hero to use
 * as a fallback speaker. Each tap on the mask calls NextStep, which shows the current line,
 * speaker name and portrait. Once every line has been shown, the next tap sends the enter request,
 * and the reply handler shows any drops, runs the callback and closes the window.
 */
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class Window_QuestDialog : WindowBase
{
	/// <summary>
	/// Caches the named controls; HeroImageArray holds the two portrait slots so that a dialog
	/// position of 0 or 1 selects one by index.
	/// </summary>
	public class ViewObj
	{
		public Button BtnMask;
		public RawImage RawImageHero0;
		public RawImage RawImageHero1;
		public Text TextTitle;
		public Text TextHeroName;
		public Text TextContinue;
        public RawImage[] HeroImageArray;

		public ViewObj(UIViewBase view)
		{
			BtnMask = view.GetCommon<Button>("BtnMask");
			RawImageHero0 = view.GetCommon<RawImage>("RawImageHero0");
			RawImageHero1 = view.GetCommon<RawImage>("RawImageHero1");
			TextTitle = view.GetCommon<Text>("TextTitle");
			TextHeroName = view.GetCommon<Text>("TextHeroName");
			TextContinue = view.GetCommon<Text>("TextContinue");
            HeroImageArray = new RawImage[2];
            HeroImageArray[0] = RawImageHero0;
            HeroImageArray[1] = RawImageHero1;
		}
	}

	public enum WorkPanelEnum
	{
		Work = 0,
		WorkGroup = 1,
	}

	private ViewObj mViewObj;

	private CPrestigeQuest mCurQuest;
	private int mCurStep;

    private System.Action mFinishDel;

    //send op
    private List<int> mTravelHeroPosList;
    private CBookCareer mFirstHeroBookCareer;
    private HeroItem mFirstHero;

	public Window_QuestDialog()
	{
	}

    public void OpenWindow(CPrestigeQuest quest, List<int> travelHeroPosList, Action finishDel)
	{
		// The controls are looked up only on the first open; later opens reuse them.
		if (mViewObj == null)
			mViewObj = new ViewObj(mViewBase);
		
		OpenWin();
		mCurQuest = quest;
        mFinishDel = finishDel;
        mTravelHeroPosList = travelHeroPosList;

		mViewObj.BtnMask.SetOnAduioClick(BtnEvt_Continue);

        RegisterNetCodeHandlerSym(SymmetricEnum.PrestigeQuestEnterPVE, S2C_PrestigeQuestEnterPVE);

		Init();
	}

	private void Init()
	{
		// Resetting the step here makes each open replay the dialog from its first line.
		mCurStep = 0;
		mFirstHero = null;
		mFirstHeroBookCareer = null;

        if (PlayerPrefsBridge.Instance.DevelopAccessor.DevelopHeroList.Count > 0)
        {
		    mFirstHero = PlayerPrefsBridge.Instance.GetHeroByPosInInventory(PlayerPrefsBridge.Instance.DevelopAccessor.DevelopHeroList[0]);
            if (mFirstHero != null)
            {
				mFirstHeroBookCareer = CBookCareer.Fetcher.GetCBookCareerByIdxNoCopy((int)mFirstHero.MyHero.Species, mFirstHero.GetCurCareer());
            }
        }

        // Both portraits start hidden; NextStep shows a slot only once a line is spoken from it.
        for (int i = 0; i < mViewObj.HeroImageArray.Length; i++)
        {
            mViewObj.HeroImageArray[i].gameObject.SetActive(false);
        }

		NextStep();
	}

	/// <summary>
	/// 返回是否已到最后一步
	/// </summary>
	/// <returns></returns>
	private bool NextStep()
	{
		if (mCurStep < mCurQuest.Dialog.Length)
		{
			mViewObj.TextTitle.text = mCurQuest.Dialog[mCurStep];

			//获取英雄名字
			CHero t_cHero = null;
			CBookCareer mBookCareer = null;
			if (mCurQuest.DialogHero[mCurStep] > 0)	//指定英雄
			{
				t_cHero = CHero.Fetcher.GetCHeroNoCopy(mCurQuest.DialogHero[mCurStep]);	//不要copy
				mBookCareer = CBookCareer.Fetcher.GetCBookCareerNoCopy((int)t_cHero.Species, t_cHero.CareerSort);

				mViewObj.TextHeroName.text = LangMgr.GetText(t_cHero.Name);
            }
			else  //使用第一个远征英雄
			{
			    // A DialogHero value of zero or less means the line is spoken by the first
			    // developing hero captured in Init, which may be absent.
			    mBookCareer = mFirstHeroBookCareer;
                mViewObj.TextHeroName.text = mFirstHero != null ? mFirstHero.GetHeroName(mFirstHero.HeroPos) : string.Empty;
			}

            // DialogPos picks the speaker's slot, 0 or 1. The speaker is shown in white, and the
            // other slot is greyed but stays visible if an earlier line showed it.
            int t_heroImagePos = mCurQuest.DialogPos[mCurStep];

			//获取英雄立绘(设置到引用资源堆里面)
			if (mBookCareer != null)
				mViewObj.HeroImageArray[t_heroImagePos].texture = this.GetAsset<Texture>(SharedAsset.Instance.LoadSpritePart<Texture>(mBookCareer.Pic));

            //点亮另一个
            for (int i = 0; i < mViewObj.HeroImageArray.Length; i++)
            {
                if (i == t_heroImagePos)
                {
                    mViewObj.HeroImageArray[i].gameObject.SetActive(true);
                    mViewObj.HeroImageArray[i].color = Color.white;
                }
                else
                {
                    mViewObj.HeroImageArray[i].color = Color.grey;
                }
            }

			// The step advances only after a line has been shown, so the next tap moves on to the
			// following line.
			mCurStep++;
			return false;
		}
		else
		{
			return true;
		}
	}

	private void BtnEvt_Continue()
	{
		bool ret = NextStep();
		// A true result means every line has been shown, so this tap sends the enter request
		// instead.
		if (ret == true)
		{
			BtnEvt_PrestigeQuestEnterPVE();
		}
	}

	public void BtnEvt_PrestigeQuestEnterPVE()
	{
        // Sends the hero positions that were passed to OpenWindow.
        GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_PrestigeQuestEnterPVE(mTravelHeroPosList), true);
	}

    void S2C_PrestigeQuestEnterPVE(BinaryReader ios)
    {
        var t_packet = MessageBridge.Instance.GetPacket_S2C<SymmetricPacket.S2C_PrestigeQuestEnterPVE>(SymmetricEnum.PrestigeQuestEnterPVE, ios);
        // Clears the loading state as soon as the reply arrives, before any drops are shown.
        UIRootMgr.Instance.IsLoading = false;
        if (t_packet.GoodsList.Count > 0) //有掉出东西
        {
            AchieveAccessor Achievement = PlayerPrefsBridge.Instance.AchieveAccessor;
            // The quest-finish counter is incremented inside the callback passed to
            // CheckAchieveFinish, and only when the reply lists dropped goods.
            Achievement.CheckAchieveFinish(CAchievement.ConEnum.QuestFinish, 0, () =>
                {
                    Achievement.QuestFinish += 1;
                });

            LobbySceneMainUIMgr.Instance.ShowDropInfoWithIcon(t_packet.GoodsList);
        }

        // The finish callback runs before the window closes.
        if (mFinishDel != null)
        {
            mFinishDel();
        }

		CloseWindow(CloseActionType.None);	//指定不会激活自己关闭时的特殊动作（激活背后的窗口）
    }
}
