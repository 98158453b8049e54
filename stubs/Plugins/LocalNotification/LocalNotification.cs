// Plain stand-in of the Android local-notification plug-in (LocalNotification) for the .NET build: no
// device; it keeps the scheduled notifications so that a test can see what is scheduled or cancelled.
using System.Collections.Generic;
using UnityEngine;

public static class LocalNotification
{
    public enum NotificationExecuteMode { Inexact, Exact, ExactAndAllowWhileIdle }

    public class Notification
    {
        public int Id;
        public long Delay;          // seconds from when it was sent
        public string Title;
        public string Message;
    }

    public static bool Inited;
    public static List<Notification> Scheduled = new List<Notification>();

    public static void InitLocalNotification()
    {
        Inited = true;
    }

    public static void SendNotification(int id, long delay, string title, string message, Color32 bgColor, bool sound, bool vibrate, bool lights, string bigIcon, NotificationExecuteMode executeMode)
    {
        CancelNotification(id);
        Scheduled.Add(new Notification { Id = id, Delay = delay, Title = title, Message = message });
    }

    public static void CancelNotification(int id)
    {
        Scheduled.RemoveAll(n => n.Id == id);
    }
}
