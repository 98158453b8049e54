/// <summary>
/// 各场景主界面管理的入口：开始场景（登录）和大厅
/// </summary>
public static class MainUIMgrContainer
{
    public static StartSceneMainUIMgr StartUI;

    /// <summary>
    /// Reads the instance set in the lobby manager's Awake, so this is null before that component
    /// wakes.
    /// </summary>
    public static LobbySceneMainUIMgr LobbyUI
    {
        get { return LobbySceneMainUIMgr.Instance; }
    }
}
