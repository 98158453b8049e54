/*
 * Fills a draggable spell cursor with the spell's icon and a frame sprite chosen by its quality.
 * The Frame and Icon images are looked up on the first Init and reused afterwards. A null spell
 * leaves the current sprites unchanged.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class DragSpellItem : DragCursorItemBase
{
    public class ViewObj
    {
        public Image Frame;
        public Image Icon;

        public ViewObj(UIViewBase view)
        {
            Frame = view.GetCommon<Image>("Frame");
            Icon = view.GetCommon<Image>("Icon");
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
            mViewObj.Icon.sprite = UIRootMgr.Instance.SpellAtlas.GetSprite(spell.Icon);
            mViewObj.Frame.sprite = UIRootMgr.Instance.CommonAtlas.GetSprite(CSpell.GetSpellFrameByQuality(spell.Quality));
        }
    }
}
