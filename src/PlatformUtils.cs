/// <summary>
/// 运行环境和平台
/// </summary>
public static class PlatformUtils
{
    /// <summary>
    /// Starts as Standalone. PlatformTy has no initializer, so it reads as Android (0) until it is
    /// set.
    /// </summary>
    private static EnviormentType mEnviormentTy = EnviormentType.Standalone;

    public static EnviormentType EnviormentTy
    {
        get { return mEnviormentTy; }
        set { mEnviormentTy = value; }
    }

    /// <summary>
    /// 注册时上报的平台
    /// </summary>
    public static PlatformType PlatformTy { get; set; }
}
