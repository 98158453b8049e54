/*
 * iOS counterpart that only keeps a static instance; both overrides are empty, so registering
 * builds the text and the ID but schedules and cancels nothing.
 */
using UnityEngine;

public class LocalNotificationIOS : LocalNotificationBase
{
    static LocalNotificationIOS mInstance = null;
    public static LocalNotificationIOS Instance
    {
        get
        {
            return mInstance;
        }
    }

    public static void CreateInstance()
    {
        mInstance = new LocalNotificationIOS();
    }

    public override void NotificationMessage(int msgId, string title, string message, long time, AlarmType type = AlarmType.LastTime)
    {
    }

    public override void CancelNotify(int playerId = 0)
    {
    }

}
