/// <summary>
/// 游戏启动状态：进入大厅后为 Playing
/// </summary>
public static class GameLauncher
{
    public enum LauncherState
    {
        None = 0,
        Playing,
    }

    /// <summary>
    /// Starts at None; this class never changes it, so callers set it.
    /// </summary>
    public static LauncherState CurLauncherState = LauncherState.None;
}
