/*
 * Checks whether a feature's unlock condition is met and finds features that a value change has
 * just unlocked. The two-argument overload first records the features under the given condition
 * that are still closed. It then runs the caller's change and checks them again. The change must
 * therefore happen inside setValueDel, or nothing will be detected.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 功能开放条件：按 CModuleOpen 的条件判断功能是否开放；条件值改变后把新开放的功能加入大厅的新功能提示
/// </summary>
public static class GameConditionMgr
{
    /// <summary>
    /// 条件值：地宫地图为 Panel_ModuleOpen.CurGuideMapIdx，评定为 Panel_ModuleOpen.DevelopEnd，达到 Value 即开放
    /// </summary>
    public static bool CheckModuleOpen(CModuleOpen moduleOpen)
    {
        if (moduleOpen == null)
        {
            return false;
        }
        switch (moduleOpen.Condition)
        {
            case CModuleOpen.ConditionEnum.DungeonMap:
                return Panel_ModuleOpen.CurGuideMapIdx >= moduleOpen.Value;
            case CModuleOpen.ConditionEnum.FinishDevelop:
                return Panel_ModuleOpen.DevelopEnd >= moduleOpen.Value;
            default:
                // Any other condition kind counts as met.
                return true;
        }
    }

    /// <summary>
    /// setValueDel 改变 condition 的条件值；改变前未开放、改变后开放的功能加入新功能提示
    /// </summary>
    public static void CheckModuleOpen(CModuleOpen.ConditionEnum condition, Action setValueDel)
    {
        List<CModuleOpen> closeList = new List<CModuleOpen>();
        foreach (CModuleOpen.FunctionEnum function in Enum.GetValues(typeof(CModuleOpen.FunctionEnum)))
        {
            CModuleOpen mo = CModuleOpen.Fetcher.GetCModuleOpenNoCopy(function);
            // Features with no table entry are skipped; only still-closed ones under this
            // condition are remembered.
            if (mo != null && mo.Condition == condition && !CheckModuleOpen(mo))
            {
                closeList.Add(mo);
            }
        }
        if (setValueDel != null)
        {
            setValueDel();
        }
        for (int i = 0; i < closeList.Count; i++)
        {
            // Without a lobby UI, newly opened features get no tip, and nothing retries later.
            if (CheckModuleOpen(closeList[i]) && LobbySceneMainUIMgr.Instance != null)
            {
                LobbySceneMainUIMgr.Instance.PanelModuleOpen.AppendModuleOpenTips(closeList[i].Function);
            }
        }
    }
}
