// Runs a dungeon map's script: the text CMindTreeMap holds (Content, plain after its Serialize
// takes the table's mask off; keep it ASCII, so the masked bytes stay valid UTF-8).
//
// Content is a plain node list:
//   node { ";" node }          node = id "," type "," parent { "," value }
// id is a number unique in the script, parent the id of the node it belongs to (0: top level),
// type a MindTreeNodeType name (any case), values are integers; spaces and line breaks around the
// parts are free. A node's children keep the order of the list. The top level holds one
// map node per place of CMapData.Terrain, its value the place (index in Terrain); clicking the
// place runs the map node's children in order. The kinds a list runs:
//   setMsg,dialog                    adds CDialog dialog's Desc to the map's message log
//   setEnter,pos,pos..               shows those places (saved terrain status 1)
//   setPlace,dialog1,dialog2         Window_DungeonPlace: dialog1's and dialog2's Desc; dialog2's
//                                    Buttons are the options, option i runs child i's children
//   setTalk,dialog,hero,slot         Window_DungeonDialog: hero < 10 is a DevelopHeroList index,
//                                    else a CHero idx; slot 0/1 is the portrait; a tap runs child
//                                    0's children
//   setBattle,enemy[,scene]          EnterPVE against CBattleSetting enemy (scene: the PVESceneType
//                                    byte, 0 if left out); a win runs child 0's children, else child 1's
//   setEvent,event                   saves CMapEvent event as done and shows it (Window_DungeonEnd)
//   setEnd,event                     saves end event (a CMapEvent of type End); the map can end
//   condition                        a group: as a child of the three above it is a branch, in a
//                                    list its children run
// Example: 1,map,0,0; 2,setPlace,1,3001,3002; 3,condition,2; 4,setMsg,3,3003; 5,setEnter,3,1; 6,condition,2
using System;
using System.Collections.Generic;

public class MindTreeMapCtrl
{
    public int MapIdx = 1002100001;
    /// <summary>
    /// Each instance starts with its own empty node map, keyed by int.
    /// </summary>
    public Dictionary<int, MindTreeNode> mMapDict = new Dictionary<int, MindTreeNode>();
    public static MindTreeMapCtrl Instance { get; private set; }
    public MindTreeMapCtrl()
    {
        
    }

    public Action<string> OnSendMessage;
    public Action<List<int>> OnUnlockTerrain;
    public Action<bool> OnMapEnd;

    private CMapData mMapData;
    private int mCurPos;

    /// <summary>
    /// Reads the map's script into mMapDict (keyed by the map nodes' place) and makes the new
    /// controller Instance.
    /// </summary>
    public static MindTreeMapCtrl CreateInstance(CMindTreeMap mindTreeMap, CMapData mapData)
    {
        MindTreeMapCtrl ctrl = new MindTreeMapCtrl();
        ctrl.MapIdx = mapData.Idx;
        ctrl.mMapData = mapData;
        List<MindTreeNode> rootList = Parse(mindTreeMap.Idx, mindTreeMap.GetContent() ?? string.Empty);
        for (int i = 0; i < rootList.Count; i++)
        {
            if (rootList[i].Type == MindTreeNodeType.map)
            {
                ctrl.mMapDict[rootList[i].TryGetInt(0)] = rootList[i];
            }
            else
            {
                TDebug.LogErrorFormat("地图脚本{0}的顶层节点不是map：{1}", mindTreeMap.Idx, rootList[i].CacheString);
            }
        }
        Instance = ctrl;
        return ctrl;
    }

