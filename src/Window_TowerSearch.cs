/*
 * Asks for a name and passes any non-empty entry to the callback given to OpenWindow; the window
 * does no searching itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class Window_TowerSearch : WindowBase
{
    private ViewObj mViewObj;
    public class ViewObj
    {
        public InputField NameInput;
        public TextButton BtnOk;
        public Text TextTitle;
        public Button BtnClose;

        public ViewObj(UIViewBase view)
        {
            if (NameInput != null) return;
            NameInput = view.GetCommon<InputField>("NameInput");
            BtnOk = view.GetCommon<TextButton>("BtnOk");
            TextTitle = view.GetCommon<Text>("TextTitle");
            BtnClose = view.GetCommon<Button>("BtnClose");
        }
    }

    #region 打开关闭

    public void OpenWindow(System.Action<string> del)
    {
        if (mViewObj == null)
        {
            mViewObj = new ViewObj(mViewBase);
        }
        OpenWin();
        Init(del);
    }

    public override void FreshConstText()
    {
        mViewObj.TextTitle.text = LangMgr.GetText("精确搜索");
        mViewObj.BtnOk.TextBtn.text = LangMgr.GetText("搜索");
        base.FreshConstText();
    }
    #endregion

    /// <summary>
    /// Replaced on every open, so only the most recent caller receives the search text.
    /// </summary>
    private System.Action<string> mSearchDel;
    private void Init(System.Action<string> del)
    {
        this.mSearchDel = del;
        mViewObj.BtnClose.SetOnAduioClick(() => { this.CloseWindow(); });
        mViewObj.BtnOk.SetOnAduioClick(BtnEvt_SearchTower);
    }

    private void BtnEvt_SearchTower()
    {
        string towerName = mViewObj.NameInput.text;
        // Only an exactly empty string is rejected, with a message box. Input made only of spaces
        // still reaches the callback, and the window stays open in either case.
        if (towerName == string.Empty)
        {
            UIRootMgr.Instance.MessageBox.ShowInfo_OnlyOk("请输入要搜索的学园名");
            return;
        }
        if (mSearchDel != null)
        {
            mSearchDel.Invoke(towerName);
        }
    }
}
