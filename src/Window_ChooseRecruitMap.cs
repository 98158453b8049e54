/*
 * Shows the recruit map cards and a list of species with their unlock state, and opens the hero
 * recruit window for the chosen map. OpenWindow creates the view wrapper once, and Init then fills
 * the three map cards from the map table, builds one species entry per species row and binds the
 * back button. Each map card takes its name, picture and lock state from the table, and clicking
 * it passes that map's Idx to Window_RecruitHero. Tutorial steps 2 and 3 are checked after the
 * cards are filled.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.Events;

public class Window_ChooseRecruitMap : WindowBase
{
	public class MapObj
	{
		public Button BtnPanel;
		public Text TextName;
		public GameObject LockRoot;
		public Image Pic;

		public MapObj(UIViewBase view)
		{
			BtnPanel = view.GetCommon<Button>("BtnPanel");
			TextName = view.GetCommon<Text>("TextName");
			LockRoot = view.GetCommon<GameObject>("LockRoot");
			Pic = view.GetCommon<Image>("Pic");
		}
	}

	public class SpeciesObj : SmallViewObj
	{
		public Image Frame;
		public Image BgHead;
		public Image IconHead;
		public Text TextSpeciesName;
		public Text TextLock;

		/// <summary>
		/// Skips setup when View is already set, so a reused entry keeps the components it looked
		/// up before.
		/// </summary>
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
			TextSpeciesName = view.GetCommon<Text>("TextSpeciesName");
			TextLock = view.GetCommon<Text>("TextLock");
		}

		/// <summary>
		/// The head background colour and icon come from the career row for the species type; the
		/// text shows ObtainDesc when unlocked and UnlockDesc otherwise.
		/// </summary>
		public void InitItem(CSpecies species, bool isUnLock)
		{
			CBookCareer headBg = CBookCareer.Fetcher.GetCBookCareerBySpeciesNoCopy(species.Type);
			BgHead.color = headBg.SpeciesColor.Switch16ToColor();
			IconHead.sprite = UIRootMgr.Instance.HeadIconAtlas.GetSprite(headBg.Head);
			TextSpeciesName.text = species.Name;
			if (isUnLock)
			{
				TextLock.text = species.ObtainDesc;
			}
			else
			{
				TextLock.text = species.UnlockDesc;
			}
		}
	}

	public class ViewObj
	{
		public UIViewBase Card0;
		public UIViewBase Card1;
		public UIViewBase Card2;
		public Text TextTitle;
		public GameObject Part_ItemSpecies;
		public Button BtnBack;
		public Transform RootSpeices;
		public Transform RootCard;

		public List<MapObj> MapObjList = new List<MapObj>();

		/// <summary>
		/// MapObjList holds exactly three cards, in order Card0 to Card2, which caps how many maps
		/// InitRecruitMap can show.
		/// </summary>
		public ViewObj(UIViewBase view)
		{
			Card0 = view.GetCommon<UIViewBase>("Card0");
			Card1 = view.GetCommon<UIViewBase>("Card1");
			Card2 = view.GetCommon<UIViewBase>("Card2");
			TextTitle = view.GetCommon<Text>("TextTitle");
			Part_ItemSpecies = view.GetCommon<GameObject>("Part_ItemSpecies");
			BtnBack = view.GetCommon<Button>("BtnBack");
			RootSpeices = view.GetCommon<Transform>("RootSpeices");
			RootCard = view.GetCommon<Transform>("RootCard");
			MapObjList = new List<MapObj>();
			MapObjList.Add(new MapObj(Card0));
			MapObjList.Add(new MapObj(Card1));
			MapObjList.Add(new MapObj(Card2));
		}
	}

	private ViewObj mViewObj;
	List<SpeciesObj> mSpeciesObjList = new List<SpeciesObj>();

	public Window_ChooseRecruitMap()
	{
	}

	public void OpenWindow()
	{
		if (mViewObj == null)
		{
			mViewObj = new ViewObj(mViewBase);
		}

		OpenWin();
		Init();
	}

	public override void FreshConstText()
	{
		base.FreshConstText();

		mViewObj.TextTitle.text = LangMgr.GetText("新生院");
	}

	private void Init()
	{
		InitRecruitMap();

		InitSpeciesItem();

		UIExtend.SetOnAduioClick(mViewObj.BtnBack, () =>
		{
			CloseWindow();
		});
	}

	private void InitRecruitMap()
	{
		var list = CRecruitMap.Fetcher.GetCRecruitMapAllNoCopy();
		// Loops over the cards, not the maps: with five maps only the first three appear, and with
		// two maps the third card gets the fallback text.
		for (int i = 0; i < mViewObj.MapObjList.Count; i++)
		{
			if (i < list.Count)
			{
				CRecruitMap map = list[i];
				mViewObj.MapObjList[i].TextName.text = map.Name;

				// The click lambda captures this copy, so each card opens its own map.
				int tempIdx = map.Idx;
				UIExtend.SetOnAduioClick(mViewObj.MapObjList[i].BtnPanel, () => { BtnEvt_OpenRecruitWindow(tempIdx); });
				mViewObj.MapObjList[i].Pic.overrideSprite = UIRootMgr.Instance.RecruitMapAtlas.GetSprite(map.Pic);

				// A map is locked only if it consumes something and HistoryTeamLv is below 1; e.g.
				// Consume true with HistoryTeamLv 0 shows the lock, while HistoryTeamLv 1 hides
				// it.
				bool isLocked = map.Consume && PlayerPrefsBridge.Instance.DevelopAccessor.HistoryTeamLv < 1;
				mViewObj.MapObjList[i].LockRoot.SetActive(isLocked);
			}
			else
			{
				mViewObj.MapObjList[i].TextName.text = LangMgr.GetText("获取失败");
			}
		}

		// Only one guide step is checked per call, step 2 first; step 2 is given a callback that
		// reruns this method.
		if (Window_Guide.IsNeedGuide(GuideStepNum._2))
		{
			Window_Guide.CheckGuide(GuideStepNum._2, mViewObj.RootSpeices, null,
				() => { InitRecruitMap(); });
		}
		else if (Window_Guide.IsNeedGuide(GuideStepNum._3))
		{
			Window_Guide.CheckGuide(GuideStepNum._3, mViewObj.RootCard);
		}
	}

	private void InitSpeciesItem()
	{
		var list = CSpecies.Fetcher.GetCSpeciesAllNoCopy();
		if (mSpeciesObjList == null)
		{
			mSpeciesObjList = new List<SpeciesObj>();
		}
		// Grows or reuses the pooled entries under RootSpeices so that there is one entry per
		// species row before they are filled.
		mSpeciesObjList = TAppUtility.Instance.AddViewInstantiate(mSpeciesObjList, mViewObj.Part_ItemSpecies, mViewObj.RootSpeices, list.Count);
		// Sorting by Type ascending fixes the display order: entry i shows the species with the
		// i-th smallest Type.
		list.Sort((CSpecies x, CSpecies y) => { return x.Type.CompareTo(y.Type); });
		for (int i = 0; i < list.Count; i++)
		{
			mSpeciesObjList[i].InitItem(list[i], PlayerPrefsBridge.Instance.GetSpeicesIsUnlock(list[i].Type));
		}
	}

	private void BtnEvt_OpenRecruitWindow(int mapId)
	{
		UIRootMgr.Instance
				.OpenWindow<Window_RecruitHero>(WinName.Window_RecruitHero)
				.OpenWindow(mapId);
	}
}
