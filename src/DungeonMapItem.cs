/*
 * Stores one dungeon map's saved progress: status maps for terrain cells, events and end points,
 * plus a map from hero position to item. ReadFrom loads all of them from a binary stream.
 * SetMapSave applies incremental save entries by type and marks the map as entered.
 * GetMapTerrainItemDic copies the stored terrain statuses onto the terrain items taken from map
 * data. CanEnd checks whether any stored end entry refers to an end-type map event.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// 迷宫地图项
/// </summary>
public class DungeonMapItem {
    // 迷宫地图 Id
    public int MapIdx;

    // 是否已经被初始化过(迷宫门到终点只能进去一次的特色)
    public bool IsInit;

    // 是否已经被进入过
    public bool IsEntered;

    /// <summary>
    ///  地形位置对应的图标ID
    /// key   : 在配表中的位置(即MapIconTable.Pos，初始化地形的时候要更新位置到左手和右手, 无序的点)
    /// value : Status状态(没进去过的为-1, 进去过并且显示的为1(是否显示的标志以终点为主，其他的地形显示的大小)
    /// 如果不在集合里面那么就显示为没有
    /// 在移动之前或者发生变化之后
    /// 获取到地形所有的status值显示
    /// </summary>
    public Dictionary<int, int> TerrainStatusMap = new Dictionary<int, int>();

    /// <summary>
    /// 事件
    /// </summary>
    public Dictionary<int, int> EventStatusMap = new Dictionary<int, int>();

    /// <summary>
    /// 终点
    /// </summary>
    public Dictionary<int, int> EndStatusMap = new Dictionary<int, int>();

    /// <summary>
    /// 道具
    /// </summary>
    public Dictionary<int, int> HeroPosInventoryMap = new Dictionary<int, int>();

    /// <summary>
    /// 从二进制流读取数据
    /// </summary>
    /// <param name="ios"></param>
    public void ReadFrom(BinaryReader ios) {
        // Field order and widths must match the stream. Terrain keys are 16-bit, event and end
        // keys are 32-bit, and all three of their values are one byte. Item keys are one byte and
        // item values are 32-bit.
        MapIdx = ios.ReadInt32();

        int count = ios.ReadByte();
        TerrainStatusMap = new Dictionary<int, int>();
        for (int i = 0; i < count; ++i) {
            int key = ios.ReadInt16();
            int value = ios.ReadByte();
            TerrainStatusMap[key] = value;
        }

        count = ios.ReadByte();
        EventStatusMap = new Dictionary<int, int>();
        for (int i = 0; i < count; ++i) {
            int key = ios.ReadInt32();
            int value = ios.ReadByte();
            EventStatusMap[key] = value;
        }

        count = ios.ReadByte();
        EndStatusMap = new Dictionary<int, int>();
        for (int i = 0; i < count; ++i) {
            int key = ios.ReadInt32();
            int value = ios.ReadByte();
            EndStatusMap[key] = value;
        }

        count = ios.ReadByte();
        HeroPosInventoryMap = new Dictionary<int, int>();
        for (int i = 0; i < count; ++i) {
            int key = ios.ReadByte();
            int value = ios.ReadInt32();
            HeroPosInventoryMap[key] = value;
        }
    }

    /// <summary>
    /// 是否已经到达过终点
    /// </summary>
    public bool CanEnd() {
        // Only the keys are checked; the stored status values play no part.
        foreach (var item in EndStatusMap) {
            var cmapEvent = CMapEvent.Fetcher.GetCMapEventNoCopy(item.Key);
            if (cmapEvent.Type == CMapEvent.MapEventType.End) {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// 设置地图存储
    /// </summary>
    /// <param name="saveList"></param>
    public void SetMapSave(List<NetMapSaveItem> saveList) {
        for (int i = 0; i < saveList.Count; i++) {
            SetMapSave(saveList[i].SaveType, saveList[i].SaveId, saveList[i].SaveValue);
        }
    }

    public void SetMapSave(DungeonMapAccessor.MapSaveType saveType, int saveId, int saveValue) {
        // Set even for save types the switch ignores, such as Item or None, which change no map.
        IsEntered = true; // 设置地图已经进入过
        switch (saveType) {
            case DungeonMapAccessor.MapSaveType.Event:
            if (EventStatusMap.ContainsKey(saveId)) {
                EventStatusMap[saveId] = saveValue;
            } else {
                // New entries are clamped to at least 0, but updates to existing entries store the
                // value as given. For example, a new saveValue of -1 is stored as 0, while -1
                // written over an existing entry stays -1.
                EventStatusMap.Add(saveId, Mathf.Max(0, saveValue));
            }

            break;
            case DungeonMapAccessor.MapSaveType.TerrainStatus:
            if (TerrainStatusMap.ContainsKey(saveId)) {
                TerrainStatusMap[saveId] = saveValue;
            } else {
                TerrainStatusMap.Add(saveId, Mathf.Max(0, saveValue));
            }

            break;
            case DungeonMapAccessor.MapSaveType.End:
            if (EndStatusMap.ContainsKey(saveId)) {
                EndStatusMap[saveId] = saveValue;
            } else {
                EndStatusMap.Add(saveId, Mathf.Max(0, saveValue));
            }

            break;
        }
    }

    /// <summary>
    /// 获取地图地形Item
    /// </summary>
    /// <param name="mapData"></param>
    /// <returns></returns>
    public Dictionary<int, MapTerrainItem> GetMapTerrainItemDic(CMapData mapData) {
        if (mapData == null) {
            return null;
        }

        // Statuses are written onto the MapTerrainItem objects held in this dictionary, and the
        // same dictionary is then returned.
        var terrainItemDic = mapData.GetTerrainItemDic();

        // 初始化Status
        foreach (var item in TerrainStatusMap) {
            // Stored positions missing from the map data are skipped, and cells with no stored
            // status keep their existing Status.
            if (terrainItemDic.ContainsKey(item.Key)) {
                terrainItemDic[item.Key].Status = item.Value;
            }
        }

        return terrainItemDic;
    }
}
