/*
 * Plays a scripted dialogue one line per tap: each step shows the text, the speaker's name and the
 * speaker's portrait in one of two slots, tinting that slot white and the other grey. The dialog,
 * hero and slot arrays are read in parallel by step, so heros and heroPosArray need at least as
 * many entries as dialogs. After the last line, the next tap runs the finish callback and closes
 * the window.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class Window_HeroDialog : WindowBase
{
	private Window_HeroDialog.ViewObj mViewObj;

	private string[] mDialogs = new string[0];

	private int[] mHeros = new int[0];

	private int[] mHeroPosArray = new int[0];

	/// <summary>
	/// Index of the next line to show; NextStep advances it only after showing a line.
	/// </summary>
	private int mCurStep;

	private Action mFinishDel;

	public void OpenWindow(string[] dialogs, int[] heros, int[] heroPosArray, Action finishDel)
	{
		if (this.mViewObj == null)
		{
			this.mViewObj = new Window_HeroDialog.ViewObj(this.mViewBase);
		}
		this.OpenWin();
		this.mDialogs = dialogs;
		this.mHeros = heros;
		this.mHeroPosArray = heroPosArray;
		this.mFinishDel = finishDel;
		this.Init();
	}

	public override void FreshInfo()
	{
		base.FreshInfo();
	}

	private void Init()
	{
		this.mCurStep = 0;
		UIExtend.SetOnAduioClick(this.mViewObj.BtnMask, new UnityEngine.Events.UnityAction(this.BtnEvt_Continue));
		for (int i = 0; i < this.mViewObj.HeroImageArray.Length; i++)
		{
			this.mViewObj.HeroImageArray[i].gameObject.SetActive(false);
		}
		// The first line is shown right away; with no dialogs nothing is shown, and the first tap
		// then finishes and closes.
		this.NextStep();
	}

	/// <summary>
	/// Returns true once every line has been shown, which tells BtnEvt_Continue to finish.
	/// </summary>
	private bool NextStep()
	{
		if (this.mCurStep < this.mDialogs.Length)
		{
			this.mViewObj.TextTitle.text = this.mDialogs[this.mCurStep];
			CBookCareer cbookCareer;
			string heroName = string.Empty;
			// Values below 10 are indexes into DevelopHeroList, resolved to an inventory hero with
			// its current career and name; 10 and above are looked up as CHero ids. For example, 2
			// uses DevelopHeroList[2].
			if (this.mHeros[this.mCurStep] < 10)
			{
				int inventoryPos = PlayerPrefsBridge.Instance.DevelopAccessor.DevelopHeroList[this.mHeros[this.mCurStep]];
				HeroItem heroByPosInInventory = PlayerPrefsBridge.Instance.GetHeroByPosInInventory(inventoryPos);
				cbookCareer = CBookCareer.Fetcher.GetCBookCareerByIdxNoCopy((int)heroByPosInInventory.MyHero.Species, heroByPosInInventory.GetCurCareer());
				heroName = heroByPosInInventory.GetHeroName(inventoryPos);
			}
			else
			{
				CHero cheroNoCopy = CHero.Fetcher.GetCHeroNoCopy(this.mHeros[this.mCurStep]);
				cbookCareer = CBookCareer.Fetcher.GetCBookCareerNoCopy((int)cheroNoCopy.Species, cheroNoCopy.CareerSort);
				heroName = cheroNoCopy.Name;
			}
			this.mViewObj.TextHeroName.text = LangMgr.GetText(heroName);
			// Must be 0 or 1, because HeroImageArray has two slots.
			int imagePos = this.mHeroPosArray[this.mCurStep];
			this.mViewObj.HeroImageArray[imagePos].texture = base.GetAsset<Texture>(SharedAsset.Instance.LoadSpritePart<Texture>(cbookCareer.Pic));
			// Only the speaker's slot is activated; the other keeps its state, so a hero who spoke
			// earlier stays visible but grey, and a slot not yet used stays hidden after Init.
			for (int i = 0; i < this.mViewObj.HeroImageArray.Length; i++)
			{
				if (i == imagePos)
				{
					this.mViewObj.HeroImageArray[i].gameObject.SetActive(true);
					this.mViewObj.HeroImageArray[i].color = Color.white;
				}
				else
				{
					this.mViewObj.HeroImageArray[i].color = Color.grey;
				}
			}
			this.mCurStep++;
			return false;
		}
		return true;
	}

	private void BtnEvt_Continue()
	{
		bool flag = this.NextStep();
		if (flag)
		{
			if (this.mFinishDel != null)
			{
				// The callback runs before CloseWindow, and only when one was given.
				this.mFinishDel();
			}
			base.CloseWindow(CloseActionType.None);
		}
	}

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
			this.BtnMask = view.GetCommon<Button>("BtnMask");
			this.RawImageHero0 = view.GetCommon<RawImage>("RawImageHero0");
			this.RawImageHero1 = view.GetCommon<RawImage>("RawImageHero1");
			this.TextTitle = view.GetCommon<Text>("TextTitle");
			this.TextHeroName = view.GetCommon<Text>("TextHeroName");
			this.TextContinue = view.GetCommon<Text>("TextContinue");
			// Fixed at two slots, matching the two hero images found in the view.
			this.HeroImageArray = new RawImage[2];
			this.HeroImageArray[0] = this.RawImageHero0;
			this.HeroImageArray[1] = this.RawImageHero1;
		}
	}
}
