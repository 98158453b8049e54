/// <summary>
/// Local notification kinds. The message id is type * 10000000 + playerId, and
/// LocalNotificationAndroid cancels types 0 and 1, so the two real notifications come first and
/// None, which schedules nothing, comes last.
/// </summary>
public enum NotifyType
{
    ZazenFinish = 0,
    RetreatFinish,
    None,
}
