/*
 * Shows the outcome card for a story event: a heading chosen by isNew (newly unlocked versus
 * completed), the event picture from the event atlas, and a "NO." line built from its sort number
 * and name. Tapping the mask closes it.
 */
using UnityEngine;
using UnityEngine.UI;

public class Window_RandomEventResult : WindowBase
{
	public class ViewObj
	{
		public GameObject Light;

		public Image Pic;

		public Text TextResult;

		public Button BtnMask;

		public Text TextSort;

		public ViewObj(UIViewBase view)
		{
			if (!(Light != null))
			{
				Light = view.GetCommon<GameObject>("Light");
				Pic = view.GetCommon<Image>("Pic");
				TextResult = view.GetCommon<Text>("TextResult");
				BtnMask = view.GetCommon<Button>("BtnMask");
				TextSort = view.GetCommon<Text>("TextSort");
			}
		}
	}

	private ViewObj mViewObj;

	public void OpenWindow(bool isNew, CBookEvent bookEvent)
	{
		if (mViewObj == null)
		{
			mViewObj = new ViewObj(mViewBase);
		}
		OpenWin();
		Init(bookEvent, isNew);
	}

	private void Init(CBookEvent bookEvent, bool isNew)
	{
		mViewObj.TextResult.text = LangMgr.GetText(isNew ? "解锁新事件" : "成功完成事件");
		mViewObj.Pic.overrideSprite = UIRootMgr.Instance.EventBookAtlas.GetSprite(bookEvent.Pic);
		// With the format string as written, Sort 3 and Name "Storm" read "NO.3 Storm".
		mViewObj.TextSort.text = LangMgr.GetTextFormat("NO.{0} {1}", bookEvent.Sort, bookEvent.Name);
		UIExtend.SetOnClick(mViewObj.BtnMask, delegate
		{
			CloseWindow(CloseActionType.None);
		});
	}
}
