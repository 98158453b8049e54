/// <summary>
/// For an item map, None counts Stuff items; it is the default of InventoryMap.GetInventoryCount.
/// </summary>
public enum ItemInventoryType
{
    None = 0,
    Sundry,
}
