/// <summary>
/// Scene a PVE battle belongs to, sent as a byte. No caller names a member yet.
/// </summary>
public enum PVESceneType : byte
{
}
