using System.Collections.Generic;
using System.IO;

public class DungeonMapAccessor {
    /* 定义与CMapSave中一致 */
    public enum MapSaveType : byte {
        None,

        /// <summary>
        /// 地形状态
        /// </summary>
        TerrainStatus,

        /// <summary>
        /// 事件
        /// </summary>
        Event,

        /// <summary>
        /// 终点状态
        /// </summary>
        End,

        /// <summary>
        /// 道具
        /// </summary>    
        Item,
    }

    /// <summary>
    /// 引导用地下城地图ID
    /// </summary>
    public int CurGuideDungeonMapIdx;

    /// <summary>
    /// 所有的地下城地图项
    /// </summary>
    public Dictionary<int, DungeonMapItem> DungeonMapDic { get; private set; } = new Dictionary<int, DungeonMapItem>();

    /// <summary>
    /// 是否已经初始化
    /// </summary>
    public bool IsInit;

    /// <summary>
    /// 根据地图ID获取地下城地图项
    /// </summary>
    /// <param name="mapIdx">mapIdx</param>
    /// <returns></returns>
    public DungeonMapItem GetDungeonMapItem(int mapIdx) {
        // Unknown ids return null. GetMapTerrainItemDic passes that null on.
        if (DungeonMapDic.ContainsKey(mapIdx)) {
            return DungeonMapDic[mapIdx];
        }

        return null;
    }

    /// <summary>
    /// 获取地图地形项
    /// </summary>
    /// <param name="mapData"></param>
    /// <returns></returns>
    public Dictionary<int, MapTerrainItem> GetMapTerrainItemDic(CMapData mapData) {
        DungeonMapItem item = GetDungeonMapItem(mapData.Idx);
        if (item == null) {
            return null;
        }
        return item.GetMapTerrainItemDic(mapData);
    }

    /// <summary>
    /// 从二进制流读取数据
    /// </summary>
    /// <param name="ios"></param>
    public void ReadFrom(BinaryReader ios) {
        // Layout is an Int32 guide map id, a byte count (at most 255 maps), then for each map an
        // Int32 key and the item's own record.
        CurGuideDungeonMapIdx = ios.ReadInt32();

        int count = ios.ReadByte();
        DungeonMapDic = new Dictionary<int, DungeonMapItem>();
        for (int i = 0; i < count; ++i) {
            int mapIdx = ios.ReadInt32();
            var dungeonMapItem = new DungeonMapItem();
            dungeonMapItem.ReadFrom(ios);
            // The key is the outer id. The item's own MapIdx is read separately and is not
            // compared with it. A repeated key keeps the last item.
            DungeonMapDic[mapIdx] = dungeonMapItem;
        }
    }
}
