/*
 * Drives the start scene: Awake registers this manager in MainUIMgrContainer, _Init sets up the
 * SDK bridge and opens its login window, and StartEnterRole switches the launcher to Playing and
 * initializes the lobby manager.
 */
using UnityEngine;

/// <summary>
/// 开始场景的主界面管理：打开登录界面；登录（或创角）完成后进入大厅
/// </summary>
public class StartSceneMainUIMgr : BaseMainUIMgr
{
    private void Awake()
    {
        MainUIMgrContainer.StartUI = this;
    }

    public override void _Init()
    {
        GameSDKBridge.Instance.Init();
        GameSDKBridge.Instance.OpenLoginWindow();
    }

    /// <summary>
    /// 角色进入游戏：创建（或恢复）大厅主界面
    /// </summary>
    public void StartEnterRole()
    {
        GameLauncher.CurLauncherState = GameLauncher.LauncherState.Playing;
        LobbySceneMainUIMgr lobby = LobbySceneMainUIMgr.Instance;
        if (lobby == null)
        {
            lobby = new GameObject("LobbySceneMainUIMgr").AddComponent<LobbySceneMainUIMgr>();
        }
        lobby._Init();
    }
}
