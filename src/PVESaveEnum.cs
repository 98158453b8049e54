/// <summary>
/// Where the server keeps a saved battle for replay; written as one byte.
/// </summary>
public enum PVESaveEnum : byte
{
    LobbyRedis = 0,
    Mongo,
}
