/*
 * Shows one row per work entry, lets the player send heroes on a work and end running ones, and
 * redraws the rows when the server replies. OpenPanel registers handlers for the work start and
 * finish replies and then calls Fresh. Fresh rebuilds every row from the CWork config and
 * TrainAccessor.WorkMap, giving each row one of three states: locked, ready to start, or running.
 * FreshTime runs at the end of Fresh and on every 30th frame from Update, and rewrites the time
 * text, progress bar and button label of the running rows. BtnEvt_SelectHero stores the chosen
 * work id, opens Window_WorkSelectHero and hands it SelectHeroSuccess as the callback; that
 * callback sends the start request for the stored id.
 */
using System.Collections.Generic;
using System.IO;
using static SymmetricPacket;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System;
using System.Linq;


public class Panel_Work : SubPanel
{
	#region 定义变量

	/// <summary>
	/// Created on the first OpenPanel; Fresh reads it, so OpenPanel must run before Fresh.
	/// </summary>
	private ViewObj mViewObj;

	/// <summary>
	/// Set by BtnEvt_SelectHero and read later by SelectHeroSuccess, because the selection window's
	/// callback returns only the hero list and not the work id.
	/// </summary>
	private int mCurWorkId;

	public class ViewObj
	{
		public GameObject Part_WorkItem;

		public Transform Content;

		public Button BtnQA;

		public ViewObj(UIViewBase view)
		{
			Part_WorkItem = view.GetCommon<GameObject>("Part_WorkItem");
			Content = view.GetCommon<Transform>("Content");
			BtnQA = view.GetCommon<Button>("BtnQA");
		}
	}

	public class WorkItemSmallObj : SmallViewObj
	{
		public Text TextName;
		public Text TextTitleTime;
		public Text TextGroupAddition;
		public Text TextTime;
		public Text TextHeroNum;
		public TextButton TBtnWorkFinish;
		public Text TextIncome;
		public NumProgressBar Progress;

		/// <summary>
		/// The CWork Idx shown by this row; FreshTime uses it to find the row's running entry in
		/// WorkMap.
		/// </summary>
		public int WorkIdx;

		public override void Init(UIViewBase view)
		{
			if (View != null)
				return;
			base.Init(view);

			TextName = view.GetCommon<Text>("TextName");
			TextTitleTime = view.GetCommon<Text>("TextTitleTime");
			TextGroupAddition = view.GetCommon<Text>("TextGroupAddition");
			TextTime = view.GetCommon<Text>("TextTime");
			TextHeroNum = view.GetCommon<Text>("TextHeroNum");
			TBtnWorkFinish = view.GetCommon<TextButton>("TBtnWorkFinish");
			TextIncome = view.GetCommon<Text>("TextIncome");
			Progress = view.GetCommon<NumProgressBar>("Progress");
		} 
	}

	/// <summary>
	/// Pooled row views, one per CWork; AddViewInstantiate takes the current list and returns the
	/// list to keep.
	/// </summary>
	private List<WorkItemSmallObj> mWorkItemObjList = new List<WorkItemSmallObj>();

	#endregion

	#region 功能方法

	public void OpenPanel()
	{
		if (mViewObj == null)
		{
			mViewObj = new ViewObj(GetComponent<UIViewBase>());
		}

		base.OpenPanel();

		RegisterNetCodeHandlerSym(SymmetricEnum.WorkFinish, S2C_WorkFinish);
		RegisterNetCodeHandlerSym(SymmetricEnum.WorkStart, S2C_WorkStart);
		Fresh();
	}

