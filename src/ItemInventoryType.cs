/// <summary>
/// None counts the whole inventory; it is the default of InventoryMap.GetInventoryCount.
/// </summary>
public enum ItemInventoryType
{
    None = 0,
    Sundry,
}
