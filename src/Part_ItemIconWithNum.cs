/*
 * Shows a drop as an icon plus an amount prefixed with ×, and resizes the cell to fit; Init must
 * run first to cache the controls.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>掉落道具包含数量</summary>
public class Part_ItemIconWithNum
{
    public Image Icon;
    public Text TextNum;

    public UIViewBase View;
    public void Init(UIViewBase view)
    {
        View = view;
        Icon = view.GetCommon<Image>("Icon");
        TextNum = view.GetCommon<Text>("TextNum");     
    }

    public void InitItem(GoodsDrop drop)
    {
        if (drop == null)
        {
            return;
        }
        TextNum.text = string.Format("×{0}", TUtility.GetLargerNumStr(drop.Amount));
        int qualityLevel = 0;
        //查找道具以及图标
        Icon.sprite = TUtility.TryGetLootSprite(drop.MyType, drop.GoodsIdx, out qualityLevel);
        Icon.SetNativeSize();
        // The width is a fixed 50 plus the text's preferred width, so a preferred width of 30
        // gives an 80 by 57 cell.
        View.GetComponent<RectTransform>().sizeDelta = new Vector2(50+TextNum.preferredWidth, 57);
    }

    
}
