/*
 * Runs the new-player role-creation screen as a three-step typewriter story. OpenWindow builds the
 * widget lookup once, opens the window and calls Init, which starts step 0 and registers handlers
 * for the CreateRole, EnterGame and EnterLobby replies. ShowNext and DoByIndex share
 * mCurContentIndex: DoByIndex runs when typing ends and reads that step to decide whether to wait
 * for a tap, show the name entry or arm the final tap. A submitted name leads, through the
 * CreateRole reply, to an EnterLobby request, and the EnterLobby reply plays step 2, whose last
 * tap closes the window and starts the main UI.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class Window_CreateRole : WindowBase
{
    /// <summary>
    /// Looks up the named child widgets of the view once; DescText gets a TypewriterEffect through
    /// CheckAddComponent, so the typing effect is on that object whether or not the prefab already
    /// had one.
    /// </summary>
    public class ViewObj
    {
        public Button StoryBgBtn;
        public Transform Root_StartStory;
        public TypewriterEffect DescText;
        public Text ContinueTipsText;
        public InputField NameInputField;
        public TextButton OkTBtn;
        public Transform NameRoot;
        public Text NameTipsText;

        public ViewObj(UIViewBase view)
        {
            this.Root_StartStory = view.GetCommon<Transform>("Root_StartStory");
            this.DescText = view.GetCommon<GameObject>("DescText").CheckAddComponent<TypewriterEffect>();
            this.ContinueTipsText = view.GetCommon<Text>("ContinueTipsText");
            this.NameTipsText = view.GetCommon<Text>("NameTipsText");
            this.StoryBgBtn = view.GetCommon<Button>("StoryBgBtn");
            this.NameInputField = view.GetCommon<InputField>("NameInputField");
            this.OkTBtn = view.GetCommon<TextButton>("OkTBtn");
            this.NameRoot = view.GetCommon<Transform>("NameRoot");
        }
    }

    private ViewObj mViewObj;
    /// <summary>
    /// Dialogue keys read through CLobbyDialogue.GetDescStr: index 0 is the opening text, index 1
    /// the name prompt and index 2 the text appended after entering the lobby.
    /// </summary>
    private List<string> mContentList;

    /// <summary>
    /// Current story step; ShowNext writes it and DoByIndex reads it later, when the typewriter
    /// finishes.
    /// </summary>
    private int mCurContentIndex;

    private bool mIsRebirth;

    public Window_CreateRole()
    {
        this.mContentList = new List<string>()
        {
            "createRole_0",
            "createRole_1",
            "createRole_2",
        };
    }

    /// <summary>
    /// The widget lookup is built only on the first open, so reopening reuses the same widgets.
    /// </summary>
    public void OpenWindow(bool isRebirth = false)
    {
        if (mViewObj == null)
        {
            mViewObj = new ViewObj(this.mViewBase);
        }
        this.OpenWin();
        this.Init();

        mIsRebirth = isRebirth;
    }

    private void Init()
    {
        this.ShowNext(0);
        this.mViewObj.OkTBtn.SetOnAduioClick(() => { this.BtnEvt_ChooseSex(); });

        this.RegisterNetCodeHandlerSym(SymmetricEnum.CreateRole, this.S2C_CreateRole);
        this.RegisterNetCodeHandlerSym(SymmetricEnum.EnterGame, this.S2C_EnterGame);
        this.RegisterNetCodeHandlerSym(SymmetricEnum.EnterLobby, this.S2C_EnterLobby);

        // Key 1 is set directly as the name prompt rather than typed out; step 1 only reveals
        // NameRoot.
        this.mViewObj.NameTipsText.text = CLobbyDialogue.GetDescStr(this.mContentList[1]);
        this.mViewObj.OkTBtn.TextBtn.text = LangMgr.GetText("确定");
        // NameRoot stays hidden until step 1 reveals it.
        this.mViewObj.NameRoot.gameObject.SetActive(false);
    }

    /// <summary>
    /// Step 0 types the opening text from empty. Step 1 skips typing and calls DoByIndex at once.
    /// Step 2 starts with the opening already shown and types on to the opening, a newline and key
    /// 2, so the earlier text is not typed again.
    /// </summary>
    private void ShowNext(int contentIndex)
    {
        this.mCurContentIndex = contentIndex;
        if (this.mCurContentIndex >= this.mContentList.Count)
        {
            TDebug.LogError("逻辑错误");
        }

        if (this.mCurContentIndex == 0)
        {
            var firstDesc = CLobbyDialogue.GetDescStr(this.mContentList[0]);
            this.OpenChooseSexIntroduce(string.Empty, firstDesc, this.DoByIndex);
        }
        else if (this.mCurContentIndex == 1)
        {
            this.DoByIndex();
        }
        else
        {
            var firstDesc = CLobbyDialogue.GetDescStr(this.mContentList[0]);
            string allDesc =
                firstDesc + "\n" + CLobbyDialogue.GetDescStr(this.mContentList[2]);
            this.OpenChooseSexIntroduce(firstDesc, allDesc, this.DoByIndex);
        }
    }

    /// <summary>
    /// Runs when typing ends. Step 0 shows the continue tip and rebinds the background tap to step
    /// 1. Step 1 reveals the name input. Step 2 rebinds the tap to EnterNewRole.
    /// </summary>
    private void DoByIndex()
    {
        if (this.mCurContentIndex == 0)
        {
            this.mViewObj.NameRoot.gameObject.SetActive(false);
            this.mViewObj.ContinueTipsText.transform.gameObject.SetActive(true);
            this.mViewObj.StoryBgBtn.SetOnClick(() => { this.ShowNext(1); });
        }
        else if (this.mCurContentIndex == 1)
        {
            this.mViewObj.NameRoot.gameObject.SetActive(true);
            this.mViewObj.ContinueTipsText.gameObject.SetActive(false);
        }
        else
        {
            this.mViewObj.NameRoot.gameObject.SetActive(false);
            this.mViewObj.ContinueTipsText.transform.gameObject.SetActive(true);
            this.mViewObj.StoryBgBtn.SetOnClick(() => { this.EnterNewRole(); });
        }
    }

    public void BtnEvt_ChooseSex()
    {
        var newName = this.mViewObj.NameInputField.text; // 名字中有屏蔽字客户端屏蔽
        // The name is sent only when CheckIllegalName returns true; otherwise the button does
        // nothing.
        if (!TUtility.CheckIllegalName(newName))
        {
            return;
        }

        GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_CreateRole(newName), true);
    }

    public void S2C_CreateRole(BinaryReader ios)
    {
        var retObj = MessageBridge.Instance.GetPacket_S2C<SymmetricPacket.S2C_CreateRole>(SymmetricEnum.CreateRole, ios);

        // The EnterLobby request goes out 1.5 seconds after the reply and uses the passport token
        // held by Panel_LoginPassport; its reply runs S2C_EnterLobby.
        SequenceActor.CreateActor().Delay(1.5f).Event(() =>
        {
            GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_EnterLobby(Panel_LoginPassport.PassportToken),
                true);
        });

        // Hides the name input once the server has answered the create request.
        this.mViewObj.NameRoot.gameObject.SetActive(false);
    }

    public void S2C_EnterGame(BinaryReader ios)
    {
        var retObj = MessageBridge.Instance.GetPacket_S2C<SymmetricPacket.S2C_EnterGame>(SymmetricEnum.EnterGame, ios);

        // The EnterGame reply leads to the same EnterLobby request as the CreateRole reply.
        GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_EnterLobby(Panel_LoginPassport.PassportToken), true);
    }

    public void S2C_EnterLobby(BinaryReader ios)
    {
        // Clears the loading flag, then plays the final story step.
        UIRootMgr.Instance.IsLoading = false;
        var retObj = MessageBridge.Instance.GetPacket_S2C<SymmetricPacket.S2C_EnterLobby>(SymmetricEnum.EnterLobby, ios);

        ShowNext(2);
    }

    public void EnterNewRole()
    {
        this.CloseWindow(CloseActionType.None);

        // 引导 进入主界面
        MainUIMgrContainer.StartUI.StartEnterRole();
    }

    private void OpenChooseSexIntroduce(string startContent, string content, System.Action overCallback)
    {
        this.mViewObj.Root_StartStory.transform.gameObject.SetActive(true);
        this.mViewObj.ContinueTipsText.transform.gameObject.SetActive(false);

        this.mViewObj.DescText.StartWriter(startContent, content, overCallback);
        // Until typing ends, a background tap only raises typing to 80 characters per second;
        // DoByIndex replaces this handler afterwards.
        this.mViewObj.StoryBgBtn.SetOnClick(() =>
        {
            this.mViewObj.DescText.SetCurCharsPerSecond(80);
        });
    }
}
