/*
 * Reveals text character by character on this object's Text. StartWriter splits the target text on
 * form feeds into pages, shows the start text and begins the first page. Update drives OnWriter,
 * which grows a reveal length at CharsPerSecond and shows that prefix with '#' removed. Each '#'
 * in the revealed prefix pauses the reveal. OnFinish moves to the next queued page, and the
 * callback runs after the last page. Awake must have built mViewValue before StartWriter, since
 * DoStart reads it.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

public class TypewriterEffect : MonoBehaviour
{
    private bool mIsActive;

    private string mContent;

    private string mStartContent;

    private Text mText;
    private Action mOverCallback;
    /// <summary>
    /// Pages after the first, consumed front to back by OnFinish.
    /// </summary>
    private List<string> mExtranlList = new List<string>();

    // Txt当前长度
    private float mCurLength;

    private float mCurWaitLength;

    /// <summary>
    /// Reveal units spent waiting on '#' marks; they are subtracted from mCurLength so that waiting
    /// doesn't advance the text.
    /// </summary>
    private float mWaitedLength;

    private int mCharsPerSecond;

    private ViewValue mViewValue;

    private void Awake()
    {
        if (mViewValue == null)
        {
            mViewValue = new ViewValue(this.GetComponent<ValueViewBase>());
        }
    }

    public void StartWriter(string startContent, string endContent, Action overCallback)
    {
        mStartContent = startContent;
        mExtranlList.Clear();
        var endContentList = endContent.Split('\f');
        for (int i = 0; i < endContentList.Length; i++)
        {
            if (i == 0)
            {
                mContent=endContentList[i];
            }
            else
            {
                // The list is cleared above, so only pages of this call are queued here.
                mExtranlList.Add(endContentList[i]);
            }
        }
        if (mText == null)
        {
            mText = GetComponent<Text>();
        }
        DoStart();
        // Setting the callback after DoStart works because OnWriter runs only from Update, so no
        // page can finish within this call.
        mOverCallback = overCallback;
    }

    private void DoStart()
    {
        mText.text = mStartContent.Replace("#", string.Empty);
        // Each page's reveal starts at the start text's length, so the first prefix shown has that
        // many characters of the page.
        mCurLength = (float)(mStartContent.Length);
        mCurWaitLength = 0;
        mWaitedLength = 0;
        mIsActive = true;
        mCharsPerSecond = Mathf.Max(1, mViewValue.CharsPerSecond);
    }

    private void OnWriter()
    {
        if (mIsActive)
        {
            try
            {
                mCurLength += mCharsPerSecond * Time.deltaTime;
                // Example: with CharsPerSecond 20 and SpecCharWait 10, mCurWaitLength becomes 10
                // once a '#' enters the prefix. mWaitedLength then grows at the same rate as
                // mCurLength for about half a second, which holds this length steady until the
                // wait is used up.
                int HandlerLength = Mathf.RoundToInt(mCurLength) - Mathf.RoundToInt(mWaitedLength);
                if (HandlerLength > mContent.Length)
                {
                    OnFinish();
                }
                else
                {
                    string content = mContent.Substring(0, HandlerLength);
                    //#增加延迟
                    int sharpCount = GetCharCount(content, '#');
                    mCurWaitLength = sharpCount * mViewValue.SpecCharWait - mWaitedLength;
                    if (mCurWaitLength > 0)
                    {
                        mCurWaitLength -= mCharsPerSecond * Time.deltaTime;
                        mWaitedLength += mCharsPerSecond * Time.deltaTime;
                    }
                    else
                    {
                        mText.text = content.Replace("#", string.Empty);
                    }
                }
            }
            catch
            {
                // Any exception during a step, such as a Substring length outside the page, ends
                // the page by showing it whole.
                OnFinish();
            }
        }
    }

    public static int GetCharCount(string str, char ch)
    {
        int count = 0;
        for (int i = 0; i < str.Length; i++)
        {
            if (str[i].Equals(ch))
            {
                count++;
            }
        }
        return count;
    }

    /// <summary>
    /// The override lasts only until the next DoStart, which restores the rate from mViewValue for
    /// the next page.
    /// </summary>
    public void SetCurCharsPerSecond(int num)
    {
        mCharsPerSecond = num;
    }

    private void OnFinish()
    {
        mText.text = mContent.Replace("#", string.Empty);
        // Pages run in split order, and the callback fires once, only after the last page.
        if (mExtranlList.Count>0)
        {
            mContent = mExtranlList[0];
            mExtranlList.RemoveAt(0);
            DoStart();
        }
        else
        {
            mIsActive = false;
            if (mOverCallback != null)
            {
                mOverCallback();
            }
        }
    }

    private void Update()
    {
        OnWriter();
    }

    public class ViewValue
    {
        public int CharsPerSecond;

        public int SpecCharWait;

        public ViewValue(ValueViewBase view)
        {
            CharsPerSecond = ClassExtensionUtils.ToInt(view.Getstring("CharsPerSecond"));
            SpecCharWait = ClassExtensionUtils.ToInt(view.Getstring("SpecCharWait"));
        }
    }

}
