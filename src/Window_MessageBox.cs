/*
 * Shared prompt dialog. Every ShowInfo_* and ShowStatus overload leads into Show, passing default
 * black text, default localized captions and the chosen button visibility. Status codes are turned
 * into text through the error table first. Show reopens the window, records Content and binds both
 * buttons to OnClick. OnClick closes the box before running the given callback.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 提示框（UIRootMgr.MessageBox）：显示一段文字和确定/取消按钮，按钮先关闭提示框再回调。
/// </summary>
public class Window_MessageBox : WindowBase
{
    public class ViewObj
    {
        public Text TextContent;
        public TextButton BtnOk;
        public TextButton BtnCancel;

        public ViewObj(UIViewBase view)
        {
            TextContent = view.GetCommon<Text>("TextContent");
            BtnOk = view.GetCommon<TextButton>("BtnOk");
            BtnCancel = view.GetCommon<TextButton>("BtnCancel");
        }
    }

    private ViewObj mViewObj;

    public MessageStatus MyMessageStatus { get; set; }

    /// <summary>
    /// 当前显示的文字
    /// </summary>
    public string Content { get; private set; }

    public void ShowInfo_OnlyOk(string msg)
    {
        Show(msg, Color.black, true, null, null, false, null, null);
    }

    public void ShowInfo_OnlyOk(string msg, Color color)
    {
        Show(msg, color, true, null, null, false, null, null);
    }

    public void ShowInfo_OnlyOk(Action ok, string msg)
    {
        Show(msg, Color.black, true, ok, null, false, null, null);
    }

    public void ShowInfo_OnlyOk(Action ok, string msg, Color color, string okText)
    {
        Show(msg, color, true, ok, null, false, okText, null);
    }

    public void ShowInfo_OnlyOk(int statusCode)
    {
        ShowInfo_OnlyOk(GetStatusText(statusCode));
    }

    public void ShowInfo_OnlyOk(Action ok, int statusCode)
    {
        ShowInfo_OnlyOk(ok, GetStatusText(statusCode));
    }

    public void ShowInfo_HaveCancel(string msg, Action ok, Action cancel = null)
    {
        Show(msg, Color.black, true, ok, cancel, true, null, null);
    }

    public void ShowInfo_HaveCancel(string cancelText, string msg, Action ok, Action cancel)
    {
        Show(msg, Color.black, true, ok, cancel, true, null, cancelText);
    }

    public void ShowInfo_HaveCancel(string okText, string cancelText, string msg, Action ok, Action cancel)
    {
        Show(msg, Color.black, true, ok, cancel, true, okText, cancelText);
    }

    /// <summary>
    /// 没有按钮的提示，由调用者 CloseWindow
    /// </summary>
    public void ShowInfo_NoOk(string msg)
    {
        ShowInfo_NoOk(msg, Color.black);
    }

    public void ShowInfo_NoOk(string msg, Color color)
    {
        Show(msg, color, false, null, null, false, null, null);
    }

    public void ShowInfo_NoOk(int statusCode)
    {
        ShowInfo_NoOk(GetStatusText(statusCode));
    }

    /// <summary>
    /// 显示状态码（ErrorStatus 表中的文字）；显示了返回 true
    /// </summary>
    public bool ShowStatus(int statusCode, Action ok = null)
    {
        return ShowStatus(GetStatusText(statusCode), ok);
    }

    public bool ShowStatus(string msg, Action ok = null)
    {
        Show(msg, Color.black, true, ok, null, false, null, null);
        // Always true, since Show has no path that skips displaying.
        return true;
    }

    /// <summary>
    /// 状态码的文字：ErrorStatus 表同 Idx 的行；没有这一行时显示状态码本身
    /// </summary>
    private string GetStatusText(int statusCode)
    {
        // With no fetcher or no matching row, the raw code is shown, e.g. 17 becomes "17".
        CErrorStatus status = CErrorStatus.Fetcher == null ? null : CErrorStatus.Fetcher.GetCErrorStatusByNoCopy(statusCode);
        return status == null ? statusCode.ToString() : LangMgr.GetText(status.Name);
    }

    private void Show(string msg, Color color, bool showOk, Action ok, Action cancel, bool showCancel, string okText, string cancelText)
    {
        if (mViewObj == null)
        {
            mViewObj = new ViewObj(mViewBase);
        }
        OpenWin();
        Content = msg;
        mViewObj.TextContent.text = msg;
        mViewObj.TextContent.color = color;
        mViewObj.BtnOk.gameObject.SetActive(showOk);
        // A null caption falls back to the localized default; an empty string is kept as given.
        mViewObj.BtnOk.TextBtn.text = okText ?? LangMgr.GetText("确定");
        mViewObj.BtnOk.SetOnAduioClick(() => OnClick(ok));
        mViewObj.BtnCancel.gameObject.SetActive(showCancel);
        mViewObj.BtnCancel.TextBtn.text = cancelText ?? LangMgr.GetText("取消");
        // Cancel is bound even when hidden; with a null callback a click only closes the box.
        mViewObj.BtnCancel.SetOnAduioClick(() => OnClick(cancel));
    }

    private void OnClick(Action del)
    {
        // Closing first means a callback that calls Show again reopens the box with its new
        // content instead of having it closed afterwards.
        CloseWindow();
        if (del != null)
        {
            del();
        }
    }
}
