using UnityEngine;
using UnityEngine.UI;
using Xunit;

// J14 inventory, J31 shop, J32 charge: opened from the lobby, answered by the server stand-in.
[Collection("Game")]
public class InventoryTests
{
    static string TextOf(string path)
    {
        GameObject go = GameHarness.Find(path);
        Assert.True(go != null, path + "\n" + GameHarness.Screen());
        return go.GetComponent<Text>().text;
    }

    static bool IsOpen<T>(WinName name) where T : WindowBase
    {
        return UIRootMgr.Instance.GetOpenWindow<T>(name) != null;
    }

    // J14: the warehouse pulls the spell books (a full SpellBook snapshot before the PullInfo reply);
    // selling one goes through the number chooser, the server's new count and drops are shown.
    [Fact]
    public void WarehouseSellsSpellBooksThroughTheNumberChooser()
    {
        GameHarness.LoginToLobby();
        GameHarness.Server.SetReply((short)SymmetricEnum.PullInfo, "#frame 1 8\n@ bool:IsAll\tu8:LootType\ti16:Count\n1\t6\t1\n@ i32:Idx\ti32:Num\n1104000001\t3\n#frame 0 7\n");
        GameHarness.Server.SetReply((short)SymmetricEnum.SellItem, "#frame 1 8\n@ bool:IsAll\tu8:LootType\ti16:Count\n0\t6\t1\n@ i32:Idx\ti32:Num\n1104000001\t1\n"
            + "#frame 0 62\n@ u8:Drops\n1\n@ u8:LootType\ti32:GoodsIdx\ti32:Amount\n1\t1\t200\n");
        try
        {
            GameHarness.Do("click Panel_LobbyUI/LobbyScrollView/Content/BtnInventorys");
            Assert.True(GameHarness.StepUntil(() => IsOpen<Window_Inventorys>(WinName.Window_Inventorys)), GameHarness.Screen());
            Assert.Equal("力量之书", TextOf("Window_Inventorys/PanelItemInfo/TextItemName"));
            Assert.Equal("数量:3", TextOf("Window_Inventorys/PanelItemInfo/TextNum"));

            GameHarness.Do("click Window_Inventorys/PanelItemInfo/PanelBtn/BtnGroupSpell/BtnSellSpell");
            Assert.True(IsOpen<Window_SellNumChoose>(WinName.Window_SellNumChoose), GameHarness.Screen());
            GameHarness.Do("click Window_SellNumChoose/BtnAddNum");
            Assert.Equal("出售数量:2", TextOf("Window_SellNumChoose/TextNum"));
            GameHarness.Do("click Window_SellNumChoose/BtnOk");

            Assert.True(GameHarness.StepUntil(() => !IsOpen<Window_SellNumChoose>(WinName.Window_SellNumChoose)), GameHarness.Screen());
            Assert.Equal(1, PlayerPrefsBridge.Instance.GetSpellBookNum(1104000001));
            Assert.Equal("数量:1", TextOf("Window_Inventorys/PanelItemInfo/TextNum"));
            Assert.True(GameHarness.Find("DropTips") != null, GameHarness.Screen());
        }
        finally
        {
            GameHarness.Server.SetReply((short)SymmetricEnum.PullInfo, null);
            GameHarness.Server.SetReply((short)SymmetricEnum.SellItem, null);
            GameHarness.Do("click Window_Inventorys/BtnBack");
        }
        Assert.False(IsOpen<Window_Inventorys>(WinName.Window_Inventorys));
    }

