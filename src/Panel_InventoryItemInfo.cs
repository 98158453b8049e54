/*
 * Shows the detail pane for one inventory entry chosen in the parent Window_Inventorys, and turns
 * its buttons into sell, buy, equip and navigation requests. OpenPanel must run first: it builds
 * the widget cache that InitItem writes into and registers the sell and use response handlers.
 * InitItem picks a layout for each item type and binds click closures that capture the item's
 * index. The button handlers send messages through GameClient. The matching server responses clear
 * the loading flag, show drops and call FreshInventory on the parent so the grid and this pane are
 * redrawn.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.Events;

public class Panel_InventoryItemInfo : SubPanel
{
    /// <summary>
    /// Caches the pane's widgets, each fetched by name through UIViewBase.GetCommon in the
    /// constructor, so later redraws only write to fields.
    /// </summary>
    public class ViewObj
    {
        public Image ItemFrame;
        public Image ItemIcon;
        public Text TextItemName;
        public Text TextNum;
        public Text TextDesc;

        public GameObject BtnGroupItem;
        public GameObject BtnGroupSpell;
        public GameObject BtnGroupDecorate;

        public TextButton BtnUseItem;
        public TextButton BtnSellItem;

        public TextButton BtnDevelop;
        public TextButton BtnHeroInventory;
        public TextButton BtnSellSpell;

        public TextButton BtnBuyDecorate;
        public TextButton BtnEquipDecorate;

        public GameObject PanelBtn;
        public Text TextSource;

        public Text TextDecorateStatus;

        public ViewObj(UIViewBase view)
        {
            ItemFrame = view.GetCommon<Image>("ItemFrame");
            ItemIcon = view.GetCommon<Image>("ItemIcon");
            TextItemName = view.GetCommon<Text>("TextItemName");
            TextNum = view.GetCommon<Text>("TextNum");
            TextDesc = view.GetCommon<Text>("TextDesc");

            BtnGroupItem = view.GetCommon<GameObject>("BtnGroupItem");
            BtnGroupSpell = view.GetCommon<GameObject>("BtnGroupSpell");
            BtnGroupDecorate = view.GetCommon<GameObject>("BtnGroupDecorate");

            BtnUseItem = view.GetCommon<TextButton>("BtnUseItem");
            BtnSellItem = view.GetCommon<TextButton>("BtnSellItem");

            BtnDevelop = view.GetCommon<TextButton>("BtnDevelop");
            BtnHeroInventory = view.GetCommon<TextButton>("BtnHeroInventory");
            BtnSellSpell = view.GetCommon<TextButton>("BtnSellSpell");

            BtnBuyDecorate = view.GetCommon<TextButton>("BtnBuyDecorate");
            BtnEquipDecorate = view.GetCommon<TextButton>("BtnEquipDecorate");

            PanelBtn = view.GetCommon<GameObject>("PanelBtn");
            TextSource = view.GetCommon<Text>("TextSource");

            TextDecorateStatus = view.GetCommon<Text>("TextDecorateStatus");
        }
    }

    /// <summary>
    /// Built lazily in OpenPanel and reused on every later open.
    /// </summary>
    private ViewObj mViewObj;

    /// <summary>
    /// Parent window whose FreshInventory is called after a completed sell, use or equip.
    /// </summary>
    private Window_Inventorys mFatherWindow;

    public Panel_InventoryItemInfo() { }

    public void OpenPanel(Window_Inventorys fatherWindow)
    {
        // Widget lookup happens only on the first open; later opens reuse the cache.
        if (mViewObj == null)
        {
            mViewObj = new ViewObj(gameObject.GetComponent<UIViewBase>());
        }

        this.OpenPanel();

        mFatherWindow = fatherWindow;

        // Registered on every open so sell and use replies reach this panel, including sales and
        // uses started from the quantity chooser windows.
        RegisterNetCodeHandlerSym(SymmetricEnum.SellItem, S2C_SellItem);
        RegisterNetCodeHandlerSym(SymmetricEnum.UseItem, S2C_UseItem);
    }

    /// <summary>
    /// Redraws the pane for item, which must be the subtype matching itemType (FoodInfo,
    /// DecorateInfo or SpellBookInfo), since it is read through an as-cast. The same widgets serve
    /// every type, so each branch sets the visibility of the button groups, status text and source
    /// text itself; otherwise values left from the previous item would stay on screen.
    /// </summary>
    public void InitItem(Window_Inventorys.ItemType itemType, DescObject item)
    {
        // 装饰品没有使用处理，使描述往上靠
        mViewObj.TextDesc.GetComponent<RectTransform>().anchoredPosition = itemType == Window_Inventorys.ItemType.Decorate ? (new Vector2(123.7f, 88f)) : (new Vector2(123.7f, 21f));
        
        // 按钮文本
        mViewObj.BtnDevelop.TextBtn.text = LangMgr.GetText("去新生院");
        mViewObj.BtnHeroInventory.TextBtn.text = LangMgr.GetText("去精英院");

        if (itemType == Window_Inventorys.ItemType.Food)
        {
            FoodInfo info = item as FoodInfo;
            mViewObj.ItemFrame.sprite = UIRootMgr.Instance.CommonAtlas.GetSprite(CFood.GetFrameByQuality(info.CFood.Quality));
            mViewObj.ItemIcon.sprite = UIRootMgr.Instance.FoodAtlas.GetSprite(info.CFood.Icon);
            mViewObj.TextItemName.text = info.Name;
            mViewObj.TextNum.text = LangMgr.GetTextFormat("数量:{0}", info.CurNum);
            mViewObj.TextDesc.text = LangMgr.GetTextFormat("效果:{0}", info.CFood.Desc);
            // The whole button area is hidden when none is owned, so a zero count offers no sell
            // or navigation buttons.
            mViewObj.PanelBtn.SetActive(info.CurNum > 0);
            mViewObj.BtnGroupItem.SetActive(false);
            mViewObj.BtnGroupDecorate.gameObject.SetActive(false);
            mViewObj.TextDecorateStatus.gameObject.SetActive(false);

            mViewObj.BtnGroupSpell.SetActive(true);
            mViewObj.BtnDevelop.SetOnAduioClick(BtnEvt_OpenHeroDevelop);
            mViewObj.BtnHeroInventory.SetOnAduioClick(BtnEvt_OpenHeroInventory);

            // Copied into a local so the closures below capture this index value.
            int foodIdx = item.Idx;
            if (info.CurNum > 0)
            {
                mViewObj.TextSource.gameObject.SetActive(false);
                // More than one owned opens the quantity chooser; exactly one sells a single unit
                // at once. For example, CurNum 3 goes to BtnEvt_BatchSellItem and CurNum 1 goes to
                // BtnEvt_SellFood.
                if (info.CurNum > 1)
                {
                    mViewObj.BtnSellSpell.SetOnAduioClick(() =>
                    {
                        this.BtnEvt_BatchSellItem(CLoot.LootType.Food, foodIdx);
                    });
                }
                else
                {
                    mViewObj.BtnSellSpell.SetOnAduioClick(() =>
                    {
                        this.BtnEvt_SellFood(foodIdx);
                    });
                }
            }
            else
            {
                // With none owned, a configured text on where food comes from takes the place of
                // the button area.
                mViewObj.TextSource.gameObject.SetActive(true);
                mViewObj.TextSource.text = CLobbyDialogue.GetDescStr("desc_food_source");
            }
        }
        else if (itemType == Window_Inventorys.ItemType.Decorate)
        {
            DecorateInfo info = item as DecorateInfo;
            // Decorations have no quality of their own, so the frame uses the fixed
            // GameConstUtils.quality_decorate; the icon comes from the food atlas.
            mViewObj.ItemFrame.sprite = UIRootMgr.Instance.CommonAtlas.GetSprite(CFood.GetFrameByQuality(GameConstUtils.quality_decorate));
            mViewObj.ItemIcon.sprite = UIRootMgr.Instance.FoodAtlas.GetSprite(info.CDecorate.Icon);
            mViewObj.TextItemName.text = info.Name;
            mViewObj.TextNum.text = string.Empty;
            mViewObj.PanelBtn.SetActive(true);
            mViewObj.BtnGroupDecorate.gameObject.SetActive(true);
            mViewObj.TextDecorateStatus.gameObject.SetActive(false);
            mViewObj.TextSource.gameObject.SetActive(false);
            // Unlocked decorations show their description and, when IsDisplay is set, an equip
            // toggle; otherwise they show only an obtained status in green.
            if (info.IsUnLock)
            {
                mViewObj.BtnBuyDecorate.gameObject.SetActive(false);
                mViewObj.TextDesc.text = info.CDecorate.Desc;

                if (info.CDecorate.IsDisplay)
                {
                    mViewObj.BtnEquipDecorate.gameObject.SetActive(true);
                    int decorateIdx = info.CDecorate.Idx;
                    // Equip state is read once here, keyed by the config's Sort value. The closure
                    // sends the opposite state, so an equipped decoration's button reads as
                    // unequip and sends false. The label changes only when the parent refreshes
                    // and InitItem runs again.
                    bool isEquip = PlayerPrefsBridge.Instance.GetDecorateIsEquiped(info.CDecorate.Sort);
                    mViewObj.BtnEquipDecorate.TextBtn.text = isEquip ? LangMgr.GetText("卸下") : LangMgr.GetText("装备");
                    mViewObj.BtnEquipDecorate.SetOnAduioClick(() =>
                    {
                        this.BtnEvt_EquipDecorate(decorateIdx, !isEquip);
                    });
                }
                else
                {
                    mViewObj.BtnEquipDecorate.gameObject.SetActive(false);
                    mViewObj.TextDecorateStatus.gameObject.SetActive(true);
                    mViewObj.TextDecorateStatus.text = LangMgr.GetText("已获得");
                    mViewObj.TextDecorateStatus.color = new Color(42f / 255, 132f / 255, 36f / 255);
                }
            }
            else
            {
                // Locked decorations can be bought only when their source is Diamond, and the
                // button shows the price. Other sources show the Source text in place of a
                // description and a red locked status.
                if (info.CDecorate.Type == CDecorate.DecorateSourceEnum.Diamond)  // 钻石购买
                {
                    mViewObj.BtnBuyDecorate.gameObject.SetActive(true);
                    mViewObj.BtnBuyDecorate.TextBtn.text = LangMgr.GetTextFormat("×{0} 购买", info.CDecorate.Price);
                    mViewObj.TextDesc.text = info.CDecorate.Desc;

                    int decorateIdx = info.CDecorate.Idx;
                    mViewObj.BtnBuyDecorate.SetOnAduioClick(() =>
                    {
                        this.BtnEvt_BuyDecorate(decorateIdx);
                    });
                }
                else
                {
                    mViewObj.TextDesc.text = info.CDecorate.Source;
                    mViewObj.BtnBuyDecorate.gameObject.SetActive(false);
                    mViewObj.TextDecorateStatus.gameObject.SetActive(true);
                    mViewObj.TextDecorateStatus.text = LangMgr.GetText("未解锁");
                    mViewObj.TextDecorateStatus.color = new Color(221f / 255, 0f, 0f);
                }

                // Locked decorations never offer the equip button.
                mViewObj.BtnEquipDecorate.gameObject.SetActive(false);
            }

            mViewObj.BtnGroupItem.SetActive(false);
            mViewObj.BtnGroupSpell.SetActive(false);
        }
        else if (itemType == Window_Inventorys.ItemType.SpellBook)
        {
            SpellBookInfo info = item as SpellBookInfo;
            // Same layout as food, but with the spell book frame and the item icon atlas.
            mViewObj.ItemFrame.sprite = UIRootMgr.Instance.CommonAtlas.GetSprite(CSpellBook.GetFrameByQuality(info.CSpellBook.Quality));
            mViewObj.ItemIcon.sprite = UIRootMgr.Instance.ItemIconAtlas.GetSprite(info.CSpellBook.Icon);
            mViewObj.TextItemName.text = info.Name;
            mViewObj.TextNum.text = LangMgr.GetTextFormat("数量:{0}", info.CurNum);
            mViewObj.TextDesc.text = LangMgr.GetTextFormat("效果:{0}", info.CSpellBook.Desc);
            mViewObj.PanelBtn.SetActive(info.CurNum > 0);

            mViewObj.BtnGroupDecorate.gameObject.SetActive(false);
            mViewObj.BtnGroupItem.SetActive(false);
            mViewObj.BtnGroupSpell.SetActive(true);
            mViewObj.TextDecorateStatus.gameObject.SetActive(false);
            mViewObj.BtnDevelop.SetOnAduioClick(BtnEvt_OpenHeroDevelop);
            mViewObj.BtnHeroInventory.SetOnAduioClick(BtnEvt_OpenHeroInventory);

            int bookIdx = item.Idx;
            // With any owned, the sell button opens the quantity chooser for spell books and the
            // source text is hidden.
            if (info.CurNum > 0)
            {
                mViewObj.TextSource.gameObject.SetActive(false);
                if (info.CurNum >= 1)
                {
                    mViewObj.BtnSellSpell.SetOnAduioClick(() =>
                    {
                        this.BtnEvt_BatchSellItem(CLoot.LootType.SpellBook, bookIdx);
                    });
                }
                else
                {
                    mViewObj.BtnSellSpell.SetOnAduioClick(() =>
                    {
                        this.BtnEvt_SellSpellBook(bookIdx);
                    });
                }
            }
            else
            {
                // With none owned, the configured spell book source text replaces the button area.
                mViewObj.TextSource.gameObject.SetActive(true);
                mViewObj.TextSource.text = CLobbyDialogue.GetDescStr("desc_spell_book_source");
            }
        }
    }

    #region Button Events

    /// <summary>
    /// Opens the hero inventory window on a copy of all developed heroes, passing
    /// CloseUIEvent.CloseAll. With no developed hero it shows a warning box and opens nothing.
    /// </summary>
    private void BtnEvt_OpenHeroInventory()
    {
        Dictionary<HeroItem, int> recommendHero = new Dictionary<HeroItem, int>();
        List<HeroItem> heroList = PlayerPrefsBridge.Instance.GetDevelopedHeroAllCopy();
        if (heroList.Count == 0)
        {
            UIRootMgr.Instance.MessageBox.ShowInfo_OnlyOk(ServerStatusCode.HERO_WARN_NO_DEVELOPED_HERO);
            return;
        }
        UIRootMgr.Instance.OpenWindow<Window_HeroInventory>(WinName.Window_HeroInventory, CloseUIEvent.CloseAll).OpenWindow(heroList);
    }

    private void BtnEvt_OpenHeroDevelop()
    {
        LobbySceneMainUIMgr.Instance.OpenHeroDevelopWindow();
    }

    /// <summary>
    /// Sells one unit of a general item.
    /// </summary>
    private void BtnEvt_SellItem(int idx)
    {
        SellItem(CLoot.LootType.Item, idx, 1);
    }

    /// <summary>
    /// Opens the quantity chooser for lootType with CloseUIEvent.None. Its callback sends the sale
    /// with the index and count the chooser returns; S2C_SellItem later closes the chooser.
    /// </summary>
    private void BtnEvt_BatchSellItem(CLoot.LootType lootType, int idx)
    {
        UIRootMgr.Instance.OpenWindow<Window_SellNumChoose>(WinName.Window_SellNumChoose, CloseUIEvent.None).OpenWindow(lootType, idx, (delIdx, delNum) =>
        {
            SellItem(lootType, delIdx, delNum);
        });
    }

    private void BtnEvt_SellFood(int idx)
    {
        SellItem(CLoot.LootType.Food, idx, 1);
    }

    private void BtnEvt_SellSpellBook(int idx)
    {
        SellItem(CLoot.LootType.SpellBook, idx, 1);
    }

    private void BtnEvt_UseItem(int idx)
    {
        this.UseItem(idx, 1);
    }

    /// <summary>
    /// Same pattern for using items: maxNum is handed to the chooser, and its callback sends the
    /// use request.
    /// </summary>
    private void BtnEvt_BatchUseItem(int idx, int maxNum)
    {
        UIRootMgr.Instance.OpenWindow<Window_UseNumChoose>(WinName.Window_UseNumChoose, CloseUIEvent.None).OpenWindow(idx, maxNum, (delIdx, delNum) =>
        {
            this.UseItem(delIdx, delNum);
        });
    }

    /// <summary>
    /// Every sell path ends here; the result arrives in S2C_SellItem, which OpenPanel registers.
    /// </summary>
    private void SellItem(CLoot.LootType lootType, int idx, int num)
    {
        GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_SellItem(lootType, idx, num), true);
    }

    /// <summary>
    /// Registers a one-shot EquipDecorate handler before sending, so it is in place when the reply
    /// comes. The handler clears the loading flag, unregisters itself by registering null, and
    /// refreshes the parent so the equip label flips.
    /// </summary>
    private void BtnEvt_EquipDecorate(int decorateIdx, bool isEquip)
    {
        RegisterNetCodeHandlerSym(SymmetricEnum.EquipDecorate, (ios) =>
        {
            UIRootMgr.Instance.IsLoading = false;

            RegisterNetCodeHandlerSym(SymmetricEnum.EquipDecorate, null);

            mFatherWindow.FreshInventory();
        });

        GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_EquipDecorate(decorateIdx, isEquip), true);
    }

    /// <summary>
    /// Same one-shot pattern as BtnEvt_EquipDecorate, but this handler only clears the loading flag
    /// and unregisters; it does not refresh the parent.
    /// </summary>
    private void BtnEvt_BuyDecorate(int decorateIdx)
    {
        RegisterNetCodeHandlerSym(SymmetricEnum.BuyDecorate, (ios) =>
        {
            UIRootMgr.Instance.IsLoading = false;

            RegisterNetCodeHandlerSym(SymmetricEnum.BuyDecorate, null);
        });

        GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_BuyDecorate(decorateIdx), true);
    }
    #endregion

    #region Server MSG
    /// <summary>
    /// Clears the loading flag, decodes the packet from the reader, shows the drops, closes the
    /// quantity chooser if it is open, then refreshes the parent so counts and this pane redraw.
    /// </summary>
    private void S2C_SellItem(System.IO.BinaryReader ios)
    {
        UIRootMgr.Instance.IsLoading = false;
        var response = MessageBridge.Instance.GetPacket_S2C<SymmetricPacket.S2C_SellItem>(SymmetricEnum.SellItem, ios);
        LobbySceneMainUIMgr.Instance.ShowDropInfoWithIcon(response.drops);

        // 出售后，关闭批量出售弹窗
        var sellWin = UIRootMgr.Instance.GetOpenWindow<Window_SellNumChoose>(WinName.Window_SellNumChoose);
        if (sellWin != null)
        {
            sellWin.CloseWindow(CloseActionType.None);
        }

        mFatherWindow.FreshInventory();
    }

    private void UseItem(int idx, int num)
    {
        GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_UseItem(idx, num), true);
    }

    /// <summary>
    /// Mirrors S2C_SellItem for item use; here the packet's field is Drops rather than drops.
    /// </summary>
    private void S2C_UseItem(System.IO.BinaryReader ios)
    {
        UIRootMgr.Instance.IsLoading = false;
        var response = MessageBridge.Instance.GetPacket_S2C<SymmetricPacket.S2C_UseItem>(SymmetricEnum.UseItem, ios);
        LobbySceneMainUIMgr.Instance.ShowDropInfoWithIcon(response.Drops);
        mFatherWindow.FreshInventory();
    }
    #endregion
}
