/*
 * Runs a shop window with two parts: spell-book draws paid in potential, and a grid of mystery
 * goods that can be refreshed for diamonds. Opening the window builds the view wrappers once,
 * registers the server response handlers, sets up the draw buttons and fills the grid from the
 * locally stored mystery store. Each draw, purchase or refresh sends a request, and its response
 * handler clears the loading flag and redraws. Update polls every 30 frames to show the countdown
 * to the next refresh. Once that time has passed, it requests new store data one time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using static SymmetricPacket;

public class Window_MysteryShop : WindowBase 
{
    /// <summary>
    /// Stays null until the first OpenWindow call, and OpenWindow uses that null to build the
    /// wrappers only once.
    /// </summary>
    private ViewObj mViewObj;
    
    private ShopItemObj mTalentItemObj;
    private ShopItemObj mPassiveItemObj;

    /// <summary>
    /// Set just before a draw request is sent, so the response handler can open the card window
    /// with the book type that was requested.
    /// </summary>
    private CSpellBook.SpellBookEnum mCurDrawType;

    /// <summary>
    /// One entry per grid slot. AddViewInstantiate returns the list sized to the store's commodity
    /// count.
    /// </summary>
    private List<MysteryGoodsObj> mGoodsObjList = new List<MysteryGoodsObj>();
    /// <summary>
    /// Millisecond timestamp copied from the store on each redraw and compared against
    /// AppTimer.CurTimeStampMsSecond.
    /// </summary>
    private long mNextFreshTime;
    /// <summary>
    /// True only when the refresh time still lay ahead at the last redraw. FreshTime clears it when
    /// it sends a pull, so one expiry causes at most one pull until the next redraw.
    /// </summary>
    private bool mCanPullMysteryStore;

    public class ShopItemObj
    {
        public Text TextCost;
        public TextButton BtnBuy;
        public Text TextName;

        public ShopItemObj(UIViewBase view)
        {
            TextCost = view.GetCommon<Text>("TextCost");
            BtnBuy = view.GetCommon<TextButton>("BtnBuy");
            TextName = view.GetCommon<Text>("TextName");
        }
    }

    public class MysteryGoodsObj : SmallViewObj
    {
        public Image Frame;
        public Image IconItem;
        public Text TextNum;
        public TextButton BtnBuy;
        public Image CostIcon;
        public Text TextCostNum;
        public Text TextName;
        public Text TextSellOut;//道具已售完

        /// <summary>
        /// Returns at once when View is already set, so a reused slot does not look up its children
        /// again.
        /// </summary>
        public override void Init(UIViewBase view)
        {
            if (View != null)
                return;
            base.Init(view);
            Frame = view.GetCommon<Image>("Frame");
            IconItem = view.GetCommon<Image>("IconItem");
            TextNum = view.GetCommon<Text>("TextNum");
            TextCostNum = view.GetCommon<Text>("TextCostNum");
            TextName = view.GetCommon<Text>("TextName");
            BtnBuy = view.GetCommon<TextButton>("BtnBuy");
            CostIcon = view.GetCommon<Image>("CostIcon");
            TextSellOut = view.GetCommon<Text>("TextSellOut");
        }

        /// <summary>
        /// Looks up the commodity, takes the first drop of its loot for the icon, name and amount,
        /// and shows the first entries of SellId and Price as the cost. An unknown commodity id
        /// falls back to InitNull.
        /// </summary>
        public void InitItem(int commodityId, bool isSellOut)
        {
            CCommodity comm = CCommodity.Fetcher.GetCCommodityNoCopy(commodityId);
            if (comm != null)
            {
                int rank = 1;
                CLoot loot = CLoot.Fetcher.GetCLootByNoCopy(comm.ComID);
                List<GoodsDrop> list = loot.GetLootDrops();
                // When the drop list is empty, the icon, name and cost keep what the slot showed
                // before, and only the sold-out state below is updated.
                if (list.Count > 0)
                {
                    var l = list[0]; 
                    // TryGetLootSprite overwrites rank through its out parameter, and that quality
                    // then selects the frame sprite.
                    IconItem.sprite = TUtility.TryGetLootSprite(l.MyType, l.GoodsIdx, out rank);
                    Frame.sprite = UIRootMgr.Instance.CommonAtlas.GetSprite(GoodsDrop.GetFrameByQuality(rank));
                    TextName.text = TUtility.TryGetLootGoodsName(l.MyType, l.GoodsIdx);
                    TextNum.text = TUtility.GetLargerNumStr(l.Amount);
                    CostIcon.sprite = UIRootMgr.Instance.ItemIconAtlas.GetSprite(TUtility.GetWealthIcon((GamePlayer.WealthType)comm.SellId[0]));
                    CostIcon.SetNativeAutoSize(false);
                    TextCostNum.text = TUtility.GetLargerNumStr(comm.Price[0]);
                }
                // Both branches set all three controls, so a pooled slot that was sold out before
                // is fully reset when its new item is still for sale.
                if (isSellOut)
                {
                    CostIcon.gameObject.SetActive(false);
                    TextSellOut.text = LangMgr.GetText("已售完");
                    BtnBuy.Enabled = false;
                }
                else
                {
                    CostIcon.gameObject.SetActive(true);
                    TextSellOut.text = string.Empty;
                    BtnBuy.Enabled = true;
                }
            }
            else
            {
                InitNull();
            }

        }
        /// <summary>
        /// Shows a quality-1 frame, the default icon and a "???" cost. The name, sold-out text and
        /// button are left as they were.
        /// </summary>
        public void InitNull()
        {
            Frame.sprite = UIRootMgr.Instance.CommonAtlas.GetSprite(GoodsDrop.GetFrameByQuality(1));
            IconItem.sprite = TUtility.GetDefaultItemIcon();
            TextNum.text = string.Empty;
            TextCostNum.text = "???";
        }

    }

    public class ViewObj
    {
        public UIViewBase Item0;
        public UIViewBase Item1;

        public Transform RootGoods;
        public GameObject Part_ItemMysteryGoods;
        public TextButton BtnFresh;

        public Image FreshCostIcon;
        public Text TextFreshTime;
        public Text TextFreshTitle;

        public Text TextPotentialNum;

        public Text TextTitleSpellBook;
        public Text TextTitleMystery;

        public ViewObj(UIViewBase view)
        {
            Item0 = view.GetCommon<UIViewBase>("Item0");
            Item1 = view.GetCommon<UIViewBase>("Item1");
            RootGoods = view.GetCommon<Transform>("RootGoods");
            Part_ItemMysteryGoods = view.GetCommon<GameObject>("Part_ItemMysteryGoods");
            BtnFresh = view.GetCommon<TextButton>("BtnFresh");
            FreshCostIcon = view.GetCommon<Image>("FreshCostIcon");
            TextFreshTime = view.GetCommon<Text>("TextFreshTime");
            TextFreshTitle = view.GetCommon<Text>("TextFreshTitle");

            TextPotentialNum = view.GetCommon<Text>("TextPotentialNum");
            TextTitleSpellBook = view.GetCommon<Text>("TextTitleSpellBook");
            TextTitleMystery = view.GetCommon<Text>("TextTitleMystery");
        }
    }

    #region 初始化 

    /// <summary>
    /// The wrappers must exist before Init, because Init and FreshConstText read mViewObj and the
    /// two item objects.
    /// </summary>
    public void OpenWindow()
    {
        if (mViewObj == null)
        {
            mViewObj = new ViewObj(mViewBase);

            mTalentItemObj = new ShopItemObj(mViewObj.Item0);
            mPassiveItemObj = new ShopItemObj(mViewObj.Item1);

        }
        OpenWin();
        Init();
    }

    public override void FreshConstText()
    {
        mViewObj.TextTitleSpellBook.text = LangMgr.GetText("技能商店");
        mViewObj.TextTitleMystery.text = LangMgr.GetText("道具商店");
        mViewObj.TextFreshTitle.text = LangMgr.GetText("剩余刷新时间：");
        mTalentItemObj.TextName.text = LangMgr.GetText("天赋技能箱");
        mPassiveItemObj.TextName.text = LangMgr.GetText("被动技能箱");
        base.FreshConstText();
    }

    /// <summary>
    /// Runs on every open, so the response handlers are registered again, the draw costs are reset,
    /// and the grid and potential text are redrawn from current local data.
    /// </summary>
    private void Init()
    {
        RegisterNetCodeHandlerSym(SymmetricEnum.DrawSpellBook, S2C_DrawSpellBook);
        RegisterNetCodeHandlerSym(SymmetricEnum.BuyMysteryProduct, S2C_BuyMysteryProduct);
        InitDrawItem(CSpellBook.SpellBookEnum.Passive);
        InitDrawItem(CSpellBook.SpellBookEnum.Talent);
        FreshShopItems();

        mViewObj.TextPotentialNum.text = TUtility.GetLargerNumStr((int)PlayerPrefsBridge.Instance.PlayerData.Potential);
    }

    /// <summary>
    /// Rebuilds the grid, the refresh-button cost and the countdown state from the local
    /// MysteryStore. It is called on open and after the buy, refresh and pull responses.
    /// </summary>
    private void FreshShopItems()
    {
        MysteryStore store = PlayerPrefsBridge.Instance.StoreAccessor.MysteryStore;
        Dictionary<int, int> dict = store.CommodityDic;

        mGoodsObjList = mGoodsObjList ?? new List<MysteryGoodsObj>();
        mGoodsObjList = TAppUtility.Instance.AddViewInstantiate(mGoodsObjList, mViewObj.Part_ItemMysteryGoods, mViewObj.RootGoods, store.CommodityDic.Count);
        

        // Treats dictionary keys as slot positions 0 to Count-1. For example, keys {0,1,3} give
        // Count 3: slots 0 and 1 are filled, slot 2 gets InitNull, and key 3 is not shown.
        for (int i = 0; i < dict.Count; i++)
        {
            if (dict.ContainsKey(i))
            {
                // 是匿名函数的变量保存的深层原因
                int tempPos = i;
                int commodityId = store.GetCommodityIdx(tempPos);
                
                mGoodsObjList[i].InitItem(dict[i], store.GetIsGoodsPurchased(tempPos));
                mGoodsObjList[i].BtnBuy.SetOnAduioClick(() => BtnEvt_BuyMysteryGoods(tempPos, commodityId));
            }
            else
            {
                mGoodsObjList[i].InitNull();
            }
        }

        int[] arrayNeedDiamond = GameConstUtils.array_mystery_store_fresh_cost_diamond;
        // Clamps the index to the last entry. With a three-entry cost array and FreshNum 5, the
        // index is min(5,2)=2, so later refreshes keep the last price.
        int costDiamond = arrayNeedDiamond[Mathf.Min(store.FreshNum, arrayNeedDiamond.Length -1 )];
        mViewObj.BtnFresh.TextBtn.text = string.Format("{0}/刷新", costDiamond);
        // The lambda captures the cost computed at this redraw, and that value is what the
        // confirmation text shows.
        mViewObj.BtnFresh.SetOnAduioClick(() => BtnEvt_FreshShop(costDiamond));

        this.mNextFreshTime = store.NextFreshTime;

        // Recomputed on every redraw, so a pull response that brings a future refresh time makes
        // the next expiry pull possible again.
        this.mCanPullMysteryStore = this.mNextFreshTime > AppTimer.CurTimeStampMsSecond;
    }

    /// <summary>
    /// When diamonds are short and ShowStatus returns true, the refresh stops there. Otherwise a
    /// confirmation is shown, and only on OK is the response handler registered before the request
    /// is sent, so the response redraws the grid.
    /// </summary>
    private void BtnEvt_FreshShop(int costDiamond)
    {
        if (PlayerPrefsBridge.Instance.PlayerData.Diamond < costDiamond)
        {
            if (UIRootMgr.Instance.MessageBox.ShowStatus(ServerStatusCode.GLOBAL_WARN_CODE_ZHUAN_SHI_BU_ZU))
                return;
        }

        Action onOk = () =>
        {
            RegisterNetCodeHandlerSym(SymmetricEnum.FreshMysteryProduct,
                packetReader =>
                {
                    UIRootMgr.Instance.IsLoading = false;
                    FreshShopItems();
                });
            GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_FreshMysteryProduct(),true);
        };
        UIRootMgr.Instance.MessageBox.ShowInfo_HaveCancel(string.Format("是否花费{0}钻石刷新商店?", costDiamond), onOk);
    }

    /// <summary>
    /// Returns early when CheckConsume rejects the price. Diamond-priced goods need a confirmation,
    /// and other currencies send the request directly. The reply arrives in S2C_BuyMysteryProduct,
    /// which Init registered.
    /// </summary>
    private void BtnEvt_BuyMysteryGoods(int pos,int commodityIdx)
    {
        //购买道具
        var ccommodity = CCommodity.Fetcher.GetCCommodityNoCopy(commodityIdx);
        if (!PlayerPrefsBridge.Instance.CheckConsume(ccommodity.SellTypes, ccommodity.SellId, ccommodity.Price)) return;

        if (ccommodity.SellId[0] == (int)GamePlayer.WealthType.Diamond)
        {
            UIRootMgr.Instance.MessageBox.ShowInfo_HaveCancel(string.Format("是否花费{0}钻石购买商品?", ccommodity.Price[0]), 
                () =>
            {
               
                GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_BuyMysteryProduct(pos), true);
            });
        }
        else
        {
            GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_BuyMysteryProduct(pos), true);
        }
        

    }

    /// <summary>
    /// Shows the received drops first, then redraws the grid so the bought slot shows as sold out.
    /// </summary>
    private void S2C_BuyMysteryProduct(BinaryReader ios)
    {
        UIRootMgr.Instance.IsLoading = false;
        var data = MessageBridge.Instance.GetPacket_S2C<S2C_BuyMysteryProduct>(SymmetricEnum.BuyMysteryProduct,ios);
        LobbySceneMainUIMgr.Instance.ShowDropInfoWithIcon(data.DropList);
        FreshShopItems();
    }



    #endregion

    #region 购买转盘卡片
    /// <summary>
    /// Types other than Passive and Talent leave both buttons unchanged. Both buttons always
    /// request draw count type 0.
    /// </summary>
    private void InitDrawItem(CSpellBook.SpellBookEnum type)
    {
        if (type == CSpellBook.SpellBookEnum.Passive)
        {
            mPassiveItemObj.TextCost.text = GameConstUtils.num_draw_passive_book_cost_potential.ToString();
            mPassiveItemObj.BtnBuy.SetOnAduioClick(() => BtnEvt_DrawSpellBook(type, 0));
        }
        else if (type == CSpellBook.SpellBookEnum.Talent)
        {
            mTalentItemObj.TextCost.text = GameConstUtils.num_draw_talent_book_cost_potential.ToString();
            mTalentItemObj.BtnBuy.SetOnAduioClick(() => BtnEvt_DrawSpellBook(type, 0));
        }
            
    }

    public void BtnEvt_DrawSpellBook(CSpellBook.SpellBookEnum type,int drawNumType)
    {
        // Any type other than Passive is charged the talent cost.
        int costPoten = (type == CSpellBook.SpellBookEnum.Passive) ?
            GameConstUtils.num_draw_passive_book_cost_potential :
            GameConstUtils.num_draw_talent_book_cost_potential;

        if (costPoten > PlayerPrefsBridge.Instance.PlayerData.Potential)
        {
            // Like the diamond check, the request stops only when ShowStatus returns true.
            if (UIRootMgr.Instance.MessageBox.ShowStatus(ServerStatusCode.GLOBAL_WARN_CODE_QIAN_NENG_BU_ZU)) return;
        }

        mCurDrawType = type;
        GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_DrawSpellBook(type, drawNumType),true);
    }

    private void S2C_DrawSpellBook(BinaryReader ios)
    {
        UIRootMgr.Instance.IsLoading = false;
        // The potential text is refreshed from local player data before the packet is parsed.
        mViewObj.TextPotentialNum.text = TUtility.GetLargerNumStr((int)PlayerPrefsBridge.Instance.PlayerData.Potential);
        var msg = MessageBridge.Instance.GetPacket_S2C<S2C_DrawSpellBook>(SymmetricEnum.DrawSpellBook, ios);

        AchieveAccessor ac = PlayerPrefsBridge.Instance.AchieveAccessor;
        // The callback copies the packet's achievement book value into AchieveAccessor.StoreBook.
        ac.CheckAchieveFinish(CAchievement.ConEnum.StoreBuy, 0, () =>
        {
            //更新
            ac.StoreBook = msg.AchieveStoreBook;
        });
		

        // Passes the drawn books and the type saved in mCurDrawType to the card window.
        UIRootMgr.Instance.OpenWindow<Window_DrawCard>(WinName.Window_DrawCard)
                            .OpenWindow(msg.SpellBookList, mCurDrawType);
    }

    #endregion

    private void Update()
    {
        // Runs on frames whose count is a multiple of 30, which is twice a second at 60 frames per
        // second.
        if (Time.frameCount % 30 == 0)
        {
            FreshTime();
        }
    }

    private void FreshTime()
    {
        // Milliseconds left until the next refresh. The value is negative once the refresh time
        // has passed.
        long time = mNextFreshTime - AppTimer.CurTimeStampMsSecond;
        // Pulls only after more than 5000 ms past the refresh time. For example, with a refresh
        // time of 100000 and a current time of 105001, time is -5001 and the pull is sent. The
        // handler unregisters itself by passing null and then redraws.
        if (time < -5000 && mCanPullMysteryStore) 
        //当玩家在领取之前完成了神秘商店的数据刷新的时候，就需要拉取。
        {
            RegisterNetCodeHandlerSym(SymmetricEnum.PullInfo,
                  packetReader =>
                  {
                      UIRootMgr.Instance.IsLoading = false;
                      RegisterNetCodeHandlerSym(SymmetricEnum.PullInfo, null);
                      FreshShopItems();
                  });
            // Cleared before sending so that the following polls, which also see an expired time,
            // do not send the request again.
            this.mCanPullMysteryStore = false;
            GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_PullInfo(PullInfoType.MysteryStore, 0), true);
        }

        if (time >= 0)
        {
            // Integer division turns milliseconds into whole seconds. For example, 3725400 ms
            // becomes 3725 s before formatting.
            mViewObj.TextFreshTime.text = TUtility.TimeSecondsToDayStr_LCD((int)time / 1000);
        }
        else
        {
            mViewObj.TextFreshTime.text = "00:00:00";
        }
    }
}
