/*
 * Kitchen cooking window. Fresh shows the kitchen level and experience, takes the pots allowed at
 * that level and keeps the selected pot only if it is still allowed, then calls FreshPot. FreshPot
 * rebuilds the pot's slots, the backpack ingredient list, the recipe preview and the gold cost per
 * portion, all from mSlotFruits. Clicking an ingredient appends its Idx to mSlotFruits, clicking a
 * slot removes it, and picking a pot clears the slots. Cook works out how many portions the placed
 * ingredients allow, then either asks through Window_BatchProduceFood or sends one portion. The
 * server reply shows the drops, closes the batch window, clears the slots and refreshes.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 厨房：选一口当前厨房等级可用的锅，把背包中的食材放进锅的格子，预览会做出的菜，然后烹饪（可批量）
/// </summary>
public class Window_FoodKitchen : WindowBase
{
    public class ViewObj
    {
        public Button BtnClose;
        public Text TextLevel;
        public Text TextExp;
        public Transform RootPot;
        public GameObject Part_ItemPot;
        public Transform RootSlot;
        public GameObject Part_ItemSlot;
        public Transform RootFruit;
        public GameObject Part_ItemFruit;
        public Text TextRecipe;
        public Text TextCost;
        public TextButton TBtnCook;

        public ViewObj(UIViewBase view)
        {
            BtnClose = view.GetCommon<Button>("BtnClose");
            TextLevel = view.GetCommon<Text>("TextLevel");
            TextExp = view.GetCommon<Text>("TextExp");
            RootPot = view.GetCommon<Transform>("RootPot");
            Part_ItemPot = view.GetCommon<GameObject>("Part_ItemPot");
            RootSlot = view.GetCommon<Transform>("RootSlot");
            Part_ItemSlot = view.GetCommon<GameObject>("Part_ItemSlot");
            RootFruit = view.GetCommon<Transform>("RootFruit");
            Part_ItemFruit = view.GetCommon<GameObject>("Part_ItemFruit");
            TextRecipe = view.GetCommon<Text>("TextRecipe");
            TextCost = view.GetCommon<Text>("TextCost");
            TBtnCook = view.GetCommon<TextButton>("TBtnCook");
        }
    }

    /// <summary>
    /// 锅、锅里的格子、背包里的食材共用：一个按钮加图标、名字、数量
    /// </summary>
    public class ItemObj : SmallViewObj
    {
        public Button BtnFrame;
        public Image Icon;
        public Text TextName;
        public Text TextNum;

        public override void Init(UIViewBase view)
        {
            if (View != null) return;
            base.Init(view);
            BtnFrame = view.GetCommon<Button>("BtnFrame");
            Icon = view.GetCommon<Image>("Icon");
            TextName = view.GetCommon<Text>("TextName");
            TextNum = view.GetCommon<Text>("TextNum");
        }
    }

    private ViewObj mViewObj;
    /// <summary>
    /// These lists go into AddViewInstantiate and are replaced by what it returns. Each list is
    /// indexed up to the requested count right after, so it must hold at least that many entries.
    /// </summary>
    private List<ItemObj> mPotList = new List<ItemObj>();
    private List<ItemObj> mSlotList = new List<ItemObj>();
    private List<ItemObj> mFruitList = new List<ItemObj>();
    /// <summary>
    /// Idx of the selected pot, or 0 when the current kitchen level offers no pot; it survives
    /// refreshes only while it stays in the level's pot list.
    /// </summary>
    private int mPotIdx;
    /// <summary>
    /// 锅里各格子放的食材Idx
    /// </summary>
    private List<int> mSlotFruits = new List<int>();

    public void OpenWindow()
    {
        if (mViewObj == null)
        {
            mViewObj = new ViewObj(mViewBase);
        }
        OpenWin();

        UIExtend.SetOnAduioClick(mViewObj.BtnClose, () => CloseWindow());
        UIExtend.SetOnAduioClick(mViewObj.TBtnCook, BtnEvt_Cook);
        // Cook replies are handled here, and a kitchen-level snapshot change reruns Fresh so the
        // pot list follows the new level.
        RegisterNetCodeHandlerSym(SymmetricEnum.FoodKitchenCook, S2C_FoodKitchenCook);
        RegisterSnapShotHandler(PrefsSnapShotEventType.SnapshotFoodKitchenLv, Fresh);
        // Slots are emptied before Fresh, so a reopened window starts with empty slots even if the
        // same pot stays selected.
        mSlotFruits.Clear();
        Fresh();
    }

    public override void FreshConstText()
    {
        mViewObj.TBtnCook.TextBtn.text = LangMgr.GetText("烹饪");
        base.FreshConstText();
    }

    private void Fresh()
    {
        FoodProduceAccessor accessor = PlayerPrefsBridge.Instance.FoodProduceAccessor;
        int levelMaxExp;
        int exp = accessor.GetCurLevelExp(out levelMaxExp);
        mViewObj.TextLevel.text = LangMgr.GetTextFormat("厨房等级：{0}", accessor.KitchenLevel);
        // Shown as exp/levelMaxExp, e.g. 30/100, with levelMaxExp filled by the out parameter
        // above.
        mViewObj.TextExp.text = string.Format("{0}/{1}", exp, levelMaxExp);

        // 当前等级可用的锅，默认选第一口
        CFoodKitchen kitchen = CFoodKitchen.Fetcher.GetCFoodKitchenNoCopy(accessor.KitchenLevel);
        // A missing kitchen row yields no pots, so the selection falls to 0 and FreshPot shows no
        // slots.
        int[] pots = kitchen != null ? kitchen.Pot : new int[0];
        // When the selected pot is not in this level's list, the first pot is chosen and the slots
        // are emptied because the slot count may differ. Example: pots {2,3} with mPotIdx 0 on
        // first open selects pot 2.
        if (System.Array.IndexOf(pots, mPotIdx) < 0)
        {
            mPotIdx = pots.Length > 0 ? pots[0] : 0;
            mSlotFruits.Clear();
        }
        mPotList = TAppUtility.Instance.AddViewInstantiate(mPotList, mViewObj.Part_ItemPot, mViewObj.RootPot, pots.Length, true);
        for (int i = 0; i < pots.Length; i++)
        {
            CFoodPot cPot = CFoodPot.Fetcher.GetCFoodPotNoCopy(pots[i]);
            // A per-iteration local, so each click lambda captures its own pot Idx instead of the
            // loop index.
            int potIdx = pots[i];
            mPotList[i].Icon.sprite = UIRootMgr.Instance.FoodAtlas.GetSprite(cPot != null ? cPot.Pic : string.Empty);
            mPotList[i].TextName.text = cPot != null ? LangMgr.GetText(cPot.Name) : string.Empty;
            mPotList[i].TextNum.text = potIdx == mPotIdx ? LangMgr.GetText("已选") : string.Empty;
            UIExtend.SetOnAduioClick(mPotList[i].BtnFrame, () => BtnEvt_SelectPot(potIdx));
        }
        FreshPot();
    }

    /// <summary>
    /// 刷新锅的格子、背包食材、菜谱预览和花费
    /// </summary>
    private void FreshPot()
    {
        CFoodPot pot = CFoodPot.Fetcher.GetCFoodPotNoCopy(mPotIdx);
        // An unknown pot gives zero slots; the recipe preview and cost text then fall back as
        // well.
        int slotNum = pot != null ? pot.MaxLen : 0;
        mSlotList = TAppUtility.Instance.AddViewInstantiate(mSlotList, mViewObj.Part_ItemSlot, mViewObj.RootSlot, slotNum, true);
        for (int i = 0; i < slotNum; i++)
        {
            int slot = i;
            // Slots past the filled count show an empty icon and name.
            CFoodFruit fruit = i < mSlotFruits.Count ? CFoodFruit.Fetcher.GetCFoodFruitNoCopy(mSlotFruits[i]) : null;
            mSlotList[i].Icon.sprite = UIRootMgr.Instance.FoodAtlas.GetSprite(fruit != null ? fruit.Icon : string.Empty);
            mSlotList[i].TextName.text = fruit != null ? LangMgr.GetText(fruit.Name) : string.Empty;
            mSlotList[i].TextNum.text = string.Empty;
            // Clicking removes the fruit at this position, so the fruits after it shift one slot
            // left.
            UIExtend.SetOnAduioClick(mSlotList[i].BtnFrame, () => BtnEvt_RemoveFruit(slot));
        }

        List<FoodFruitsInfo> fruits = PlayerPrefsBridge.Instance.GetFoodFruitInfoAll(false);
        mFruitList = TAppUtility.Instance.AddViewInstantiate(mFruitList, mViewObj.Part_ItemFruit, mViewObj.RootFruit, fruits.Count, true);
        for (int i = 0; i < fruits.Count; i++)
        {
            FoodFruitsInfo info = fruits[i];
            mFruitList[i].BtnFrame.image.sprite = UIRootMgr.Instance.CommonAtlas.GetSprite(CFoodFruit.GetFrameByQuality(info.CFoodFruit.Quality));
            mFruitList[i].Icon.sprite = UIRootMgr.Instance.FoodAtlas.GetSprite(info.CFoodFruit.Icon);
            mFruitList[i].TextName.text = LangMgr.GetText(info.Name);
            // 剩余可放的数量
            mFruitList[i].TextNum.text = (info.CurNum - CountInSlots(info.Idx)).ToString();
            // slotNum is captured so the add check uses the pot capacity from this refresh.
            UIExtend.SetOnAduioClick(mFruitList[i].BtnFrame, () => BtnEvt_AddFruit(info, slotNum));
        }

        if (mSlotFruits.Count > 0 && pot != null)
        {
            CFoodFruit[] slotFruits = new CFoodFruit[mSlotFruits.Count];
            for (int i = 0; i < mSlotFruits.Count; i++)
            {
                slotFruits[i] = CFoodFruit.Fetcher.GetCFoodFruitNoCopy(mSlotFruits[i]);
            }
            // The dish is worked out from the slot fruits in slot order together with the pot's
            // GroupNumber; a null result means this mix makes no dish.
            CFoodRecipe recipe = FoodProduceAccessor.CaculateRecipe(slotFruits, pot.GroupNumber);
            mViewObj.TextRecipe.text = recipe != null ? LangMgr.GetTextFormat("预计做出：{0}", LangMgr.GetText(recipe.Name)) : LangMgr.GetText("做不出菜");
        }
        else
        {
            mViewObj.TextRecipe.text = LangMgr.GetText("请放入食材");
        }
        mViewObj.TextCost.text = pot != null ? LangMgr.GetTextFormat("每份消耗{0}金币", pot.UseGold) : string.Empty;
        // Cooking stays disabled until at least one slot is filled.
        mViewObj.TBtnCook.Enabled = mSlotFruits.Count > 0;
    }

    /// <summary>
    /// Counts the slots holding fruitIdx; used for the remaining stock shown per ingredient, for
    /// the add limit, and to split stock across repeated slots when sizing a batch.
    /// </summary>
    private int CountInSlots(int fruitIdx)
    {
        int count = 0;
        for (int i = 0; i < mSlotFruits.Count; i++)
        {
            if (mSlotFruits[i] == fruitIdx) count++;
        }
        return count;
    }

    private void BtnEvt_SelectPot(int potIdx)
    {
        // Switching pots clears the slots; Fresh then moves the selected marker and calls
        // FreshPot.
        mPotIdx = potIdx;
        mSlotFruits.Clear();
        Fresh();
    }

    private void BtnEvt_AddFruit(FoodFruitsInfo info, int slotNum)
    {
        // Refuses when every slot is full or all owned units of this fruit are already placed,
        // e.g. CurNum 2 with two slots already holding it.
        if (mSlotFruits.Count >= slotNum || CountInSlots(info.Idx) >= info.CurNum)
        {
            return;
        }
        mSlotFruits.Add(info.Idx);
        FreshPot();
    }

    private void BtnEvt_RemoveFruit(int slot)
    {
        // Ignores clicks on slots past the filled count.
        if (slot < mSlotFruits.Count)
        {
            mSlotFruits.RemoveAt(slot);
            FreshPot();
        }
    }

    /// <summary>
    /// 份数受锅的上限、批量上限和食材数量限制；能做的份数达到批量下限时选择份数，否则做一份
    /// </summary>
    private void BtnEvt_Cook()
    {
        CFoodPot pot = CFoodPot.Fetcher.GetCFoodPotNoCopy(mPotIdx);
        if (pot == null || mSlotFruits.Count == 0)
        {
            return;
        }
        // Start from the smaller of the pot's own limit and the global batch cap.
        int maxNum = Mathf.Min(pot.MaxNumber, GameConstUtils.max_food_procude_batch_num);
        for (int i = 0; i < mSlotFruits.Count; i++)
        {
            // Each fruit caps portions at owned units divided by the number of slots it fills.
            // Example: fruit 5 in two slots with 7 owned gives 3; a fruit in one slot with 2 owned
            // then lowers maxNum to 2. A repeated fruit gives the same value again, and the
            // divisor is at least 1 because the fruit is in a slot.
            maxNum = Mathf.Min(maxNum, PlayerPrefsBridge.Instance.GetFoodFruitNum(mSlotFruits[i]) / CountInSlots(mSlotFruits[i]));
        }
        // At or above the configured minimum, the batch window takes maxNum and the gold per
        // portion and calls Cook with the chosen count; below it one portion is cooked directly.
        if (maxNum >= GameConstUtils.min_can_food_produce_batch_num)
        {
            UIRootMgr.Instance.OpenWindow<Window_BatchProduceFood>(WinName.Window_BatchProduceFood).OpenWindow(maxNum, pot.UseGold, Cook);
        }
        else
        {
            Cook(1);
        }
    }

    private void Cook(int num)
    {
        // Sends a new list copied from the slots, so later edits to mSlotFruits do not change the
        // request.
        GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_FoodKitchenCook(num, mPotIdx, new List<int>(mSlotFruits)), true);
    }

    private void S2C_FoodKitchenCook(BinaryReader ios)
    {
        // Clears the loading flag before handling the reply.
        UIRootMgr.Instance.IsLoading = false;
        var msg = MessageBridge.Instance.GetPacket_S2C<SymmetricPacket.S2C_FoodKitchenCook>(SymmetricEnum.FoodKitchenCook, ios);
        AchieveAccessor achieve = PlayerPrefsBridge.Instance.AchieveAccessor;
        // 做出过的菜（食物图鉴）
        achieve.CheckAchieveFinish(CAchievement.ConEnum.FoodBinary, 0, () =>
        {
            // The reply's food collection bits are stored inside the achievement check's callback.
            achieve.FoodBinary = msg.FoodBinary;
        });
        LobbySceneMainUIMgr.Instance.ShowDropInfoWithIcon(msg.DropList);

        // The batch window is closed if it is open; then the slots are emptied and everything is
        // redrawn, since ingredient counts changed.
        Window_BatchProduceFood batch = UIRootMgr.Instance.GetOpenWindow<Window_BatchProduceFood>(WinName.Window_BatchProduceFood);
        if (batch != null)
        {
            batch.CloseWindow();
        }
        mSlotFruits.Clear();
        Fresh();
    }
}
