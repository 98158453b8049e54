/*
 * Pops up the name and description of one spell, food or food-fruit config, looked up by idx, and
 * closes when the mask button is clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class Panel_ItemDesc : SubPanel
{
    public enum DescType
    {
        Spell,
        Food,
        FoodFruit,
    }

    public class ViewObj
    {
        public Button BtnMask;
        public Image Icon;
        public Image Quality;

        public Text TextName;
        public Text TextDesc;

        public ViewObj(UIViewBase view)
        {
            BtnMask = view.GetCommon<Button>("BtnMask");
            Icon = view.GetCommon<Image>("Icon");
            Quality = view.GetCommon<Image>("Quality");
            TextName = view.GetCommon<Text>("TextName");
            TextDesc = view.GetCommon<Text>("TextDesc");
        }
    }

    private ViewObj mViewObj;

    public Panel_ItemDesc() { }

    /// <summary>
    /// The widget cache is built on first open, and the mask click is bound before the content is
    /// filled.
    /// </summary>
    public void OpenPanel(SpritePrefab spritePrefab, DescType type, int idx)
    {
        if (mViewObj == null)
        {
            mViewObj = new ViewObj(gameObject.GetComponent<UIViewBase>());
        }

        this.OpenPanel();
        mViewObj.BtnMask.SetOnClick(this.ClosePanel);

        this.Init(spritePrefab, type, idx);
    }

    /// <summary>
    /// If the config lookup returns null, the fields keep their previous text. Only the Food case
    /// sets Icon, from the given spritePrefab; the other cases leave the icon as it was, and
    /// Quality is not set here.
    /// </summary>
    private void Init(SpritePrefab spritePrefab, DescType type, int idx)
    {
        switch (type)
        {
            case DescType.Spell:
                {
                    CSpell cfg = CSpell.Fetcher.GetCSpellNoCopy(idx);
                    if (cfg != null)
                    {
                        mViewObj.TextName.text = LangMgr.GetText(cfg.Name);
                        // Four ideographic spaces (U+3000) indent the first line of the spell
                        // description.
                        mViewObj.TextDesc.text = LangMgr.GetTextFormat("\u3000\u3000\u3000\u3000{0}", LangMgr.GetText(cfg.Desc));
                    }
                }
                break;
            case DescType.Food:
                {
                    CFood cfg = CFood.Fetcher.GetCFoodByNoCopy(idx);
                    if (cfg != null)
                    {
                        mViewObj.Icon.sprite = spritePrefab.GetSprite(cfg.Icon);
                        mViewObj.TextName.text = LangMgr.GetText(cfg.Name);
                        mViewObj.TextDesc.text = LangMgr.GetText(cfg.Desc);
                    }
                }
                break;
            case DescType.FoodFruit:
                {
                    CFoodFruit cfg = CFoodFruit.Fetcher.GetCFoodFruitNoCopy(idx);
                    if (cfg != null)
                    {
                        mViewObj.TextName.text = LangMgr.GetText(cfg.Name);
                        mViewObj.TextDesc.text = LangMgr.GetText(cfg.Desc);
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Only defers to the base close.
    /// </summary>
    public override void ClosePanel()
    {
        base.ClosePanel();
    }
}
