/*
 * Base state for UI windows. BaseOpen marks the window open, stamps the open time and reruns
 * FreshConstText only when the language has changed since that method last recorded it. BaseClose
 * clears the flag and asks the UI root to refresh the open windows.
 */
using UnityEngine;

public class UIEntity : MonoBehaviour
{
    [HideInInspector]
    public bool IsOpening;

    [HideInInspector]
    public float LastOpenTime;

    [HideInInspector]
    public float LastFreshTime;

    [HideInInspector]
    public float LastFreshBadgeTime;

    private LanguageType mLanguageType;

    protected void BaseOpen()
    {
        IsOpening = true;
        LastOpenTime = Time.realtimeSinceStartup;

        if (mLanguageType!=LangMgr.LangType)
        {
            FreshConstText();
        }
    }

    public virtual void FreshInfo()
    {
        LastFreshTime = Time.realtimeSinceStartup;
    }

    public virtual void FreshConstText()
    {
        mLanguageType = LangMgr.LangType;
    }

    protected void BaseClose()
    {
        IsOpening = false;

        UIRootMgr.Instance.FreshInfoInOpenWindow();
    }

    public void FreshBadgeByTime(float time = 2f)
    {
        // Throttles badge refreshes: with the default of 2, a call at 10s refreshes and further
        // calls are ignored until after 12s.
        if (Time.realtimeSinceStartup > LastFreshBadgeTime)
        {
            LastFreshBadgeTime = Time.realtimeSinceStartup + time;
            FreshBadge();
        }
    }

    public virtual void FreshBadge()
    {
    }
}