	private void Fresh()
	{
		mViewObj.BtnQA.SetOnAduioClick(()=>{
			UIRootMgr.Instance.Introduce.ShowIntroduce("desc_work");
		});

		//计算实际任务数:
		//1.判断解锁条件
		//2.判断该任务是否已经足够把学员全部打完
		List<CWork> cworks = CWork.Fetcher.GetAllCWorkNoCopy();//避免标记迭代修改
		// Row count equals cworks.Count, so index workIndex addresses the same work in both lists.
		mWorkItemObjList = TAppUtility.Instance.AddViewInstantiate(mWorkItemObjList, mViewObj.Part_WorkItem, mViewObj.Content, cworks.Count, true);
		CWork tempData = null;
		PlayerWorkElem workElem;
		WorkItemSmallObj workItemSmall;
		TrainAccessor trainAccessor = PlayerPrefsBridge.Instance.TrainAccessor;
		// TotalWorkTime is in milliseconds; integer division gives whole hours rounded down, e.g.
		// 5,400,000 ms becomes 1 hour.
		int totalWorkHour = (int)(trainAccessor.TotalWorkTime / 3600000);

		for (int workIndex = 0; workIndex < cworks.Count; workIndex++)
		{
			tempData = cworks[workIndex];
			workItemSmall = mWorkItemObjList[workIndex];
			workItemSmall.WorkIdx = tempData.Idx;

			//显示位置基本信息
			workItemSmall.TextName.text = LangMgr.GetText(tempData.Name);
			workItemSmall.TextIncome.text = LangMgr.GetTextFormat("基础收益：{0}金币/分钟", tempData.Reward);
			// workElem stays null when this work is not running, which selects the "can start"
			// branch below.
			trainAccessor.WorkMap.TryGetValue(tempData.Idx, out workElem);

			// Condition is the accumulated work time in ms needed to unlock this work.
			if (tempData.Condition > PlayerPrefsBridge.Instance.TrainAccessor.TotalWorkTime)
			{
				//未解锁
				workItemSmall.TextTitleTime.text = LangMgr.GetText("最大巡演时间：");
				workItemSmall.TextTime.text = LangMgr.GetTextFormat("{0}小时", tempData.Time / 3600000f);
				workItemSmall.TextHeroNum.gameObject.SetActive(false);
				workItemSmall.TextGroupAddition.gameObject.SetActive(false);
				workItemSmall.Progress.gameObject.SetActive(true);
				workItemSmall.TBtnWorkFinish.gameObject.SetActive(false);
				// Clamped to at least 1 so the progress division never divides by zero; e.g.
				// Condition 7,200,000 with 1 hour worked gives progress 0.5 and text 1/2.
				int requireHour = Mathf.Max(1, tempData.Condition / 3600000);
				workItemSmall.Progress.Fresh((float)totalWorkHour / requireHour, LangMgr.GetTextFormat("累计巡演：{0}/{1}小时", totalWorkHour, requireHour), LangMgr.GetText("解锁进度："));
			}
			else
			{
				workItemSmall.TBtnWorkFinish.gameObject.SetActive(true);
				// A per-iteration copy: tempData is declared outside the loop, so a lambda
				// capturing it would see the last work once the loop ends.
				int tempWorkId = tempData.Idx;

				if (workElem == null)
				{
					// 可以开始任务
					workItemSmall.TextTitleTime.text = LangMgr.GetText("最大巡演时间：");
					workItemSmall.TextTime.text = LangMgr.GetTextFormat("{0}小时", tempData.Time / 3600000f);
					workItemSmall.TextHeroNum.text = LangMgr.GetTextFormat("需求学员:{0}", tempData.PetNumber);
					workItemSmall.TextHeroNum.gameObject.SetActive(true);
					workItemSmall.TextGroupAddition.gameObject.SetActive(false);
					workItemSmall.Progress.gameObject.SetActive(false);
					workItemSmall.TBtnWorkFinish.TextBtn.text = LangMgr.GetText("选择学员");
					workItemSmall.TBtnWorkFinish.SetOnAduioClick(() =>
					{
						BtnEvt_SelectHero(tempWorkId);
					});
				}
				else
				{
					// Running state; TextTime, the progress value and the button label are filled
					// in afterwards by FreshTime.
					workItemSmall.TBtnWorkFinish.SetOnAduioClick(() =>
					{
						BtnEvt_FinishWork(tempWorkId);
					});
					workItemSmall.TextTitleTime.text = LangMgr.GetText("巡演时间：");
					Dictionary<int, int> careerNumMap = workElem.GetCareerNumMap();
					// Finds the group that matches the career counts of the dispatched heroes; it
					// can be null, which is checked before use.
					CWorkGroup tempWorkGroup = CWorkGroup.Fetcher.GetWorkGroupByCareerNoCopy(tempData, careerNumMap);

					bool isActOpenNow = false;
					if (tempWorkGroup != null)
					{
						// The group bonus is shown only once that group is unlocked for this
						// work's Sort.
						isActOpenNow = trainAccessor.IsWorkGroupUnLock(tempData.Sort, tempWorkGroup.BinaryFlag);
					}

					if (isActOpenNow)
					{
						workItemSmall.TextGroupAddition.gameObject.SetActive(true);
						workItemSmall.TextGroupAddition.text = LangMgr.GetTextFormat("组合加成：{0}金币/分钟", tempData.Reward * GameConstUtils.num_work_group_gold_addition.ToFloat_10000());
						workItemSmall.Progress.gameObject.SetActive(false);

						workItemSmall.TextHeroNum.gameObject.SetActive(false);
					}
					else
					{
						workItemSmall.TextGroupAddition.gameObject.SetActive(false);
						workItemSmall.TextHeroNum.gameObject.SetActive(false);
						workItemSmall.Progress.gameObject.SetActive(true);
						// Only the bar's label is set here; FreshTime supplies its value and time
						// text.
						workItemSmall.Progress.m_NameText.text = LangMgr.GetText("发现组合：");
					}
				}
			}
		}

		// Fills the time fields at once instead of waiting for Update's next 30th frame.
		FreshTime();
	}

