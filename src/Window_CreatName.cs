/*
 * Lets the player enter a name, either to create one or to rename. OpenWindow builds the ViewObj
 * once, opens the window and calls Init. Init clears the input, wires OK and Cancel, and registers
 * the handler for the SetPlayerName reply. OK runs the checks in BtnEvt_CreatName in order: empty,
 * length, allowed characters, then the illegal word list. Only a name that passes every check is
 * sent to the server. The reply handler clears the loading flag, shows a create or rename success
 * message chosen by mIsChangeName, and closes.
 */
using UnityEngine;
using System;
using System.IO;
using UnityEngine.UI;
using System.Text.RegularExpressions;

public class Window_CreatName : WindowBase
{
    public class ViewObj
    {
        public InputField NameInput;
        public Button BtnOk;
        public Button BtnCancel;

        public ViewObj(UIViewBase view)
        {
            NameInput = view.GetCommon<InputField>("NameInput");
            BtnOk = view.GetCommon<Button>("BtnOk");
            BtnCancel = view.GetCommon<Button>("BtnCancel");
        }
    }

    ViewObj mViewObj;
    bool mIsChangeName;
    string mIllegalString = String.Empty;
    string[] mIllegalStrArry;

    public Window_CreatName()
    {

    }

    #region api function
    public void OpenWindow(bool isChangeName = false)
    {
        if (mViewObj == null)
        {
            mViewObj = new ViewObj(mViewBase);
        }
        OpenWin();
        Init(isChangeName);
    }
    #endregion

    #region private function
    void Init(bool isChangeName)
    {
        mIsChangeName = isChangeName;

        mViewObj.NameInput.text = String.Empty;

        UIExtend.SetOnAduioClick(mViewObj.BtnOk, delegate ()
        {
            BtnEvt_CreatName(isChangeName);
        });

        UIExtend.SetOnAduioClick(mViewObj.BtnCancel, delegate ()
        {
            CloseWindow();
        });
        RegisterNetCodeHandlerSym(SymmetricEnum.SetPlayerName, S2C_SetPlayerName);
    }

    public void BtnEvt_CreatName(bool isChangeName)
    {
        string createText = mViewObj.NameInput.text;
        
        if (createText == String.Empty)
        {
            UIRootMgr.Instance.MessageBox.ShowInfo_OnlyOk(LangMgr.GetText("请输入想要创建的名称"), Color.white);
            return;
        }
        // Length counts UTF-16 chars, so six Chinese characters or six letters are allowed and a
        // seventh is rejected.
        if (createText.Length > 6)
        {
            UIRootMgr.Instance.MessageBox.ShowInfo_OnlyOk(ServerStatusCode.HERO_WARN_MING_ZI_GUO_CHANG);
            return;
        }
        // Allows only CJK ideographs U+4E00–U+9FA5, ASCII letters and digits, with at least one
        // char; "Ab中1" passes, while "a b" fails on the space.
        bool result = Regex.IsMatch(createText, @"^[\u4E00-\u9FA5A-Za-z0-9]+$");
        if (!result)
        {
            // Returns only if ShowStatus reports true; otherwise the check falls through to the
            // word list.
            if (UIRootMgr.Instance.MessageBox.ShowStatus(930040002))
                return;
        }
        // The word list is loaded from its bundle on the first check, split on ◆, and cached for
        // later attempts.
        if (mIllegalStrArry == null)
        {
            UnityEngine.Object textasset = SharedAsset.Instance.LoadAssetSyncObj_ImmediateRelease(BundleType.IllegalText, "illegaltext");
            TextAsset filetext = (TextAsset)textasset;
            mIllegalStrArry = filetext.text.Split('◆');
        }
        for (int i = 0, arrayLength = mIllegalStrArry.Length; i < arrayLength; i++)
        {
            // Substring match, so a name is refused if any entry appears anywhere inside it.
            if (createText.Contains(mIllegalStrArry[i]) && UIRootMgr.Instance.MessageBox.ShowStatus(930040002))
            {
                TDebug.Log("检测到非法字符：" + mIllegalStrArry[i]);
                return;
            }
        }
        GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_SetPlayerName(createText), true);
    }

    public void S2C_SetPlayerName(BinaryReader ios)
    {
        UIRootMgr.Instance.IsLoading = false;
        // The message depends on the mode stored by Init, not on the reply's content.
        UIRootMgr.Instance.MessageBox.ShowInfo_OnlyOk(mIsChangeName ? LangMgr.GetByCnText("改名成功") : LangMgr.GetByCnText("名称创建成功"), Color.white);
        CloseWindow();
    }
    #endregion
}