    /// <summary>
    /// Builds the node trees of the script; returns the top-level nodes.
    /// </summary>
    private static List<MindTreeNode> Parse(int scriptIdx, string content)
    {
        Dictionary<int, MindTreeNode> nodeDict = new Dictionary<int, MindTreeNode>();
        List<MindTreeNode> nodeList = new List<MindTreeNode>();
        List<int> parentList = new List<int>();
        string[] items = content.Split(';');
        for (int i = 0; i < items.Length; i++)
        {
            string text = items[i].Trim();
            if (text.Length == 0)
            {
                continue;
            }
            string[] fields = text.Split(',');
            MindTreeNode node = new MindTreeNode();
            node.CacheString = text;
            int id = 0;
            int parent = 0;
            if (fields.Length < 3 || !int.TryParse(fields[0].Trim(), out id) || nodeDict.ContainsKey(id)
                || !Enum.TryParse(fields[1].Trim(), true, out node.Type) || !int.TryParse(fields[2].Trim(), out parent))
            {
                TDebug.LogErrorFormat("地图脚本{0}的节点写错了：{1}", scriptIdx, text);
                continue;
            }
            for (int j = 3; j < fields.Length; j++)
            {
                node.Values.Add(fields[j].Trim());
            }
            nodeDict[id] = node;
            nodeList.Add(node);
            parentList.Add(parent);
        }
        List<MindTreeNode> rootList = new List<MindTreeNode>();
        for (int i = 0; i < nodeList.Count; i++)
        {
            MindTreeNode parentNode;
            if (parentList[i] == 0)
            {
                rootList.Add(nodeList[i]);
            }
            else if (nodeDict.TryGetValue(parentList[i], out parentNode))
            {
                parentNode.ChildNode.Add(nodeList[i]);
            }
            else
            {
                TDebug.LogErrorFormat("地图脚本{0}没有节点{1}的父节点：{2}", scriptIdx, parentList[i], nodeList[i].CacheString);
            }
        }
        return rootList;
    }

    /// <summary>
    /// Logs every place of the map without a map node, and every node that a list cannot run or
    /// that lacks values.
    /// </summary>
    public static void CheckLegal(MindTreeMapCtrl ctrl)
    {
        foreach (var kv in ctrl.mMapData.GetTerrainItemDic())
        {
            if (!ctrl.mMapDict.ContainsKey(kv.Key))
            {
                TDebug.LogErrorFormat("地图{0}的地点{1}({2})没有map节点", ctrl.MapIdx, kv.Key, kv.Value.Name);
            }
        }
        foreach (var kv in ctrl.mMapDict)
        {
            CheckList(ctrl.MapIdx, kv.Value.ChildNode);
        }
    }

    private static void CheckList(int mapIdx, List<MindTreeNode> nodeList)
    {
        for (int i = 0; i < nodeList.Count; i++)
        {
            MindTreeNode node = nodeList[i];
            int valueNum = -1;
            switch (node.Type)
            {
                case MindTreeNodeType.condition:
                    valueNum = 0;
                    break;
                case MindTreeNodeType.setMsg:
                case MindTreeNodeType.setEnter:
                case MindTreeNodeType.setBattle:
                case MindTreeNodeType.setEvent:
                case MindTreeNodeType.setEnd:
                    valueNum = 1;
                    break;
                case MindTreeNodeType.setPlace:
                    valueNum = 2;
                    break;
                case MindTreeNodeType.setTalk:
                    valueNum = node.ChildNode.Count > 0 ? 3 : -1;
                    break;
            }
            if (valueNum < 0 || node.Values.Count < valueNum)
            {
                TDebug.LogErrorFormat("地图{0}的脚本节点不能执行：{1}", mapIdx, node.CacheString);
            }
            CheckList(mapIdx, node.ChildNode);
        }
    }

    public MindTreeNode GetNodeByPos(int pos)
    {
        MindTreeNode node;
        if (!mMapDict.TryGetValue(pos, out node))
        {
            return null;
        }
        mCurPos = pos;
        return node;
    }

    /// <summary>
    /// Runs the nodes in order; windows opened here run their own children when the player answers.
    /// </summary>
    public void StartDoList(List<MindTreeNode> nodeList)
    {
        for (int i = 0; i < nodeList.Count; i++)
        {
            DoNode(nodeList[i]);
        }
    }