	private void Update()
	{
		// Limits the countdown refresh to every 30th rendered frame.
		if (Time.frameCount % 30 == 0)
		{
			FreshTime();
		}
	}

	/// <summary>
	/// 刷新任务剩余时间
	/// </summary>
	void FreshTime()
	{
		// Rows with no running entry are skipped and keep the texts Fresh gave them.
		for (int i = 0; i < mWorkItemObjList.Count; i++)
		{
			PlayerWorkElem element;
			PlayerPrefsBridge.Instance.TrainAccessor.WorkMap.TryGetValue(mWorkItemObjList[i].WorkIdx, out element);
			if (element != null)
			{
				CWork tempWork = CWork.Fetcher.GetCWorkNoCopy(element.WorkIdx);
				if (tempWork == null)
				{
					continue;
				}

				// Elapsed ms since start; when it is not positive, for example when the start time
				// is ahead of the local clock, the time text is left unchanged.
				long length = AppTimer.CurTimeStampMsSecond - element.StartTime;
				if (length > 0)
				{
					// tempWork.Time is the maximum duration; for elapsed times below it, elapsed
					// seconds are shown, e.g. 90,500 ms shows 90 seconds.
					if (length >= tempWork.Time)
					{
						mWorkItemObjList[i].TextTime.text = LangMgr.GetText("巡演已完成");
					}
					else
					{
						mWorkItemObjList[i].TextTime.text = TUtility.TimeSecondsToDayStr_LCD((int)(length / 1000));
					}
				}

				// Remaining ms until GroupTime; e.g. GroupTime 3,600,000 with 900,000 elapsed
				// leaves 2,700,000, so the bar shows 0.25 and a 2700-second countdown.
				long length2 = tempWork.GroupTime - (AppTimer.CurTimeStampMsSecond - element.StartTime);
				if (length2 > 0)
				{
					// The same remaining-time test decides in BtnEvt_FinishWork whether the player
					// must confirm an early end.
					mWorkItemObjList[i].TBtnWorkFinish.TextBtn.text = "结束";
					mWorkItemObjList[i].Progress.Fresh((float)(AppTimer.CurTimeStampMsSecond - element.StartTime) / tempWork.GroupTime, TUtility.TimeSecondsToDayStr_LCD((int)(length2 / 1000)));
				}
				else
				{
					mWorkItemObjList[i].TBtnWorkFinish.TextBtn.text = "完成";
					mWorkItemObjList[i].Progress.Fresh(1, "00:00:00");
				}
			}
		}
	}

