/*
 * Shows the food book: catalogue foods are split into four type tabs, each entry is marked
 * unlocked or locked from the player's food record, and the tab shows a count of unlocked entries.
 * OpenWindow creates the view wrapper once, opens the window and runs Init. Init parses the saved
 * FoodBinary string as a base-10 big integer, loads and sorts the catalogue once, binds the tabs
 * and opens the first tab. A tab click filters the cached list by type and fills reused item views
 * through InitFoodBook and InitBookItemObj. Each entry's detail button opens Window_BookFoodDetial
 * for that food.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Window_FoodBook : WindowBase
{
    /// <summary>
    /// Per-entry view. Init binds the widgets only once, returning early when View is already set.
    /// It groups the three attribute slots into parallel lists, so slot i's container, icon and
    /// number share one index.
    /// </summary>
    public class ItemObj : SmallViewObj
    {
        public Image Bg0;

        public Image Bg1;

        public Image Bg2;

        public Text TextName;

        public Image Item;

        public Image Icon;

        public GameObject FoodAtt0;

        public GameObject FoodAtt1;

        public GameObject FoodAtt2;

        public Text TextDesc;

        public TextButton BtnDetial;

        public List<Image> FoodAttIconList = new List<Image>();

        public List<Text> FoodAttNumList = new List<Text>();

        public List<GameObject> FoodAttObjList = new List<GameObject>();

        public Image Icon0;

        public Text TextNum0;

        public Image Icon1;

        public Text TextNum1;

        public Image Icon2;

        public Text TextNum2;

        public ItemObj()
        {
        }

        public override void Init(UIViewBase view)
        {
            if (base.View != null)
            {
                return;
            }
            base.Init(view);
            this.Bg0 = view.GetCommon<Image>("Bg0");
            this.Bg1 = view.GetCommon<Image>("Bg1");
            this.Bg2 = view.GetCommon<Image>("Bg2");
            this.TextName = view.GetCommon<Text>("TextName");
            this.Item = view.GetCommon<Image>("Item");
            this.Icon = view.GetCommon<Image>("Icon");
            this.FoodAtt0 = view.GetCommon<GameObject>("FoodAtt0");
            this.FoodAtt1 = view.GetCommon<GameObject>("FoodAtt1");
            this.FoodAtt2 = view.GetCommon<GameObject>("FoodAtt2");
            this.TextDesc = view.GetCommon<Text>("TextDesc");
            this.BtnDetial = view.GetCommon<TextButton>("BtnDetial");
            this.Icon0 = view.GetCommon<Image>("Icon0");
            this.TextNum0 = view.GetCommon<Text>("TextNum0");
            this.Icon1 = view.GetCommon<Image>("Icon1");
            this.TextNum1 = view.GetCommon<Text>("TextNum1");
            this.Icon2 = view.GetCommon<Image>("Icon2");
            this.TextNum2 = view.GetCommon<Text>("TextNum2");
            this.FoodAttIconList = new List<Image>
            {
                this.Icon0,
                this.Icon1,
                this.Icon2
            };
            this.FoodAttNumList = new List<Text>
            {
                this.TextNum0,
                this.TextNum1,
                this.TextNum2
            };
            this.FoodAttObjList = new List<GameObject>
            {
                this.FoodAtt0,
                this.FoodAtt1,
                this.FoodAtt2
            };
        }
    }

    public class ViewObj
    {
        public GameObject Part_ItemFoodBook;

        public ScrollRect ScrollView;

        public TextButton BtnType0;

        public TextButton BtnType1;

        public TextButton BtnType2;

        public TextButton BtnType3;

        public List<TextButton> BtnTypeList = new List<TextButton>();

        public Text TextTitleNum;

        public Text TextNum;

        public MGridLayoutGroup Content;

        public ViewObj(UIViewBase view)
        {
            if (this.Part_ItemFoodBook != null)
            {
                return;
            }
            this.Part_ItemFoodBook = view.GetCommon<GameObject>("Part_ItemFoodBook");
            this.ScrollView = view.GetCommon<ScrollRect>("ScrollView");
            this.BtnType0 = view.GetCommon<TextButton>("BtnType0");
            this.BtnType1 = view.GetCommon<TextButton>("BtnType1");
            this.BtnType2 = view.GetCommon<TextButton>("BtnType2");
            this.BtnType3 = view.GetCommon<TextButton>("BtnType3");
            this.TextTitleNum = view.GetCommon<Text>("TextTitleNum");
            this.TextNum = view.GetCommon<Text>("TextNum");
            this.Content = view.GetCommon<MGridLayoutGroup>("Content");
            this.BtnTypeList = new List<TextButton>
            {
                this.BtnType0,
                this.BtnType1,
                this.BtnType2,
                this.BtnType3
            };
        }
    }

    private Window_FoodBook.ViewObj mViewObj;

    /// <summary>
    /// Parsed again on every Init, so reopening reflects the player's current record.
    /// </summary>
    private TBigInteger mFoodBinary;

    /// <summary>
    /// Item views kept across tab switches and reused for whichever tab is shown.
    /// </summary>
    private List<Window_FoodBook.ItemObj> mItemObjs = new List<Window_FoodBook.ItemObj>();

    /// <summary>
    /// Full catalogue ordered by Order. It is loaded only while the list is empty, so it loads once
    /// per window instance.
    /// </summary>
    private List<CBookFood> mBookFoodList = new List<CBookFood>();

    public Window_FoodBook()
    {
    }

    public void OpenWindow()
    {
        if (this.mViewObj == null)
        {
            this.mViewObj = new Window_FoodBook.ViewObj(this.mViewBase);
        }
        this.OpenWin();
        this.Init();
    }

    public override void FreshConstText()
    {
        this.mViewObj.BtnType0.TextBtn.text = LangMgr.GetText("绿色");
        this.mViewObj.BtnType1.TextBtn.text = LangMgr.GetText("蓝色");
        this.mViewObj.BtnType2.TextBtn.text = LangMgr.GetText("紫色");
        this.mViewObj.BtnType3.TextBtn.text = LangMgr.GetText("橙色");
        this.mViewObj.TextTitleNum.text = LangMgr.GetText("已烹饪食物种类：");
        base.FreshConstText();
    }

    private void Init()
    {
        this.mFoodBinary = new TBigInteger(PlayerPrefsBridge.Instance.AchieveAccessor.FoodBinary, 10);
        if (this.mBookFoodList.Count <= 0)
        {
            this.mBookFoodList = CBookFood.Fetcher.GetCBookFoodAllNoCopy();
            // Sorts ascending by the Order field.
            this.mBookFoodList.SortStable((CBookFood x, CBookFood y) => x.Order.CompareTo(y.Order));
        }
        // Each tab gets its own copied index; tab i is bound to the filter for type i + 1.
        for (int i = 0; i < this.mViewObj.BtnTypeList.Count; i++)
        {
            int index = i;
            this.mViewObj.BtnTypeList[i].SetOnAduioClick(delegate
            {
                this.BtnEvt_InitFoodBook(index);
            });
        }
        this.BtnEvt_InitFoodBook(0);
    }

    private void BtnEvt_InitFoodBook(int index)
    {
        TAppUtility.Instance.SelectTabBtn(this.mViewObj.BtnTypeList, index);
        List<CBookFood> list = new List<CBookFood>();
        for (int i = 0; i < this.mBookFoodList.Count; i++)
        {
            // Tab indices start at 0 while Type starts at 1, so tab 0 lists Type 1 and tab 3 lists
            // Type 4; foods with any other Type appear in no tab.
            if (this.mBookFoodList[i].Type == index + 1)
            {
                list.Add(this.mBookFoodList[i]);
            }
        }
        this.InitFoodBook(list);
    }

    private void InitFoodBook(List<CBookFood> bookFoods)
    {
        if (this.mItemObjs == null)
        {
            this.mItemObjs = new List<Window_FoodBook.ItemObj>();
        }
        // The returned list must hold at least bookFoods.Count views, because entries are indexed
        // by i below. An empty tab skips the loop and shows 0/0.
        this.mItemObjs = TAppUtility.Instance.AddViewInstantiate<Window_FoodBook.ItemObj>(this.mItemObjs, this.mViewObj.Part_ItemFoodBook, this.mViewObj.Content, bookFoods.Count, true);
        int num = 0;
        for (int i = 0; i < bookFoods.Count; i++)
        {
            // FoodSort selects what is tested in mFoodBinary, and each hit is counted; for
            // example, 3 unlocked foods out of 5 shows 3/5.
            if (ClassExtensionUtils.IsTrueInLayer(this.mFoodBinary, bookFoods[i].FoodSort))
            {
                num++;
                this.InitBookItemObj(this.mItemObjs[i], bookFoods[i], true);
            }
            else
            {
                this.InitBookItemObj(this.mItemObjs[i], bookFoods[i], false);
            }
        }
        this.mViewObj.TextNum.text = string.Format("{0}/{1}", num, bookFoods.Count);
    }

    /// <summary>
    /// Fills one entry. isUnlock switches only the three background sprites; the name, frame, icon
    /// and attributes are shown either way.
    /// </summary>
    private void InitBookItemObj(Window_FoodBook.ItemObj obj, CBookFood bookFood, bool isUnlock)
    {
        obj.TextName.text = bookFood.Name;
        obj.TextDesc.text = LangMgr.GetText("属性值每达到100点可提升1点对应属性");
        SpritePrefab commonAtlas = UIRootMgr.Instance.CommonAtlas;
        // The frame sprite is chosen from the food's Quality through CFood.GetFrameByQuality.
        obj.Item.overrideSprite = commonAtlas.GetSprite(CFood.GetFrameByQuality(bookFood.Quality));
        obj.Icon.overrideSprite = UIRootMgr.Instance.FoodAtlas.GetSprite(bookFood.Icon);
        obj.Bg0.overrideSprite = commonAtlas.GetSprite((!isUnlock) ? "bg_ditu_29" : "bg_ditu_28");
        obj.Bg1.overrideSprite = commonAtlas.GetSprite((!isUnlock) ? "bg_ditu_39" : "bg_ditu_38");
        obj.Bg2.overrideSprite = commonAtlas.GetSprite((!isUnlock) ? "bg_kuang_13" : "bg_kuang_14");
        // Screen holds attribute types and AttValue the matching values at the same index. Only
        // three slots exist, so slots beyond Screen's length are hidden; a Screen of length 2
        // shows slots 0 and 1 and hides slot 2. AttValue needs at least as many entries as the
        // slots shown.
        for (int i = 0; i < obj.FoodAttObjList.Count; i++)
        {
            if (i < bookFood.Screen.Length)
            {
                obj.FoodAttObjList[i].SetActive(true);
                // Each Screen value is cast to PromType to pick its icon from the spell atlas.
                obj.FoodAttIconList[i].overrideSprite = UIRootMgr.Instance.SpellAtlas.GetSprite(EnumExtensionUtils.GetPromIcon((PromType)bookFood.Screen[i]));
                obj.FoodAttNumList[i].text = bookFood.AttValue[i].ToString();
            }
            else
            {
                obj.FoodAttObjList[i].SetActive(false);
            }
        }
        // bookFood is a parameter, so each entry's handler captures its own food.
        obj.BtnDetial.SetOnAduioClick(delegate
        {
            this.BtnEvt_OpenFoodDetial(bookFood);
        });
    }

    private void BtnEvt_OpenFoodDetial(CBookFood food)
    {
        UIRootMgr.Instance.OpenWindow<Window_BookFoodDetial>(WinName.Window_BookFoodDetial, CloseUIEvent.None).OpenWindow(food);
    }

    public override void CloseWindow(CloseActionType actionType = CloseActionType.None)
    {
        base.CloseWindow(actionType);
    }
}
