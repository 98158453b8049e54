/*
 * Lists the special-training maps of one tier that the player has unlock records for, each with
 * its area progress, plus today's remaining training count from SpTrainAccessor. OpenWindow builds
 * the ViewObj once, and Init rebuilds the whole list on every open.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 特训开始页（WindowBig_SpTrain 的子页签）：index 为特训等级（1 初级，2 高级，与 CTrainSpMap.Type 相同），
/// 显示今日剩余特训次数，并列出该等级下有解锁记录的特训地图及其地域进度。
/// 本版本没有开始特训的协议，页面只显示数据，由 WindowBig_SpTrain 关闭。
/// </summary>
public class Window_SpTrainStart : WindowBase
{
    public class MapObj : SmallViewObj
    {
        public Text TextName;
        public Text TextProgress;

        /// <summary>
        /// A row that already has a view is not looked up again when the instance is reused.
        /// </summary>
        public override void Init(UIViewBase view)
        {
            if (View != null)
            {
                return;
            }
            base.Init(view);
            TextName = view.GetCommon<Text>("TextName");
            TextProgress = view.GetCommon<Text>("TextProgress");
        }
    }

    public class ViewObj
    {
        public Text TextRemainNum;
        public MGridLayoutGroup RootMap;
        public GameObject Part_ItemSpTrainMap;

        public ViewObj(UIViewBase view)
        {
            TextRemainNum = view.GetCommon<Text>("TextRemainNum");
            RootMap = view.GetCommon<MGridLayoutGroup>("RootMap");
            Part_ItemSpTrainMap = view.GetCommon<GameObject>("Part_ItemSpTrainMap");
        }
    }

    private ViewObj mViewObj;
    private List<MapObj> mMapObjList = new List<MapObj>();

    public void OpenWindow(int index)
    {
        if (mViewObj == null)
        {
            mViewObj = new ViewObj(mViewBase);
        }
        OpenWin();
        Init(index);
    }

    private void Init(int index)
    {
        SpTrainAccessor spAccessor = PlayerPrefsBridge.Instance.SpTrainAccessor;
        mViewObj.TextRemainNum.text = LangMgr.GetTextFormat("今日剩余特训次数：{0}", spAccessor.GetRemainTrainNum());

        List<CTrainSpMap> mapList = new List<CTrainSpMap>();
        // Only maps with an unlock record are considered; keys with no map config, or whose Type
        // differs from the requested tier, are skipped.
        foreach (int mapIdx in spAccessor.UnLockEnemyBinary.Keys)
        {
            CTrainSpMap map = CTrainSpMap.Fetcher.GetCTrainSpMapNoCopy(mapIdx);
            if (map != null && map.Type == index)
            {
                mapList.Add(map);
            }
        }
        // Sorted by Idx so rows appear in config order regardless of the dictionary's key order.
        mapList.Sort((x, y) => x.Idx.CompareTo(y.Idx));

        // Row instances are reused across opens and resized to the filtered count, so an empty
        // filter leaves no rows.
        mMapObjList = TAppUtility.Instance.AddViewInstantiate(mMapObjList, mViewObj.Part_ItemSpTrainMap, mViewObj.RootMap, mapList.Count);
        for (int i = 0; i < mapList.Count; i++)
        {
            mMapObjList[i].TextName.text = mapList[i].Name;
            mMapObjList[i].TextProgress.text = LangMgr.GetTextFormat("地域进度：{0}%", spAccessor.GetSpMapUnlockPercentage(mapList[i]).ToString_100("f1"));
        }
    }
}
