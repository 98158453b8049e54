/// <summary>
/// One change of a dungeon map's saved progress (DungeonMapItem.SetMapSave).
/// </summary>
public class NetMapSaveItem
{
    public DungeonMapAccessor.MapSaveType SaveType;

    public int SaveId;

    public int SaveValue;
}
