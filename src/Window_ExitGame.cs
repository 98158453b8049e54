/*
 * Confirmation dialog for leaving the game. OpenWindow builds the view lookups, opens the window,
 * then binds OK to Application.Quit and Cancel to closing this window with no close action.
 * FreshConstText fills the prompt and both button captions with localized text before the base
 * refresh runs.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 退出游戏确认（GameSDKBridge.OpenExitWindow）：确定退出应用，取消关闭窗口。
/// </summary>
public class Window_ExitGame : WindowBase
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

    public void OpenWindow()
    {
        if (mViewObj == null)
        {
            // View lookups happen only on the first open; later opens reuse the same ViewObj.
            mViewObj = new ViewObj(mViewBase);
        }
        OpenWin();
        mViewObj.BtnOk.SetOnAduioClick(Application.Quit);
        mViewObj.BtnCancel.SetOnAduioClick(() => CloseWindow(CloseActionType.None));
    }

    public override void FreshConstText()
    {
        mViewObj.TextContent.text = LangMgr.GetText("确定要退出游戏吗？");
        mViewObj.BtnOk.TextBtn.text = LangMgr.GetText("退出");
        mViewObj.BtnCancel.TextBtn.text = LangMgr.GetText("取消");
        base.FreshConstText();
    }
}
