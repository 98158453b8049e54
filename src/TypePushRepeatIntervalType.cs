/// <summary>
/// Repeat interval of a pushed notification, stored as an int by SDKTypeData.SetData. No caller
/// names a member yet.
/// </summary>
public enum TypePushRepeatIntervalType
{
}
