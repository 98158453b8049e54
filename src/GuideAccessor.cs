/*
 * Stores one flag, exposed through a property, that records whether the guide was just skipped;
 * construction and Init do nothing.
 */
using UnityEngine;

/// <summary>
/// 引导数据管理
/// </summary>
public class GuideAccessor
{
    //是否刚刚跳过引导，导致没有严格按步数递增
    bool mJustPassNewerMap = false ;  
    public GuideAccessor()
    {


    }
    public bool JustPassNewerMap
    {
        get { return mJustPassNewerMap; }
        set { mJustPassNewerMap = value; }
    }
    public void Init()
    {
        
    }
}
