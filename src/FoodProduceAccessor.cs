/*
 * Holds the kitchen state read from a stream: level, experience and one FoodPlantItem per plant
 * type. The harvest checks walk from here to each plant and then to each grid's seed timing. The
 * static CaculateRecipe is independent of this state: it sums fruit colour values and looks up the
 * matching recipe.
 */
using System.Collections.Generic;
using System.IO;

/// <summary>
/// 厨房类
/// </summary>
public class FoodProduceAccessor
{
    /// <summary>
    /// 厨房等级
    /// </summary>
    public int KitchenLevel;
    public int KitchenExp { private get; set; }
    /// <summary>
    /// 植物
    /// </summary>
    public Dictionary<CFoodSeed.PlantEnum, FoodPlantItem> FoodPlantDic = new Dictionary<CFoodSeed.PlantEnum, FoodPlantItem>();
    /// <summary>
    /// 当前ID
    /// </summary>
    public int CurEvent;

    /// <summary>
    /// Same scheme as FoodPlantItem.GetCurLevelExp, using kitchen level rows: returns experience
    /// within the current level and outputs that level's span.
    /// </summary>
    public int GetCurLevelExp(out int levelMaxExp)
    {
        int empiricalValue = 0;
        if (KitchenLevel > 1)
        {
            CFoodKitchen cfoodKitchen = CFoodKitchen.Fetcher.GetCFoodKitchenNoCopy(KitchenLevel - 1);
            if (cfoodKitchen != null)
            {
                empiricalValue = cfoodKitchen.LevelExp;
            }
        }
        CFoodKitchen cFoodKitchen = CFoodKitchen.Fetcher.GetCFoodKitchenNoCopy(KitchenLevel);
        levelMaxExp = cFoodKitchen != null ? cFoodKitchen.LevelExp : 0;
        levelMaxExp -= empiricalValue;
        return KitchenExp - empiricalValue;
    }

    public void ReadFrom(BinaryReader ios)
    {
        KitchenLevel = ios.ReadByte();
        KitchenExp = ios.ReadInt32();
        int plantCount = ios.ReadByte();
        FoodPlantDic = new Dictionary<CFoodSeed.PlantEnum, FoodPlantItem>();
        for (int i=0;i < plantCount;i++)
        {
            CFoodSeed.PlantEnum plantEnum =(CFoodSeed.PlantEnum)ios.ReadByte();
            FoodPlantItem item = new FoodPlantItem();
            item.ReadFrom(ios);
            // PlantType is set after the plant's own ReadFrom, which does not read it.
            item.PlantType = plantEnum;
            // Add throws if the stream repeats a plant type.
            FoodPlantDic.Add(plantEnum, item);
        }
    }

    public List<CFoodSeed.PlantEnum> GetOwnPlantType()
    {
        List<CFoodSeed.PlantEnum> result = new List<CFoodSeed.PlantEnum>();
        // Always returns enum values 1, 2 and 3, whatever FoodPlantDic holds.
        for(int i = 1; i < 4; i++)
        {
            result.Add((CFoodSeed.PlantEnum)i);
        }
        return result;
    }

    public bool IsPlantCanHarvest(CFoodSeed.PlantEnum plantEnum)
    {
        // Only the three listed types are checked; any other value, or a type not in FoodPlantDic,
        // gives false.
        switch(plantEnum)
        {
            case CFoodSeed.PlantEnum.YingTu:
            case CFoodSeed.PlantEnum.ShuiChi:
            case CFoodSeed.PlantEnum.ShiDi:
                FoodPlantItem foodPlantItem;
                if (FoodPlantDic.TryGetValue(plantEnum, out foodPlantItem))
                {
                    return foodPlantItem.IsHaveCanHarvest();
                }
                break;
        }
        return false;
    }

    public bool IsAnyPlantCanHarvest()
    {
        foreach(KeyValuePair<CFoodSeed.PlantEnum , FoodPlantItem> pair in FoodPlantDic)
        {
            if (pair.Value.IsHaveCanHarvest())
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 计算烹饪后的食物
    /// </summary>
    /// <param name="fruitList"></param>
    /// <returns></returns>
    public static CFoodRecipe CaculateRecipe(CFoodFruit[] fruitList, int unitNum)
    {
        int[] colorArray;
        colorArray = new int[GameConstUtils.max_food_cook_color];
        foreach (CFoodFruit fruit in fruitList)
        {
            // Slots 0 to 4 are written, so max_food_cook_color must be at least 5.
            colorArray[0] += fruit.RedValue * unitNum;
            colorArray[1] += fruit.BlueValue * unitNum;
            colorArray[2] += fruit.GreenValue * unitNum;
            colorArray[3] += fruit.OrangeValue * unitNum;
            colorArray[4] += fruit.VioletValue * unitNum;
        }
        for (int i = 0; i < colorArray.Length; i++)
        {
            if (colorArray[i] < 0) // 合并值可能为负数，植物的值可以为负
            {
                // Example: red values 3 and -1 with unitNum 2 sum to 4; a sum of -2 would become
                // 0.
                colorArray[i] = 0;
            }
        }
        // The recipe is found by the whole clamped colour vector.
        CFoodRecipe result = CFoodRecipe.Fetcher.GetFoodRecipeNoCopy(colorArray);
        return result;
    }
}
