/*
 * Static entry points that choose the platform implementation from PlatformUtils.EnviormentTy,
 * create its instance when needed, and send registration and cancellation to it; environments
 * other than Android and iOS are ignored.
 */
using UnityEngine;


public class LocalNotificationManger
{
    public static void InitNotification()
    {
        if (PlatformUtils.EnviormentTy == EnviormentType.Android)
        {
            //init alarm
            LocalNotificationAndroid.CreateInstance();
        }
        else if (PlatformUtils.EnviormentTy == EnviormentType.iOS)
        {
            LocalNotificationIOS.CreateInstance();
        }
    }

    public static void RegisterMsgNotify()
    {
        // Stops unless the bridge exists and PlayerIdx is positive.
        if (PlayerPrefsBridge.Instance == null ||
            PlayerPrefsBridge.Instance.PlayerData.PlayerIdx <= 0)
        {
            return;
        }

        // The message ID is the type value × 10,000,000 plus the player's PlayerIdx.
        int playerId = (int)PlayerPrefsBridge.Instance.PlayerData.PlayerIdx;

        if (PlatformUtils.EnviormentTy == EnviormentType.iOS)
        {
            if (LocalNotificationIOS.Instance == null)
            {
                LocalNotificationIOS.CreateInstance();
            }
            // On iOS, CancelNotify is called with its default player id of 0 before registering.
            LocalNotificationIOS.Instance.CancelNotify();
            // 1000 * 100 is 100,000, passed as timeSecond, so it passes the positive-time check in
            // RegisterNotification.
            LocalNotificationIOS.Instance.RegisterNotification(NotifyType.ZazenFinish, 1000 * 100, playerId);
        }
        else if (PlatformUtils.EnviormentTy == EnviormentType.Android)
        {
            if (LocalNotificationAndroid.Instance == null)
            {
                // Creating the instance here also runs the native initialization inside
                // CreateInstance.
                LocalNotificationAndroid.CreateInstance();
            }
            LocalNotificationAndroid.Instance.RegisterNotification(NotifyType.ZazenFinish, 1000 * 100, playerId);
        }
    }

    public static void CancelNotify(int playerId)
    {
        if (PlatformUtils.EnviormentTy == EnviormentType.iOS)
        {
            if (LocalNotificationIOS.Instance == null)
            {
                LocalNotificationIOS.CreateInstance();
            }
            LocalNotificationIOS.Instance.CancelNotify();
        }
        else if (PlatformUtils.EnviormentTy == EnviormentType.Android)
        {
            if (LocalNotificationAndroid.Instance == null)
            {
                LocalNotificationAndroid.CreateInstance();
            }
            // Only the Android path passes playerId; the iOS path above uses the default.
            LocalNotificationAndroid.Instance.CancelNotify(playerId);
        }
    }
}
