/*
 * Shows two kinds of notice in a window that stays open after its first use: a short floating tip
 * and a scrolling banner handed to Part_BannerTips. Both entry points go through Open, which
 * builds the view on first use and opens the window only if it is not already open. The floating
 * tip is timed by mTipsLeftTime, which Update counts down.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 飘字提示和跑马灯（UIRootMgr.Window_UpTips）：首次提示时打开，之后一直开着。
/// </summary>
public class Window_UpTips : WindowBase
{
    public class ViewObj
    {
        public GameObject Tips;
        public Text TextTips;
        public Part_BannerTips BannerTips;

        public ViewObj(UIViewBase view)
        {
            Tips = view.GetCommon<GameObject>("Tips");
            TextTips = view.GetCommon<Text>("TextTips");
            BannerTips = view.GetCommon<Part_BannerTips>("Part_BannerTips");
        }
    }

    /// <summary>
    /// 飘字显示的秒数
    /// </summary>
    private const float TIPS_SHOW_TIME = 2f;

    private ViewObj mViewObj;
    /// <summary>
    /// Seconds left before the floating tip hides; 0 or below means no countdown is running. For
    /// example, at 60 fps a value of 2 lasts about 120 frames.
    /// </summary>
    private float mTipsLeftTime;

    /// <summary>
    /// 飘字：显示 TIPS_SHOW_TIME 秒，新提示替换旧提示。isTop 不改变显示（只有一层提示）。
    /// </summary>
    public void InitTips(string tips, Color color, bool isTop = false)
    {
        Open();
        mViewObj.TextTips.text = tips;
        mViewObj.TextTips.color = color;
        mViewObj.Tips.SetActive(true);
        mTipsLeftTime = TIPS_SHOW_TIME;
    }

    /// <summary>
    /// 跑马灯：showTime（毫秒时间戳）到了才播放。isTop 同上。
    /// </summary>
    public void InitBannerTips(string tips, long showTime, bool isTop)
    {
        Open();
        mViewObj.BannerTips.Init(tips, showTime);
    }

    private void Open()
    {
        if (mViewObj == null)
        {
            mViewObj = new ViewObj(mViewBase);
            // Hidden at creation so that a banner-only first call shows no empty tip.
            mViewObj.Tips.SetActive(false);
        }
        if (!IsOpened)
        {
            OpenWin();
        }
    }

    private void Update()
    {
        if (mTipsLeftTime > 0)
        {
            mTipsLeftTime -= Time.deltaTime;
            // Hides the tip once, on the frame the countdown crosses zero; a later InitTips resets
            // the time to its full value.
            if (mTipsLeftTime <= 0)
            {
                mViewObj.Tips.SetActive(false);
            }
        }
    }
}