    // J31: the shop pulls the mystery store (its snapshot comes before the PullInfo reply); buying goods
    // that cost more diamonds than the player has shows the game's own message and sends nothing; a refresh
// to fewer goods leaves no old row.
    // J10: the passive box draws a card (sym_77), past the store-buy achievement.
    [Fact]
    public void ShopRefusesABuyWithTooFewDiamondsAndDrawsACard()
    {
        GameHarness.LoginToLobby();
        GameHarness.Do("click Panel_LobbyUI/Panel_MainDownBtn/BtnShop");
        Assert.True(GameHarness.StepUntil(() => IsOpen<Window_MysteryShop>(WinName.Window_MysteryShop)), GameHarness.Screen());
        Assert.Equal("1000", TextOf("Window_MysteryShop/RootGoods/Part_ItemMysteryGoods(Clone)/BtnBuy/TextCostNum"));

        GameHarness.Do("click Window_MysteryShop/RootGoods/Part_ItemMysteryGoods(Clone)/BtnBuy");
        Assert.Equal("钻石不足", TextOf("Window_MessageBox/Bg/TextContent"));
        GameHarness.Do("click Window_MessageBox/Bg/BtnOk");
        // a refresh (10 diamonds) brings a store with no goods: the old goods' row goes
        GameHarness.Server.SetReply((short)SymmetricEnum.FreshMysteryProduct, "#frame 1 57\n@ i16:FreshNum\ti32:BuyStatus\ti64:NextFreshTime\tu8:Count\n1\t0\t2524608000000\t0\n#frame 0 83\n");
        GameHarness.Do("click Window_MysteryShop/BtnFresh");
        GameHarness.Do("click Window_MessageBox/Bg/BtnOk");
        Assert.True(GameHarness.StepUntil(() => TextOf("Window_MysteryShop/BtnFresh/TextBtn") == "20/刷新"), GameHarness.Screen());
        Assert.Null(GameHarness.Find("Window_MysteryShop/RootGoods/Part_ItemMysteryGoods(Clone)"));
        GameHarness.Server.SetReply((short)SymmetricEnum.FreshMysteryProduct, null);

        GameHarness.Do("click Window_MysteryShop/Item1/BtnBuy");
        Assert.True(GameHarness.StepUntil(() => GameHarness.Find("Window_DrawCard/Root/RootItem/TextName") != null), GameHarness.Screen() + FrameLoop.LastException);
        Assert.Equal("坚韧之书", TextOf("Window_DrawCard/Root/RootItem/TextName"));
        GameHarness.Do("click Window_DrawCard/BottomPanel/BtnBack");
        GameHarness.Do("click WindowBig_Shop/BtnBack");
        Assert.False(IsOpen<WindowBig_Shop>(WinName.WindowBig_Shop));
    }

    // J32: the lobby's "+" opens the recharge list, which comes from the Recharge table; paying by Alipay creates an order at the
    // server, and the billing stand-in leaves it unpaid (no diamonds, no success tip).
    [Fact]
    public void ChargeCreatesAnOrderThatStaysUnpaid()
    {
        GameHarness.LoginToLobby();
        int diamond = (int)PlayerPrefsBridge.Instance.PlayerData.Diamond;
        GameHarness.Do("click TopRoleInfo/BtnAddDiamond");
        Assert.True(IsOpen<Window_Charge>(WinName.Window_Charge), GameHarness.Screen());
        Assert.Equal("60钻石", TextOf("Window_Charge/ScrollView/RootItem/Part_ItemCharge(Clone)/TextName"));

        GameHarness.Do("click Window_Charge/ScrollView/RootItem/Part_ItemCharge(Clone)/TBtnBuy");
        Assert.True(IsOpen<Window_AndroidPay>(WinName.Window_AndroidPay), GameHarness.Screen());
        Assert.Null(GameHarness.Find("TopRoleInfo/BtnAddDiamond"));
        GameHarness.Do("click Window_AndroidPay/Root/BtnAndroidAliPay");
        Assert.False(IsOpen<Window_AndroidPay>(WinName.Window_AndroidPay));
        Assert.True(GameHarness.StepUntil(() => !UIRootMgr.Instance.IsLoading), GameHarness.Screen());
        Assert.Equal(diamond, (int)PlayerPrefsBridge.Instance.PlayerData.Diamond);
        Assert.NotNull(GameHarness.Find("TopRoleInfo/BtnAddDiamond"));

        Assert.True(IsOpen<WindowBig_Charge>(WinName.WindowBig_Charge), GameHarness.Screen());
        UIRootMgr.Instance.GetOpenWindow<WindowBig_Charge>(WinName.WindowBig_Charge).CloseWindow();
        Assert.False(IsOpen<Window_Charge>(WinName.Window_Charge));
    }

