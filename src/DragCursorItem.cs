/*
 * Drag cursor that shows either a hero portrait with level, species colour and frame, or a bare
 * icon. The child widgets are looked up once, on the first Init call, and reused afterwards.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using DG.Tweening;

public class DragCursorItem : DragCursorItemBase {
    private ViewObj mViewObj;

    /// <summary>
    /// With a null book only the level text changes. The icon, colour, frame, and the visibility of
    /// Bg, Frame and text keep whatever an earlier call set, so after the icon overload hides them
    /// they stay hidden.
    /// </summary>
    public void Init(HeroItem hero, CBookCareer book)//如果 book传入null 就是没有item图框的单位头像
    {
        if (mViewObj == null)
            mViewObj = new ViewObj(gameObject.GetComponent<UIViewBase>());

        mViewObj.TextNum.text = LangMgr.GetTextFormat("{0}级", hero.CurLevel);//等级

        if (book != null)
        {
            mViewObj.TextNum.gameObject.SetActive(true);
            mViewObj.Bg.gameObject.SetActive(true);
            mViewObj.Frame.gameObject.SetActive(true);
            mViewObj.Bg.color = TUtility.Switch16ToColor(book.SpeciesColor);
            // Frame and head sprites come from two different atlases, looked up by the names
            // stored on the book.
            mViewObj.Frame.sprite = UIRootMgr.Instance.CommonAtlas.GetSprite(book.HeadFrame);
            mViewObj.IconItem.sprite = UIRootMgr.Instance.HeadIconAtlas.GetSprite(book.Head);
        }
    }

    public void Init(Sprite icon)
    {
        if (mViewObj == null)
            mViewObj = new ViewObj(gameObject.GetComponent<UIViewBase>());
        mViewObj.IconItem.sprite = icon;
        mViewObj.TextNum.gameObject.SetActive(false);
        mViewObj.Bg.gameObject.SetActive(false);
        mViewObj.Frame.gameObject.SetActive(false);
    }
    
    /// <summary>
    /// Finds the prefab's Frame, Bg, IconItem and TextNum widgets by child name through UIViewBase.
    /// </summary>
    public class ViewObj
    {
        public Image Frame;
        public Image Bg;
        public Image IconItem;
        public Text TextNum;

        public ViewObj(UIViewBase view)
        {
            Frame = view.GetCommon<Image>("Frame");
            Bg = view.GetCommon<Image>("Bg");
            IconItem = view.GetCommon<Image>("IconItem");
            TextNum = view.GetCommon<Text>("TextNum");
        }
    }    
}
