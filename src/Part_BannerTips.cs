/*
 * Shows timed text banners that scroll from right to left across the screen, one at a time. Init
 * queues a text with a millisecond show time and calls NextShow, which starts the earliest item
 * once its time has passed and nothing is scrolling. Update moves the text left each frame. Once
 * the text is far enough off screen, Update clears mShowing and asks NextShow for the next item;
 * while idle it keeps polling for an item that is due.
 */
using static SymmetricPacket;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Part_BannerTips : MonoBehaviour
{
    /// <summary>
    /// Extra distance, in the same units as Screen.width, that the text must travel past the left
    /// edge before the banner counts as finished; see the check in Update.
    /// </summary>
    private const int WAIT_WIDTH = 200;

    private ViewObj mViewObj;

    /// <summary>
    /// Pending banners, kept in ascending ShowTime order by Init; NextShow always takes index 0.
    /// </summary>
    private List<BannerItem> mStringList = new List<BannerItem>();

    /// <summary>
    /// True while a banner is scrolling; NextShow returns at once while it is set, so a new Init
    /// never interrupts the current banner.
    /// </summary>
    private bool mShowing;

    /// <summary>
    /// Scroll speed in units per real-time second, because Update divides out Time.timeScale.
    /// </summary>
    private float mSpeed = 190;

    public class BannerItem
    {
        public string Content;

        public long ShowTime;

        public BannerItem(string co, long sh)
        {
            Content = co;
            ShowTime = sh;
        }
    }

    public void Init(string tips, long showTime)
    {
        if (mViewObj == null)
        {
            mViewObj = new ViewObj(GetComponent<UIViewBase>());
        }
        var item = new BannerItem(tips, showTime);
        bool insert = false;
        // Inserting before the first later item keeps the list sorted, and an equal time goes
        // after existing entries, so ties show in arrival order.
        for (int i = 0; i < mStringList.Count; i++)
        {
            if (mStringList[i].ShowTime > showTime)
            {
                mStringList.Insert(i, item);
                insert = true;
                break;
            }
        }
        if (!insert)
        {
            mStringList.Add(new BannerItem(tips, showTime));
        }
        mViewObj.Root.SetActive(true);
        NextShow();
    }

    /// <summary>
    /// Relies on Init having created mViewObj, since the hide branch of NextShow reads it.
    /// </summary>
    public void Clear()
    {
        mShowing = false;
        mStringList.Clear();
        NextShow();
    }

    private void NextShow()
    {
        if (mShowing)
        {
            return;
        }
        // The head item starts only once its ShowTime is earlier than the current millisecond
        // timestamp and the lobby UI exists; otherwise the root is hidden until Update sees the
        // condition become true.
        if (LobbySceneMainUIMgr.Instance != null && mStringList.Count > 0 && mStringList[0].ShowTime < AppTimer.CurTimeStampMsSecond)
        {
            mShowing = true;
            mViewObj.Root.SetActive(true);
            var item = mStringList[0];
            mStringList.RemoveAt(0);
            mViewObj.TextContent.text = item.Content;
            mViewObj.TextTipsTrans.anchoredPosition = Vector2.zero;
        }
        else
        {
            mViewObj.Root.SetActive(false);
            mViewObj.TextTipsTrans.anchoredPosition = Vector2.zero;
        }
    }

    void Update()
    {
        if (mShowing)
        {
            Vector3 pos = mViewObj.TextContent.transform.localPosition;
            float timeScaleFactor = 0f;
            // deltaTime already scales with timeScale, so multiplying by its inverse gives
            // real-time speed; at timeScale 0, deltaTime is 0 and the factor stays 0.
            if (Time.timeScale>0)
            {
                timeScaleFactor = 1f / Time.timeScale;
            }
            mViewObj.TextContent.transform.localPosition = new Vector3(pos.x - mSpeed * Time.deltaTime * timeScaleFactor, pos.y, pos.z);
            // Example: with Screen.width 1080 and a text width of 400, the banner ends once x
            // falls below -1680.
            if (mViewObj.TextTipsTrans.anchoredPosition.x < -(Screen.width + WAIT_WIDTH + mViewObj.TextTipsTrans.sizeDelta.x))
            {
                mShowing = false;
                NextShow();
            }
        }
        else
        {
            if (LobbySceneMainUIMgr.Instance != null && mStringList.Count > 0 && mStringList[0].ShowTime < AppTimer.CurTimeStampMsSecond)
            {
                NextShow();
            }
        }
    }

    /// <summary>
    /// 界面控件对象
    /// </summary>
    public class ViewObj
    {
        public RectTransform TextTipsTrans;
        public Text TextContent;
        public GameObject Root;

        public ViewObj(UIViewBase view)
        {
            if (TextContent != null)
            {
                return;
            }
            TextContent = view.GetCommon<Text>("TextContent");
            TextTipsTrans = TextContent.GetComponent<RectTransform>();
            Root = view.GetCommon<GameObject>("Root");
        }
    }

}
