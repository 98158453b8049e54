/*
 * Looks up double-race data by sort key; GetDoubleRaceItem returns the stored item, or null when
 * the key is absent.
 */
using System.Collections.Generic;

public class DoubleRaceAccessor
{
    public Dictionary<int, DoubleRaceItem> DoubleRaceItemDic = new Dictionary<int, DoubleRaceItem>();

    public DoubleRaceItem GetDoubleRaceItem(int sort)
    {
        DoubleRaceItem item;
        if (DoubleRaceItemDic.TryGetValue(sort, out item))
        {
            return item;
        }
        return null;
    }
}
