/// <summary>
/// Module names whose unlock level is the CGameConst entry of the same name
/// (GameConstUtils.GetNewModuleUnlockLevel). No caller names a member yet.
/// </summary>
public enum ModuleType
{
}
