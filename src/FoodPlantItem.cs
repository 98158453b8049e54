/*
 * Holds one plant type: level, experience and grids keyed by position, read from a stream. The
 * owner sets PlantType after reading, and that value selects the level table rows used by
 * GetCurLevelExp.
 */
using System.Collections.Generic;
using System.IO;

/// <summary>
/// 植物信息
/// </summary>
public class FoodPlantItem
{
    /// <summary>
    /// 等级
    /// </summary>
    public int Level;
    public int Exp { private get; set; }
    public CFoodSeed.PlantEnum PlantType;
    public Dictionary<int, FoodPlantGrid> GridDic = new Dictionary<int, FoodPlantGrid>();

    public int GetCurLevelExp(out int levelMaxExp)
    {
        int empiricalValue = 0;
        if (Level > 1)
        {
            // The previous level's LevelExp is the base subtracted from both results; level 1 or a
            // missing row gives base 0.
            CFoodPlantLevel cfoodPlantLevel = CFoodPlantLevel.Fetcher.GetCFoodPlantLevelNoCopy(PlantType, Level - 1);
            if (cfoodPlantLevel != null)
            {
                empiricalValue = cfoodPlantLevel.LevelExp;
            }
        }
        CFoodPlantLevel cFoodPlantLevel = CFoodPlantLevel.Fetcher.GetCFoodPlantLevelNoCopy(PlantType, Level);
        levelMaxExp = cFoodPlantLevel != null ? cFoodPlantLevel.LevelExp : 0;
        levelMaxExp -= empiricalValue;
        // Example: level 3 with table values 100 for level 2 and 250 for level 3, and Exp 160,
        // gives 60 of 150.
        return Exp - empiricalValue;
    }

    public void ReadFrom(BinaryReader ios)
    {
        Level = ios.ReadByte();
        Exp = ios.ReadInt32();
        int count = ios.ReadByte();
        for(int i = 0; i < count ; i++)
        {
            int pos = ios.ReadByte();
            FoodPlantGrid grid = new FoodPlantGrid();
            grid.ReadFrom(ios);
            // Adds without clearing GridDic, so reading again into the same instance throws on a
            // repeated position.
            GridDic.Add(pos, grid);
        }
    }

    public bool IsHaveCanHarvest()
    {
        foreach(KeyValuePair<int , FoodPlantGrid> pair in GridDic)
        {
            if (pair.Value.CanHarvest())
            {
                return true;
            }
        }
        return false;
    }
}
