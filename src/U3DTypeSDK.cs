/// <summary>
/// Declares a private volatile static field and a public static Instance field, and nothing more.
/// </summary>
public class U3DTypeSDK
{
    private static volatile U3DTypeSDK mInstance;

    public static U3DTypeSDK Instance;
}
