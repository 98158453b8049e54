/*
 * Shows one attribute bonus as an icon and a value; clicking the icon opens a description looked
 * up by the key desc_prom_ followed by the numeric PromType, anchored to the icon.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;


[System.Serializable]
public class Part_ItemPromNum : SmallViewObj
{
    public Button BtnIcon;
    public Text TextNum;
    
    public override void Init(UIViewBase view)
    {
        if (View != null)
        {
            return;
        }
        base.Init(view);
        BtnIcon = view.GetCommon<Button>("BtnIcon");
        TextNum = view.GetCommon<Text>("TextNum");
    }

    /// <summary>
    /// Rebinds the click each call, so a reused item always describes its latest PromType.
    /// </summary>
    public void InitItem(PromType promType, int promValue)
    {
        BtnIcon.image.overrideSprite = UIRootMgr.Instance.SpellAtlas.GetSprite(promType.GetPromIcon());
        TextNum.text = TUtility.TryGetValOfAttr(promType, promValue);
        UIExtend.SetOnAduioClick(BtnIcon, () => { BtnEvt_OpenPromDesc(promType); });
    }

    public void BtnEvt_OpenPromDesc(PromType promType)
    {
        string str = CLobbyDialogue.GetDescStr(string.Format("desc_prom_{0}", ((int)promType)));
        RectTransform trans = BtnIcon.GetComponent<RectTransform>();
        UIRootMgr.Instance.GoodsIntroduce.ShowIntroduce(str, trans, Vector2.zero, 375f);
    }
}
