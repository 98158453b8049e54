/// <summary>
/// 只在本次运行中保留的标记
/// </summary>
public class TempStorage
{
    private static TempStorage mInstance;
    public static TempStorage Instance { get { if (mInstance == null) { mInstance = new TempStorage(); } return mInstance; } }

    /// <summary>
    /// 团队升级了,等结算界面提示
    /// </summary>
    public bool IsTeamLevelUp = false;

    /// <summary>
    /// 武馆升级了,等排行界面提示
    /// </summary>
    public bool IsTowerLevelUp = false;
}
