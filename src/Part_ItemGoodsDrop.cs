/*
 * Fills a drop item cell. Init caches the icon, the amount text and the frame button from the
 * view. InitItem then shows the abbreviated amount, the loot sprite, and a frame sprite chosen by
 * the quality that the sprite lookup reports; a null drop leaves the cell unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>掉落道具</summary>
public class Part_ItemGoodsDrop
{
    public Image Icon;
    public Text TextNum;
    public Button BtnFrame;

    public UIViewBase View;
    public void Init(UIViewBase view)
    {
        View = view;
        Icon = view.GetCommon<Image>("Icon");
        TextNum = view.GetCommon<Text>("TextNum");
        BtnFrame = view.GetCommon<Button>("BtnFrame");
    }

    public void InitItem(GoodsDrop drop)
    {
        if (drop == null)
        {
            return;
        }
        TextNum.text = TUtility.GetLargerNumStr(drop.Amount);
        int qualityLevel = 0;
        //查找道具以及图标
        Icon.sprite = TUtility.TryGetLootSprite(drop.MyType,drop.GoodsIdx,out qualityLevel);
        //设置品质框
        BtnFrame.image.sprite = UIRootMgr.Instance.CommonAtlas.GetSprite(CItem.GetFrameByQuality(qualityLevel));
    }
}
