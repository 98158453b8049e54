/*
 * Keeps the music and sound switches and exposes play calls that produce no sound. The static
 * instance is set in Awake.
 */
using UnityEngine;

/// <summary>
/// 音效/音乐管理。没有音频设备：只保存开关，播放不出声。
/// </summary>
public class AudioMgr : MonoBehaviour
{
    private static AudioMgr mInstance;
    public static AudioMgr Instance
    {
        get { return mInstance; }
    }

    public bool IsMusicOn = true;
    public bool IsAudioOn = true;

    private void Awake()
    {
        mInstance = this;
    }

    /// <summary>
    /// 按钮点击音效（UIExtend 注册到按钮上）
    /// </summary>
    public static void PlayClickAudio()
    {
        // Clicks before this component's Awake has run are ignored instead of throwing.
        if (mInstance != null)
        {
            mInstance.PlayeAudio(AudioName.Audio_Click);
        }
    }

    public void PlayeAudio(AudioName name)
    {
    }

    public void PlayLongAudio(AudioName name)
    {
    }

    public void SwitchBgAudio(BgName name)
    {
    }

    public void PlayBattleMusic(string music)
    {
    }

    public void RePlayLastBgAudio()
    {
    }
}