    // J31: the stamina exchange opened through UIRootMgr; with fewer diamonds than the exchange costs
    // the game's own message is shown and nothing is sent. The cost tips run the diamond callback
    // before closing.
    [Fact]
    public void ExchangeStaminaRefusesWithTooFewDiamondsAndCostTipsConfirm()
    {
        GameHarness.LoginToLobby();
        GamePlayer player = PlayerPrefsBridge.Instance.PlayerData;
        int diamond = (int)player.Diamond;
        player.Diamond = 0;
        try
        {
            UIRootMgr.Instance.OpenWindow<Window_ExchangeStamina>(WinName.Window_ExchangeStamina, CloseUIEvent.None).OpenWindow();
            Assert.Equal("是否花费20钻石兑换50体力？", TextOf("Window_ExchangeStamina/Bg/TextDesc"));
            GameHarness.Do("click Window_ExchangeStamina/Bg/BtnOk");
            Assert.Equal("钻石不足", TextOf("Window_MessageBox/Bg/TextContent"));
            GameHarness.Do("click Window_MessageBox/Bg/BtnOk");
            GameHarness.Do("click Window_ExchangeStamina/Bg/BtnCancel");
            Assert.False(IsOpen<Window_ExchangeStamina>(WinName.Window_ExchangeStamina));
        }
        finally
        {
            player.Diamond = diamond;
        }

        // With diamonds enough and stamina below the cap the exchange goes to the server; its reply
        // updates the stamina shown in the lobby and the gain is shown as a drop.
        PlayerPrefsBridge.Instance.DevelopAccessor.TravelStamina = 50;
        LobbySceneMainUIMgr.Instance.FreshStaminaNum();
        Assert.Equal("50/100", TextOf("TopRoleInfo/TextStamina"));
        UIRootMgr.Instance.OpenWindow<Window_ExchangeStamina>(WinName.Window_ExchangeStamina, CloseUIEvent.None).OpenWindow();
        GameHarness.Do("click Window_ExchangeStamina/Bg/BtnOk");
        Assert.True(GameHarness.StepUntil(() => TextOf("TopRoleInfo/TextStamina") == "100/100"), GameHarness.Screen());
        Assert.True(GameHarness.StepUntil(() => !UIRootMgr.Instance.IsLoading), GameHarness.Screen());
        Assert.Equal("50", TextOf("DropTips/RootDrop/Part_ItemGoodsDrop(Clone)/BtnFrame/TextNum"));
        GameHarness.Do("click Window_ExchangeStamina/Bg/BtnCancel");
        Assert.False(IsOpen<Window_ExchangeStamina>(WinName.Window_ExchangeStamina));

        bool paid = false;
        UIRootMgr.Instance.OpenWindow<Window_CostMoneyTips>(WinName.Window_CostMoneyTips, CloseUIEvent.None).OpenWindow("花费50钻石？", () => paid = true, null);
        Assert.Equal("花费50钻石？", TextOf("Window_CostMoneyTips/Bg/TextDesc"));
        GameHarness.Do("click Window_CostMoneyTips/Bg/BtnDiamond");
        Assert.True(paid);
        Assert.False(IsOpen<Window_CostMoneyTips>(WinName.Window_CostMoneyTips));
    }

    // J32: the first-charge window shows the Loot rewards; a paid player claims them, the server's
    // drops are shown and the window closes.
    [Fact]
    public void FirstChargeClaimShowsTheServersDrops()
    {
        GameHarness.LoginToLobby();
        GamePlayer player = PlayerPrefsBridge.Instance.PlayerData;
        int state = player.FirstChargeState;
        player.FirstChargeState = 1;
        try
        {
            UIRootMgr.Instance.OpenWindow<Window_FirstCharge>(WinName.Window_FirstCharge, CloseUIEvent.None).OpenWindow();
            Assert.Equal("100", TextOf("Window_FirstCharge/Bg/RootItem/Part_ItemGoodsDrop(Clone)/BtnFrame/TextNum"));
            Assert.Equal("领取奖励", TextOf("Window_FirstCharge/Bg/TBtnOk/TextBtn"));

            GameHarness.Do("click Window_FirstCharge/Bg/TBtnOk");
            Assert.True(GameHarness.StepUntil(() => !IsOpen<Window_FirstCharge>(WinName.Window_FirstCharge)), GameHarness.Screen());
            Assert.Equal("100", TextOf("DropTips/RootDrop/Part_ItemGoodsDrop(Clone)/BtnFrame/TextNum"));
        }
        finally
        {
            player.FirstChargeState = state;
        }
    }

    // Window_ItemInfo through UIRootMgr (its view carries the component): shown, it names the spell; the mask hides it.
    [Fact]
    public void ItemInfoShowsASpell()
    {
        GameHarness.LoginToLobby();
        Window_ItemInfo info = UIRootMgr.Instance.ItemInfo;
        info.gameObject.SetActive(true);
        info.ShowItemInfo(Window_ItemInfo.DescType.Spell, 1101000011);
        Assert.Equal("重击", TextOf("Window_ItemInfo/Bg/TextName"));
        GameHarness.Do("click Window_ItemInfo/BtnMask");
        Assert.Null(GameHarness.Find("Window_ItemInfo"));
    }
}
