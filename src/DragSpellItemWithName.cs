/*
 * Fills a draggable spell cursor with the spell's name, a quality-based frame and its icon. The
 * first Init caches the Frame, Icon and TextName children, and each later call with a non-null
 * spell sets all three. The icon goes to overrideSprite, so the Image's base sprite is left
 * unchanged.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class DragSpellItemWithName : DragCursorItemBase
{
    public class ViewObj
    {
        public Image Frame;
        public Image Icon;
        public Text TextName;
        public ViewObj(UIViewBase view)
        {
            Frame = view.GetCommon<Image>("Frame");
            Icon = view.GetCommon<Image>("Icon");
            TextName = view.GetCommon<Text>("TextName");
        }
    }
    private ViewObj mViewObj;

    public void Init(CSpell spell)
    {
        if (mViewObj == null)
        {
            mViewObj = new ViewObj(gameObject.GetComponent<UIViewBase>());
        }
        if (spell != null)
        {
            mViewObj.TextName.text = spell.Name;
            mViewObj.Frame.sprite = UIRootMgr.Instance.CommonAtlas.GetSprite(CSpell.GetSpellFrameByQuality(spell.Quality));
            mViewObj.Icon.overrideSprite = UIRootMgr.Instance.SpellAtlas.GetSprite(spell.Icon);
        }
    }
}
