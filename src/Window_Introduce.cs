/*
 * Shows a text popup whose background grows to fit its text. Init caches the view parts and wires
 * the mask button to hide the object. ShowIntroduce (text looked up by key) or ShowMsg (raw text)
 * then activate it, set the text and resize the background. Init must run first, since both show
 * methods use the cached view.
 */
using UnityEngine;
using UnityEngine.UI;

public class Window_Introduce : MonoBehaviour
{
    public class ViewObj
    {
        public Button BtnMask;
        public RectTransform Bg;
        public Text TextDesc;

        public ViewObj(UIViewBase view)
        {
            BtnMask = view.GetCommon<Button>("BtnMask");
            Bg = view.GetCommon<RectTransform>("Bg");
            TextDesc = view.GetCommon<Text>("TextDesc");
        }
    }

    ViewObj mViewObj;
    float mOffsetX = 2;
    /// <summary>
    /// Padding added to the text's preferred height: text 100 units tall gives a background 159
    /// tall, with the width kept.
    /// </summary>
    float mOffsetY = 59;

    public void Init()
    {
		if (mViewObj == null)
		{
			mViewObj = new ViewObj(GetComponent<UIViewBase>());
		}
        mViewObj.BtnMask.SetOnClick(CloseIntroduce);
    }

    public void CloseIntroduce()
    {
        gameObject.SetActive(false);
    }

    public void ShowIntroduce(string strKey)
    {
        gameObject.SetActive(true);
        string desc = CLobbyDialogue.GetDescStr(strKey);
        mViewObj.TextDesc.text = desc;
        mViewObj.Bg.sizeDelta = new Vector2(mViewObj.Bg.sizeDelta.x, mViewObj.TextDesc.preferredHeight + mOffsetY);
    }

    public void ShowMsg(string msg)
    {
        gameObject.SetActive(true);
        mViewObj.TextDesc.text = msg;
        mViewObj.Bg.sizeDelta = new Vector2(mViewObj.Bg.sizeDelta.x, mViewObj.TextDesc.preferredHeight + mOffsetY);
    }

}
