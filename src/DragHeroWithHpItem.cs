/*
 * Drag cursor that shows a hero portrait, a level label and an hp bar. Unlike DragCursorItem, it
 * never hides the frame, background or text.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using DG.Tweening;

public class DragHeroWithHpItem : DragCursorItemBase {
    private ViewObj mViewObj;

    public void Init(HeroItem hero, CBookCareer book, int hp)//如果 book传入null 就是没有item图框的单位头像
    {
        if (mViewObj == null)
            mViewObj = new ViewObj(gameObject.GetComponent<UIViewBase>());
        // hp is converted with ToFloat_10000 before it fills the bar, and both label strings are
        // passed empty.
        mViewObj.Hp.Fresh(hp.ToFloat_10000(), string.Empty, string.Empty);
        mViewObj.TextLevel.text = LangMgr.GetTextFormat("{0}级", hero.CurLevel);//等级
        // With a null book, the colour and sprites from any earlier call stay in place, since
        // nothing here resets them.
        if (book != null)
        {
            mViewObj.Bg.color = TUtility.Switch16ToColor(book.SpeciesColor);
            mViewObj.Frame.sprite = UIRootMgr.Instance.CommonAtlas.GetSprite(book.HeadFrame);
            mViewObj.IconItem.sprite = UIRootMgr.Instance.HeadIconAtlas.GetSprite(book.Head);
        }
    }

    /// <summary>
    /// Widget lookups by child name, built on the first Init call and reused after that.
    /// </summary>
    public class ViewObj
    {
        public Image Frame;
        public Image Bg;
        public Image IconItem;
        public NumProgressBar Hp;
        public Text TextLevel;

        public ViewObj(UIViewBase view)
        {
            Frame = view.GetCommon<Image>("Frame");
            Bg = view.GetCommon<Image>("Bg");
            IconItem = view.GetCommon<Image>("IconItem");
            Hp = view.GetCommon<NumProgressBar>("Hp");
            TextLevel = view.GetCommon<Text>("TextLevel");
        }
    }    
}
