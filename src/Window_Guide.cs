/*
 * Tutorial overlay. The static helpers decide whether a step should run: it must not be set in the
 * FinishGuideStep bitmask, the newbie-map skip flag must be off, and the step needs a CGuideStep
 * row. When it runs, they open this window. The instance places the hand over the target and
 * rebinds the target button, or the mask when there is no button, to FinishCurStep. Finishing
 * closes the window, and closing restores the button's own click. It then saves the step bit
 * locally and to the server and runs the original handler. mGuideBtn and mOnClick hold the rebound
 * button between calls so each close or step change can restore it.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// 新手引导：PlayerData.FinishGuideStep 按位记录已完成的步（第 n 位 = 第 n 步），引导表(CGuideStep)中有的步才引导。
/// 引导时手指指向目标；点击目标按钮（没有按钮时点遮罩）完成该步并保存到服务器，再执行原来的点击事件。
/// </summary>
public class Window_Guide : WindowBase
{
    public class ViewObj
    {
        public Button BtnMask;
        public Transform Hand;
        public Text TextGuide;

        public ViewObj(UIViewBase view)
        {
            BtnMask = view.GetCommon<Button>("BtnMask");
            Hand = view.GetCommon<Transform>("Hand");
            TextGuide = view.GetCommon<Text>("TextGuide");
        }
    }

    private ViewObj mViewObj;
    private GuideStepNum mCurStep = GuideStepNum.None;
    private Button mGuideBtn;
    private UnityAction mOnClick;

    #region 静态接口
    /// <summary>
    /// isCheckShowing：正在显示引导时不开始新的引导
    /// </summary>
    public static bool IsNeedGuide(GuideStepNum step, bool isCheckShowing = true)
    {
        // 刚跳过引导时不引导
        if (IsStepFinished((int)step) || PlayerPrefsBridge.Instance.GuideData.JustPassNewerMap)
        {
            return false;
        }
        if (isCheckShowing && GetShowingGuide() != null)
        {
            return false;
        }
        // Only steps with a row in the guide table are guided.
        return CGuideStep.Fetcher.GetGuideStepNoCopy((int)step) != null;
    }

    /// <summary>
    /// 需要引导时打开引导：target 为指向的目标（偏移 x,y,z），btn 为要点击的按钮，onClick 为完成后执行的事件；
    /// isHideMask 时不显示遮罩
    /// </summary>
    public static void CheckGuide(GuideStepNum step, Transform target = null, Button btn = null, UnityAction onClick = null, bool isHideMask = false, float x = 0, float y = 0, float z = 0)
    {
        // Passes false so a new step can replace a guide already showing; OpenWindow restores the
        // previous button first.
        if (!IsNeedGuide(step, false))
        {
            return;
        }
        UIRootMgr.Instance.OpenWindow<Window_Guide>(WinName.Window_Guide, CloseUIEvent.None).OpenWindow(step, target, btn, onClick, isHideMask, new Vector3(x, y, z));
    }

    public static bool IsStepFinished(int step)
    {
        // Bit n of the 64-bit mask marks step n, e.g. step 3 tests 1L<<3 = 8; C# uses only the low
        // six bits of a long shift count, so steps 64 and above map onto lower bits.
        return (PlayerPrefsBridge.Instance.PlayerData.FinishGuideStep & (1L << step)) != 0;
    }

    /// <summary>
    /// 不经引导界面完成某步（正在引导该步时关闭引导），再执行 finishDel
    /// </summary>
    public static void FinishGuideByOut(int step, Action finishDel)
    {
        Window_Guide win = GetShowingGuide();
        // The overlay is closed only when it is guiding this same step, so a different guide in
        // progress stays up.
        if (win != null && (int)win.mCurStep == step)
        {
            win.CloseWindow();
        }
        SaveStep(step);
        if (finishDel != null)
        {
            finishDel();
        }
    }

    private static Window_Guide GetShowingGuide()
    {
        return UIRootMgr.Instance.GetOpenWindow<Window_Guide>(WinName.Window_Guide);
    }

    private static void SaveStep(int step)
    {
        // Finishing an already saved step sends nothing, so repeated finishes have no further
        // effect.
        if (IsStepFinished(step))
        {
            return;
        }
        // The bit is set locally before the server call, so IsStepFinished reflects it at once.
        PlayerPrefsBridge.Instance.PlayerData.FinishGuideStep |= 1L << step;
        GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_SaveGuideStep(step));
    }
    #endregion

    public void OpenWindow(GuideStepNum step, Transform target, Button btn, UnityAction onClick, bool isHideMask, Vector3 offset)
    {
        if (mViewObj == null)
        {
            mViewObj = new ViewObj(mViewBase);
        }
        OpenWin();
        // 换了引导时先恢复上一个按钮
        if (mGuideBtn != null)
        {
            UIExtend.SetOnAduioClick(mGuideBtn, mOnClick);
        }
        mCurStep = step;
        mGuideBtn = btn;
        mOnClick = onClick;

        mViewObj.TextGuide.text = CGuideStep.Fetcher.GetGuideStepNoCopy((int)step).Name;
        mViewObj.Hand.gameObject.SetActive(target != null);
        if (target != null)
        {
            mViewObj.Hand.position = target.position + offset;
        }
        mViewObj.BtnMask.gameObject.SetActive(!isHideMask);
        // 有按钮时只能点按钮完成
        if (btn != null)
        {
            // With a target button, mask listeners are removed so the mask does nothing and only
            // the button completes the step.
            mViewObj.BtnMask.onClick.RemoveAllListeners();
            UIExtend.SetOnAduioClick(btn, FinishCurStep);
        }
        else
        {
            UIExtend.SetOnAduioClick(mViewObj.BtnMask, FinishCurStep);
        }
    }

    private void FinishCurStep()
    {
        // Step and handler are copied to locals first because CloseWindow resets both fields.
        GuideStepNum step = mCurStep;
        UnityAction onClick = mOnClick;
        CloseWindow();
        SaveStep((int)step);
        if (onClick != null)
        {
            onClick();
        }
    }

    public override void CloseWindow(CloseActionType actionType = CloseActionType.None)
    {
        // 按钮恢复原来的点击事件
        if (mGuideBtn != null)
        {
            UIExtend.SetOnAduioClick(mGuideBtn, mOnClick);
        }
        mCurStep = GuideStepNum.None;
        mGuideBtn = null;
        mOnClick = null;
        base.CloseWindow(actionType);
    }
}
