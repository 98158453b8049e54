/*
 * Startup object that lives for the whole app. Awake records the single instance, keeps the object
 * across scene loads, and loads settings and config tables before any manager component is
 * attached. Start then creates the start-scene UI, after every Awake on this object has run. Pause
 * events register local notifications, and resume events cancel them.
 */
using UnityEngine;

/// <summary>
/// 程序入口，Unity 最先运行的物体：挂上各管理器，读取设置和配置表，然后打开登录界面
/// </summary>
public class AppBridge : MonoBehaviour
{
    public static AppBridge Instance { get; private set; }

    private void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
        AppSetting.Load();
        AssetsLoader.LoadGameData();
        gameObject.AddComponent<UIRootMgr>();
        gameObject.AddComponent<GameClient>();
        gameObject.AddComponent<BattleMgr>();
        gameObject.AddComponent<LoadDataFromHTTPS>();
        gameObject.AddComponent<AudioMgr>();
        gameObject.AddComponent<AdsMgr>().Init();
        PlayerPrefsBridge.CreateInstance();
        LocalNotificationManger.InitNotification();
    }

    private void Start()
    {
        gameObject.AddComponent<StartSceneMainUIMgr>()._Init();
    }

    /// <summary>
    /// 切到后台时登记本地通知，回到前台时取消
    /// </summary>
    private void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            LocalNotificationManger.RegisterMsgNotify();
        }
        else
        {
            // PlayerIdx is cast to int and used as the notification id. This needs
            // PlayerPrefsBridge.Instance, which is created in Awake.
            LocalNotificationManger.CancelNotify((int)PlayerPrefsBridge.Instance.PlayerData.PlayerIdx);
        }
    }
}
