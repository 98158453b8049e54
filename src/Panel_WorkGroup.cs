/*
 * Shows one tab per work type and, for the selected tab, the list of work groups with the ones the
 * player has unlocked. Init builds a tab for each CWork; each tab's click calls BtnEvt_SwitchTab
 * with its index and Sort, and Init opens the first tab itself. BtnEvt_SwitchTab loads that Sort's
 * group config and the unlock value stored in TrainAccessor.WorkUnlock. Unlocked rows list their
 * name and career requirements, and locked rows show only their number.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class Panel_WorkGroup : SubPanel
{
	#region ==变量定义==

	ViewObj mViewObj;
	int mCurSelectIndex = 0;
	public class ViewObj
	{
		public GameObject Part_WorkGroupItem;
		public GameObject Part_TBtnWorkGroup;
		public Transform TabBtnRoot;
		public Transform Content;
		public ScrollRect ScrollView;

		public ViewObj(UIViewBase view)
		{
			Part_WorkGroupItem = view.GetCommon<GameObject>("Part_WorkGroupItem");
			Part_TBtnWorkGroup = view.GetCommon<GameObject>("Part_TBtnWorkGroup");
			TabBtnRoot = view.GetCommon<Transform>("TabBtnRoot");
			Content = view.GetCommon<Transform>("Content");
			ScrollView = view.GetCommon<ScrollRect>("ScrollView");
		}
	}

	public class TabBtnSmallObj : SmallViewObj
	{
		public TextButton TBtnWorkType;

		public override void Init(UIViewBase view)
		{
			if (View != null)
				return;
			base.Init(view);

			TBtnWorkType = view.GetCommon<TextButton>("TBtnWorkType");
		}
	}

	public class GroupItemSmallObj : SmallViewObj
	{
        public Text TextSort;
        public Text TextCondition;
        public GameObject Null;
		public GameObject Bg;
		public override void Init(UIViewBase view)
		{
			if (View != null)
				return;
			base.Init(view);
            TextSort = view.GetCommon<Text>("TextSort");
            TextCondition = view.GetCommon<Text>("TextCondition");
			Null = view.GetCommon<GameObject>("Null");
			Bg = view.GetCommon<GameObject>("Bg");
		}
	}

	List<TabBtnSmallObj> mTabBtnObjList = new List<TabBtnSmallObj>();
	/// <summary>
	/// The tab buttons in order, handed to SelectTabBtn to mark the selected index; Init rebuilds
	/// this list.
	/// </summary>
	List<TextButton> mTabBtnList = new List<TextButton>();
	List<GroupItemSmallObj> mGroupItemList = new List<GroupItemSmallObj>();
	#endregion

	#region ==方法定义==

	/// <summary>
	/// Requires at least one CWork: allWork[0] throws on an empty list.
	/// </summary>
	public void Init()
	{
		if (mViewObj == null)
		{
			mViewObj = new ViewObj(GetComponent<UIViewBase>());
		}

		OpenPanel();

		List<CWork> allWork = CWork.Fetcher.GetAllCWorkNoCopy();
		mTabBtnObjList = TAppUtility.Instance.AddViewInstantiate(mTabBtnObjList, mViewObj.Part_TBtnWorkGroup, mViewObj.TabBtnRoot, allWork.Count, true);
		mTabBtnList = new List<TextButton>();
		for (int i = 0; i < allWork.Count; i++)
		{
			mTabBtnObjList[i].TBtnWorkType.TextBtn.text = allWork[i].Name;
			int tempSort = allWork[i].Sort;
			// Per-iteration copies, so each tab's lambda keeps its own index and Sort instead of
			// the shared loop variable.
			int tempIndex = i;
			mTabBtnObjList[i].TBtnWorkType.SetOnAduioClick(() =>
			{
				BtnEvt_SwitchTab(tempIndex, tempSort);
			});
			mTabBtnList.Add(mTabBtnObjList[i].TBtnWorkType);
		}

		BtnEvt_SwitchTab(0, allWork[0].Sort);
	}

	private void BtnEvt_SwitchTab(int selectIndex, int workSort)
	{
		//显示对应组合
		List<CWorkGroup> workGroup = CWorkGroup.Fetcher.GetCWorkGroupListNoCopy(workSort);

		//实例化
		mGroupItemList = TAppUtility.Instance.AddViewInstantiate(mGroupItemList, mViewObj.Part_WorkGroupItem, mViewObj.Content, workGroup.Count, true);

		// Stays 0 when this Sort has no entry, which makes every group test as locked.
		long workUnlockValue = 0;
		PlayerPrefsBridge.Instance.TrainAccessor.WorkUnlock.TryGetValue(workSort, out workUnlockValue);

		{//刷新信息
			for (int i = 0; i < workGroup.Count; i++)
			{
				CWorkGroup tempGroup = workGroup[i];

				// Tests the group's BinaryFlag against the stored unlock value; Panel_Work checks
				// the same flag through IsWorkGroupUnLock.
				bool isGroupUnlock = workUnlockValue.IsTrueInLayer(workGroup[i].BinaryFlag);
				mGroupItemList[i].Null.gameObject.SetActive(!isGroupUnlock);
				mGroupItemList[i].Bg.SetActive(isGroupUnlock);
				if (isGroupUnlock)
				{
					StringBuilder stringBuilder = new StringBuilder();
					for (int j = 0; j < tempGroup.Group.Length; j++)
					{
						// Group and Number are parallel arrays, so Number must be at least as long
						// as Group; each pair gives one line, such as a career name × 2.
						stringBuilder.Append(string.Format("{0}×{1}\n", CCareer.GetCareerNameByType(tempGroup.Group[j]), tempGroup.Number[j]));
					}
					// Drops the final newline; this needs Group to be non-empty, because
					// Remove(-1, 1) throws.
					stringBuilder.Remove(stringBuilder.Length - 1, 1);

					mGroupItemList[i].TextSort.text = LangMgr.GetTextFormat("NO.{0} {1}", i + 1, tempGroup.Name);
					mGroupItemList[i].TextCondition.text = stringBuilder.ToString();
				}
				else
				{
					mGroupItemList[i].TextSort.text = LangMgr.GetTextFormat("NO.{0}", i + 1);
				}
			}
		}

		mCurSelectIndex = selectIndex;
		TAppUtility.Instance.SelectTabBtn(mTabBtnList, selectIndex);

		//刷新滚动条
		mViewObj.ScrollView.verticalNormalizedPosition = 1;
	}

	#endregion
}
