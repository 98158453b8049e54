/// <summary>
/// Client platform, sent as one byte.
/// </summary>
public enum PlatformType : byte
{
    Android = 0,
    iOS,
}
