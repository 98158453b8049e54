/*
 * Android implementation of the notification base. It keeps a static instance and initializes the
 * native LocalNotification layer when it is created. It schedules exact alarms through
 * LocalNotification.SendNotification and cancels them by rebuilding the same IDs from notification
 * type and player.
 */
using static LocalNotification;
using UnityEngine;
using UnityEngine.Networking;

public class LocalNotificationAndroid : LocalNotificationBase
{
    static LocalNotificationAndroid mInstance = null;
    public static LocalNotificationAndroid Instance
    {
        get
        {
            return mInstance;
        }
    }

    public static void CreateInstance()
    {
        // Each call replaces the instance and runs the native initialization again.
        mInstance = new LocalNotificationAndroid();

        LocalNotification.InitLocalNotification();
    }

    public override void NotificationMessage(int msgId, string title, string message, long time, AlarmType type = AlarmType.LastTime)
    {
        base.NotificationMessage(msgId, title, message, time, type);

        LocalNotification.SendNotification(msgId, time, title, message, new Color32(0xff, 0x44, 0x44, 0xff), true, true, true, "", LocalNotification.NotificationExecuteMode.Exact);
    }

    public override void CancelNotify(int playerId = 0)
    {
        base.CancelNotify(playerId);

        if (playerId == 0)
        {
            return;
        }

        // Rebuilds the IDs for type values 0 and 1; a player id of 0 has already returned above,
        // so nothing is cancelled for it.
        for (int i = 0; i < 2; i++)
        {
            int msgID = GetMsgID((NotifyType)i, playerId);
            LocalNotification.CancelNotification(msgID);
        }
    }
}
