/// <summary>
/// Shared notification logic. RegisterNotification skips non-positive times and the None type,
/// fills a localized title and message (with the player's name) for the two finish types, builds
/// the ID with GetMsgID, and passes everything to the virtual NotificationMessage, which does
/// nothing here. GetMsgID returns type × 10,000,000 + playerId, so type value 1 with player 42
/// yields 10000042. Types not listed in the switch are still scheduled, with an empty title and
/// message.
/// </summary>
public class LocalNotificationBase
{
    public virtual void NotificationMessage(int msgId, string title, string message, long time, AlarmType type = AlarmType.LastTime)
    {
    }

    public virtual void CancelNotify(int playerId = 0)
    {

    }

    protected int GetMsgID(NotifyType type, int playerId)
    {
        //推送id规则 推送类型 + playerid
        return (int)type * 10000000 + playerId;
    }

    public void RegisterNotification(NotifyType type, long timeSecond, int playerId)
    {
        if (timeSecond <= 0)
        {
            return;
        }

        string title = string.Empty;
        string msg = string.Empty;

        int msgId = GetMsgID(type, playerId);

        switch (type)
        {
            case NotifyType.None:
                return;
            case NotifyType.ZazenFinish:
                {
                    title = CLobbyDialogue.GetDescStr("desc_notify_zazenfinishtitle");
                    msg = CLobbyDialogue.GetDescStr("desc_notify_zazenfinish", PlayerPrefsBridge.Instance.PlayerData.Name);
                    break;
                }
            case NotifyType.RetreatFinish:
                {
                    title = CLobbyDialogue.GetDescStr("desc_notify_retreatfinishtitle");
                    msg = CLobbyDialogue.GetDescStr("desc_notify_retreatfinish", PlayerPrefsBridge.Instance.PlayerData.Name);
                    break;
                }
        }

        NotificationMessage(msgId, title, msg, timeSecond);
    }

}
