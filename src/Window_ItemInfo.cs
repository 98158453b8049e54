/*
 * Popup that shows the name and description of a spell, food or fruit food looked up by index,
 * then sizes its background to the text. Init must be called before ShowItemInfo, since it builds
 * the cached view and wires the mask button to hide the popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class Window_ItemInfo : MonoBehaviour {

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
        public RectTransform Bg;

        public ViewObj(UIViewBase view)
        {
            BtnMask = view.GetCommon<Button>("BtnMask");
            Icon = view.GetCommon<Image>("Icon");
            Quality = view.GetCommon<Image>("Quality");
            TextName = view.GetCommon<Text>("TextName");
            TextDesc = view.GetCommon<Text>("TextDesc");
            Bg = view.GetCommon<RectTransform>("Bg");
        }
    }

    ViewObj mViewObj;

    public void ShowItemInfo(DescType type,int idx)
    {
        switch (type)
        {
            case DescType.Spell:
                CSpell spellItemInfo = CSpell.Fetcher.GetCSpellNoCopy(idx);
                // If a lookup returns null, the name and description keep whatever an earlier call
                // set, but the background is still resized.
                if (spellItemInfo != null)
                {
                    mViewObj.TextName.text = LangMgr.GetText(spellItemInfo.Name);
                    // The spell description is placed after leading full-width spaces in the
                    // format. The other types pass their description through plain GetText.
                    mViewObj.TextDesc.text = LangMgr.GetTextFormat("　　　　{0}", spellItemInfo.Desc);
                }
                break;
            case DescType.Food:
                CFood foodItemInfo = CFood.Fetcher.GetCFoodByNoCopy(idx);
                if (foodItemInfo != null)
                {
                    mViewObj.TextName.text = LangMgr.GetText(foodItemInfo.Name);
                    mViewObj.TextDesc.text = LangMgr.GetText(foodItemInfo.Desc);
                }
                break;
            case DescType.FoodFruit:
                CFoodFruit fruitFoodItemInfo = CFoodFruit.Fetcher.GetCFoodFruitNoCopy(idx);
                if (fruitFoodItemInfo != null)
                {
                    mViewObj.TextName.text = LangMgr.GetText(fruitFoodItemInfo.Name);
                    mViewObj.TextDesc.text = LangMgr.GetText(fruitFoodItemInfo.Desc);
                }
                break;
        }

        // Height is 112 plus the description's preferred height, so 40 gives 152. The width is
        // kept.
        mViewObj.Bg.sizeDelta = new Vector2(mViewObj.Bg.sizeDelta.x,112 + mViewObj.TextDesc.preferredHeight);
    }

    public void Init()
    {
        if (mViewObj == null)
        {
            mViewObj = new ViewObj(gameObject.GetComponent<UIViewBase>());
        }
        mViewObj.BtnMask.SetOnClick(CloseWindow);
    }

    void CloseWindow()
    {
        gameObject.SetActive(false);
    }
}
