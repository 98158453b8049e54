/*
 * Pops up a description panel whose background is sized to fit the text and placed beside a given
 * RectTransform. Init must run before ShowIntroduce, because it builds the view wrapper that
 * ShowIntroduce reads, and tapping the mask only deactivates the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class Window_GoodsIntroduce : MonoBehaviour
{
	private Window_GoodsIntroduce.ViewObj mViewObj;

	private float mOffsetX = 2f;

	private float mOffsetY = 30f;

	public void Init()
	{
		if (this.mViewObj == null)
		{
			this.mViewObj = new Window_GoodsIntroduce.ViewObj(base.GetComponent<UIViewBase>());
		}
		UIExtend.SetOnClick(this.mViewObj.BtnMask, new UnityEngine.Events.UnityAction(this.CloseIntroduce));
	}

	public void CloseIntroduce()
	{
		base.gameObject.SetActive(false);
	}

	public void ShowIntroduce(string msg, RectTransform posTransform, Vector2 offsetV2, float width = 375f)
	{
		base.gameObject.SetActive(true);
		this.mViewObj.TextDesc.text = msg;
		// Height is the text's preferred height plus mOffsetY: 120 + 30 gives 150.
		this.mViewObj.Bg.sizeDelta = new Vector2(width, this.mViewObj.TextDesc.preferredHeight + this.mOffsetY);
		Vector2 vector = ClassExtensionUtils.SwitchToSameFatherTransPos(posTransform, this.mViewObj.Bg);
		// The panel flips to the left of the target if its right edge would pass half the screen
		// width. With a 1920 screen (limit 960), x 700, offset 10 and width 375, the edge is 1085,
		// so x becomes 700 - 375 - 10 = 315.
		if (vector.x + offsetV2.x + width > (float)Screen.width / 2f)
		{
			this.mViewObj.Bg.anchoredPosition = new Vector2(vector.x - width - offsetV2.x, vector.y + offsetV2.y);
		}
		else
		{
			this.mViewObj.Bg.anchoredPosition = new Vector2(vector.x + offsetV2.x, vector.y + offsetV2.y);
		}
	}

	public class ViewObj
	{
		public Button BtnMask;

		public RectTransform Bg;

		public Text TextDesc;

		public ViewObj(UIViewBase view)
		{
			this.BtnMask = view.GetCommon<Button>("BtnMask");
			this.Bg = view.GetCommon<RectTransform>("Bg");
			this.TextDesc = view.GetCommon<Text>("TextDesc");
		}
	}
}