	/// <summary>
	/// Offers only heroes that are on no running work and whose level is at least
	/// max_team_level_up, and caps the selection at the work's PetNumber.
	/// </summary>
	private void BtnEvt_SelectHero(int workId)
	{
		mCurWorkId = workId;

		List<HeroItem> allList = PlayerPrefsBridge.Instance.GetHeroAllListNoCopy();

		HashSet<int> alreadyInHeroSet = new HashSet<int>();
		// HeroList holds HeroPos values; the set is the union over all running works.
		foreach (var element in PlayerPrefsBridge.Instance.TrainAccessor.WorkMap)
		{
			for (int i = 0; i < element.Value.HeroList.Count; i++)
			{
				int heroPos = element.Value.HeroList[i];
				if (!alreadyInHeroSet.Contains(heroPos))
				{
					alreadyInHeroSet.Add(heroPos);
				}
			}
		}

		// Walks backwards so that RemoveAt does not shift entries that have not been checked yet.
		for (int i = allList.Count - 1; i >= 0; i--)
		{
			if (alreadyInHeroSet.Contains(allList[i].HeroPos))
			{
				allList.RemoveAt(i);
			}
			else if (allList[i].CurLevel < GameConstUtils.max_team_level_up)
			{
				//X级以下不能派遣探索
				allList.RemoveAt(i);
			}
		}

		CWork cwork = CWork.Fetcher.GetCWorkNoCopy(workId);
		UIRootMgr.Instance.OpenWindow<Window_WorkSelectHero>(WinName.Window_WorkSelectHero,CloseUIEvent.None)
		.OpenWindow(allList, cwork.PetNumber, SelectHeroSuccess);
	}

	/// <summary>
	/// Before GroupTime has passed, asks for confirmation and then sends the finish request with
	/// true; otherwise sends it with false at once.
	/// </summary>
	private void BtnEvt_FinishWork(int workId)
	{
		PlayerWorkElem tempWorkElem;
		PlayerPrefsBridge.Instance.TrainAccessor.WorkMap.TryGetValue(workId, out tempWorkElem);
		if (tempWorkElem == null)
		{
			TDebug.Log("没有打工项");
			return;
		}

		CWork tempWork = CWork.Fetcher.GetCWorkNoCopy(tempWorkElem.WorkIdx);
		long length2 = tempWork.GroupTime - (AppTimer.CurTimeStampMsSecond - tempWorkElem.StartTime);
		if (length2 > 0)
		{//提前结束
			System.Action OkBtnEvent = () =>
			{
				GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_WorkFinish(tempWork.Idx, true), true);
			};

			UIRootMgr.Instance.MessageBox.ShowInfo_HaveCancel(
				LangMgr.GetText("时间尚未到,直接结束无组合奖励,确定直接结束吗?"),
				OkBtnEvent
			);
		}
		else
		{
			GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_WorkFinish(tempWork.Idx, false), true);
		}
	}

	/// <summary>
	/// Callback from Window_WorkSelectHero; the object is the List&lt;int&gt; of HeroPos values
	/// built in its BtnEvt_StartWork.
	/// </summary>
	public void SelectHeroSuccess(object workHeroListObj)
	{
		List<int> workHeroList = (List<int>)workHeroListObj;
		GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_WorkStart(mCurWorkId, workHeroList), true);
	}

	#endregion

	#region 服务器消息

	void S2C_WorkStart(BinaryReader ios)
	{
		// Closes the selection window if it is still open, then rebuilds the rows so the started
		// work shows as running.
		UIRootMgr.Instance.IsLoading = false;
		var windowSelectHero = UIRootMgr.Instance.GetOpenWindow<Window_WorkSelectHero>(WinName.Window_WorkSelectHero);
		if (windowSelectHero != null)
		{
			windowSelectHero.CloseWindow(CloseActionType.None);
		}
		Fresh();
	}

	private void S2C_WorkFinish(BinaryReader ios)
	{
		UIRootMgr.Instance.IsLoading = false;
		// Parses the finish reply from the reader and shows the dropped goods.
		SymmetricPacket.S2C_WorkFinish packet = MessageBridge.Instance.GetPacket_S2C<SymmetricPacket.S2C_WorkFinish>(SymmetricEnum.WorkFinish, ios);
		LobbySceneMainUIMgr.Instance.ShowDropInfoWithIcon(packet.GoodsList);

		//解锁组合:
		if (packet.UnlockWorkGroup > 0)
		{
			UIRootMgr.Instance.OpenWindow<Window_UnlcokWorkGroup>(WinName.Window_UnlcokWorkGroup, CloseUIEvent.None)
				.OpenWindow(packet.UnlockWorkGroup);
		}

		// Rebuilds the rows so the finished work returns to its startable state.
		Fresh();
	}

	#endregion
}
