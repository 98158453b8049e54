using System;
using UnityEngine;

/// <summary>
/// A small self animation (pop of a number or label). Headless it finishes at once: DoSelfAnimation
/// calls m_OverCallBack. No sub-parts.
/// </summary>
public class UIAnimationBaseCtrl : MonoBehaviour
{
    public Action m_OverCallBack;

    private Vector3 mOriginPos;
    private Vector3 mOriginScale;

    private void Awake()
    {
        mOriginPos = transform.localPosition;
        mOriginScale = transform.localScale;
    }

    /// <summary>
    /// Puts position and scale back to what they were when the object was created.
    /// </summary>
    public void ResetByOriginData()
    {
        transform.localPosition = mOriginPos;
        transform.localScale = mOriginScale;
    }

    public void DoSelfAnimation()
    {
        if (m_OverCallBack != null)
        {
            m_OverCallBack();
        }
    }
}