    private void DoNode(MindTreeNode node)
    {
        switch (node.Type)
        {
            case MindTreeNodeType.condition:
                StartDoList(node.ChildNode);
                break;
            case MindTreeNodeType.setMsg:
                CDialog cDialog = CDialog.Fetcher.GetCDialogByNoCopy(node.TryGetInt(0));
                if (cDialog != null && OnSendMessage != null)
                {
                    OnSendMessage(cDialog.Desc);
                }
                break;
            case MindTreeNodeType.setEnter:
                List<int> posList = new List<int>();
                List<NetMapSaveItem> saveList = new List<NetMapSaveItem>();
                for (int i = 0; i < node.Values.Count; i++)
                {
                    posList.Add(node.TryGetInt(i));
                    saveList.Add(new NetMapSaveItem() { SaveType = DungeonMapAccessor.MapSaveType.TerrainStatus, SaveId = node.TryGetInt(i), SaveValue = 1 });
                }
                SetMapSave(saveList);
                if (OnUnlockTerrain != null)
                {
                    OnUnlockTerrain(posList);
                }
                break;
            case MindTreeNodeType.setPlace:
                MapTerrainItem terrainItem;
                mMapData.GetTerrainItemDic().TryGetValue(mCurPos, out terrainItem);
                UIRootMgr.Instance.OpenWindow<Window_DungeonPlace>(WinName.Window_DungeonPlace).OpenWindow(node, terrainItem != null ? terrainItem.Name : string.Empty);
                break;
            case MindTreeNodeType.setTalk:
                bool isNewDialog = UIRootMgr.Instance.GetOpenWindow<Window_DungeonDialog>(WinName.Window_DungeonDialog) == null;
                UIRootMgr.Instance.OpenWindow<Window_DungeonDialog>(WinName.Window_DungeonDialog).OpenWindow(node, isNewDialog);
                break;
            case MindTreeNodeType.setBattle:
                GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_EnterPVE(BattleType.My_Auto_Battle, node.TryGetInt(0), (PVESceneType)node.TryGetInt(1), MapIdx), true);
                BattleMgr.Instance.SetPveEndCallback((result) =>
                {
                    int branch = result == (int)BattleResultType.Win ? 0 : 1;
                    if (branch < node.ChildNode.Count)
                    {
                        StartDoList(node.ChildNode[branch].ChildNode);
                    }
                });
                break;
            case MindTreeNodeType.setEvent:
                SetMapSave(DungeonMapAccessor.MapSaveType.Event, node.TryGetInt(0));
                CMapEvent mapEvent = CMapEvent.Fetcher.GetCMapEventNoCopy(node.TryGetInt(0));
                if (mapEvent != null)
                {
                    // 掉落由服务器决定，没有回包带来，这里没有掉落
                    UIRootMgr.Instance.OpenWindow<Window_DungeonEnd>(WinName.Window_DungeonEnd).OpenWindow(mapEvent, new List<GoodsDrop>());
                }
                break;
            case MindTreeNodeType.setEnd:
                SetMapSave(DungeonMapAccessor.MapSaveType.End, node.TryGetInt(0));
                if (OnMapEnd != null)
                {
                    OnMapEnd(false);
                }
                break;
            default:
                TDebug.LogErrorFormat("地图{0}的脚本节点不能执行：{1}", MapIdx, node.CacheString);
                break;
        }
    }

    private void SetMapSave(DungeonMapAccessor.MapSaveType saveType, int saveId)
    {
        SetMapSave(new List<NetMapSaveItem>() { new NetMapSaveItem() { SaveType = saveType, SaveId = saveId, SaveValue = 1 } });
    }

    /// <summary>
    /// Applies the changes to this map's saved progress in DungeonMapAccessor.
    /// </summary>
    private void SetMapSave(List<NetMapSaveItem> saveList)
    {
        DungeonMapItem mapItem = PlayerPrefsBridge.Instance.DungeonMapAccessor.GetDungeonMapItem(MapIdx);
        if (mapItem == null)
        {
            TDebug.LogErrorFormat("没有地图{0}的存档", MapIdx);
            return;
        }
        mapItem.SetMapSave(saveList);
    }
}
