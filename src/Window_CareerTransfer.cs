/*
 * Runs the hero career-transfer screen, where the player picks one option per round of events.
 * Init fills the nature and attribute grids from the stored transfer state and calls
 * FreshNextEvent, which shows the current event and its option buttons. An option click sends its
 * index to the server; the reply handler updates changed attributes, logs the outcome, refreshes
 * nature levels and swaps the options for a continue button that loads the next event. On a
 * finished transfer the finish window opens, and closing it closes this window and runs the
 * optional close callback.
 */
using System;
using System.Collections.Generic;
using System.IO;
using static SymmetricPacket;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class Window_CareerTransfer : WindowBase
{
    private ViewObj mViewObj;
    /// <summary>
    /// Pooled nature rows, one per entry of the nature array, reused across opens.
    /// </summary>
    private List<TextTagObj> ListNatrueText;
    /// <summary>
    /// Pooled attribute rows, one per tracked attribute.
    /// </summary>
    private List<TextTagObj> ListAttrText;
    /// <summary>
    /// Option buttons created on demand under RootOption and then kept; surplus buttons are hidden,
    /// not destroyed.
    /// </summary>
    private List<TextButton> mChooseBtnList = new List<TextButton>();
    /// <summary>
    /// Attribute value labels keyed by type, so a server reply can find the label to update.
    /// </summary>
    private Dictionary<PromType, Text> mPromText = new Dictionary<PromType, Text>();
    private Dictionary<NatureEnum, Text> mNatureText = new Dictionary<NatureEnum, Text>();

    /// <summary>
    /// Last nature levels shown; FreshNature compares the new state against this array so that only
    /// changed levels animate.
    /// </summary>
    private int[] mNature;
    private int mCurEvent;
    private int mCurHeroPos;
    private string mCurHeroName;
    /// <summary>
    /// Snapshot, taken at Init, of which career sorts the player already has in the book for this
    /// hero's species; an absent species gives zero, so every career then counts as new.
    /// </summary>
    private TBigInteger mCareerBinary;

    public Window_CareerTransfer()
    {
    }

    /// <summary>
    /// The ViewObj is built only once; the reply handler is registered after Init on every open.
    /// </summary>
    public void OpenWindow()
    {
        if (mViewObj == null)
            mViewObj = new ViewObj(mViewBase);
        OpenWin();
        Init();

        RegisterNetCodeHandlerSym(SymmetricEnum.CareerTransferSelect, new ServPacketHander(S2C_CareerTransferSelect));
    }

    private Action mCloseAction;

    /// <summary>
    /// onClose runs once, when this window closes (after the transfer or when the player leaves it).
    /// </summary>
    public void OpenWindow(Action onClose)
    {
        OpenWindow();
        mCloseAction = onClose;
    }

    /// <summary>
    /// The callback is cleared before it is invoked, so a later close, or a close started from
    /// inside the callback, does not run it again.
    /// </summary>
    public override void CloseWindow(CloseActionType actionType = CloseActionType.None)
    {
        base.CloseWindow(actionType);
        Action onClose = mCloseAction;
        mCloseAction = null;
        if (onClose != null)
            onClose();
    }

    public override void FreshConstText()
    {
        base.FreshConstText();
        mViewObj.TextTitle.text = LangMgr.GetText("转职");
        mViewObj.BtnContinue.TextBtn.text = LangMgr.GetText("点击继续");
    }

    public void Init()
    {
        UIExtend.SetOnClick(mViewObj.BtnMask, () => { CloseWindow(CloseActionType.OpenHide); });
        UIExtend.SetOnAduioClick(mViewObj.BtnClose, () => { CloseWindow(CloseActionType.OpenHide); });

        // All starting values come from the stored transfer state: the hero position, the nature
        // levels and the attribute map.
        CareerTransfer careerTransfer = PlayerPrefsBridge.Instance.DevelopAccessor.CareerTransfer;
        mCurHeroPos = careerTransfer.HeroPos;
        HeroItem heroInfo = PlayerPrefsBridge.Instance.GetHeroByPosInInventory(mCurHeroPos);
        mCurHeroName = heroInfo.GetHeroName(mCurHeroPos);
        mViewObj.TextName.text = mCurHeroName;

        if (PlayerPrefsBridge.Instance.PlayerData.BookCareerBinaryDic.ContainsKey((int)heroInfo.MyHero.Species))
            mCareerBinary = PlayerPrefsBridge.Instance.PlayerData.BookCareerBinaryDic[(int)heroInfo.MyHero.Species];
        else
            mCareerBinary = new TBigInteger(0);

        mNature = careerTransfer.Nature;
        if (ListNatrueText == null)
            ListNatrueText = new List<TextTagObj>();
        // Rebuilt on every Init because Dictionary.Add throws on a key left over from an earlier
        // open.
        mNatureText = new Dictionary<NatureEnum, Text>();
        ListNatrueText = TAppUtility.Instance.AddViewInstantiate(ListNatrueText, mViewObj.Part_ItemTransferAttr, mViewObj.GirdNature, mNature.Length);
        for (int i = 0; i < mNature.Length; i++)
        {
            // Nature row i is labelled with NatureEnum value i, so the order of the nature array
            // must follow that enum.
            ListNatrueText[i].TextTitleAttr.text = CareerTransfer.GetNatureName((NatureEnum)i);
            ListNatrueText[i].TextAttr.text = string.Format("{0}级", mNature[i]);
            mNatureText.Add((NatureEnum)i, ListNatrueText[i].TextAttr);
        }

        Dictionary<PromType, int> propMap = careerTransfer.PromMap;
        // Only the array's length is used, to size the attribute rows to five.
        PromType[] proms = { PromType.Str, PromType.Brains, PromType.Agility, PromType.Constitution, PromType.Vitality };
        if (ListAttrText == null)
            ListAttrText = new List<TextTagObj>();
        mPromText = new Dictionary<PromType, Text>();
        ListAttrText = TAppUtility.Instance.AddViewInstantiate(ListAttrText, mViewObj.Part_ItemTransferAttr, mViewObj.GirdAttr, proms.Length);
        // Walks attribute values 1 through Vitality and fills row i - 1, so those enum values must
        // match the count of proms; an attribute missing from the map shows 0.
        for (int i = 1, count = (byte)PromType.Vitality + 1; i < count; i++)
        {
            ListAttrText[i - 1].TextTitleAttr.text = TUtility.TryGetAttrTypeStr((PromType)(byte)i);
            int value = propMap.ContainsKey((PromType)(byte)i) ? propMap[(PromType)(byte)i] : 0;
            ListAttrText[i - 1].TextAttr.text = value.ToString();
            mPromText.Add((PromType)(byte)i, ListAttrText[i - 1].TextAttr);
        }

        // A blank first line starts the event log.
        mViewObj.TextScrollView.AddNewTextLine(string.Empty);

        // Continue loads the next event; the button stays hidden until a reply arrives.
        mViewObj.BtnContinue.SetOnClick(FreshNextEvent);

        FreshNextEvent();
        FreshGuide();
    }

    /// <summary>
    /// Checks guide step 26 first, then step 27, and passes itself as the callback, so the next
    /// pending step is checked again when CheckGuide calls back.
    /// </summary>
    private void FreshGuide()
    {
        if (Window_Guide.IsNeedGuide(GuideStepNum._26))
        {
            Window_Guide.CheckGuide(GuideStepNum._26, mViewObj.TextTurn.transform, null, FreshGuide);
        }
        else if (Window_Guide.IsNeedGuide(GuideStepNum._27))
        {
            Window_Guide.CheckGuide(GuideStepNum._27, mViewObj.ContentChoose.transform, null, FreshGuide);
        }
    }

    /// <summary>
    /// Reads the nature array again, rewrites and animates each level that differs from the cached
    /// one, then caches the new array.
    /// </summary>
    private void FreshNature()
    {
        int[] nature = PlayerPrefsBridge.Instance.DevelopAccessor.CareerTransfer.Nature;
        for (int i = 0; i < nature.Length; i++)
        {
            if (nature[i] != mNature[i])
            {
                ListNatrueText[i].TextAttr.text = string.Format("{0}级", nature[i]);
                ListNatrueText[i].TextAttr.GetComponent<UIAnimationBaseCtrl>().DoSelfAnimation();
            }
        }
        mNature = nature;
    }

    /// <summary>
    /// Shows the event stored as current and reopens the options. The round label is Step + 1 over
    /// the maximum, so Step 0 reads as round 1.
    /// </summary>
    private void FreshNextEvent()
    {
        CareerTransfer careerTransfer = PlayerPrefsBridge.Instance.DevelopAccessor.CareerTransfer;
        mCurEvent = careerTransfer.CurEvent;
        FreshDevelopMsg(mCurEvent);
        mViewObj.RootOption.gameObject.SetActive(true);
        mViewObj.BtnContinue.gameObject.SetActive(false);
        mViewObj.TextTurn.text = LangMgr.GetTextFormat("当前轮次：{0}/{1}", careerTransfer.Step + 1, GameConstUtils.max_career_transfer_step);
    }

    /// <summary>
    /// An unknown event id returns before the buttons or the log are touched.
    /// </summary>
    private void FreshDevelopMsg(int eventId)
    {
        CCareerEvent cEvent = CCareerEvent.Fetcher.GetCCareerEventByNoCopy(eventId);
        if (cEvent == null)
            return;

        int[] resList = cEvent.Result;
        CCareerResult cResult = null;
        // Button i carries result i of the event. Existing buttons are reused, and new ones are
        // cloned from the template and parented under RootOption at zero offset and unit scale. A
        // result id that fetches nothing leaves that slot as it was.
        for (int i = 0; i < resList.Length; i++)
        {
            cResult = CCareerResult.Fetcher.GetCCareerResultByNoCopy(resList[i]);
            if (cResult != null)
            {
                if (i < mChooseBtnList.Count)
                {
                    mChooseBtnList[i].TextBtn.text = cResult.Name;
                    mChooseBtnList[i].gameObject.SetActive(true);
                }
                else
                {
                    GameObject part_ItemBtn = MonoBehaviour.Instantiate(mViewObj.Part_ItemCareerOption) as GameObject;
                    TextButton txtbtn = part_ItemBtn.GetComponent<TextButton>();
                    part_ItemBtn.transform.SetParent(mViewObj.RootOption);
                    part_ItemBtn.transform.localPosition = Vector3.zero;
                    part_ItemBtn.transform.localScale = Vector3.one;
                    txtbtn.TextBtn.text = cResult.Name;
                    mChooseBtnList.Add(txtbtn);
                }
                // Per-iteration copy, so each button sends its own index rather than the loop
                // variable's final value.
                int tempIdx = i;
                UIExtend.SetOnAduioClick(mChooseBtnList[i], () => { Btn_ChooseOption(tempIdx); });
            }
        }

        // Hides buttons left over from an earlier event that had more options.
        for (int i = resList.Length; i < mChooseBtnList.Count; i++)
        {
            mChooseBtnList[i].gameObject.SetActive(false);
        }

        // Appends a blank separator, the event name in green, and the indented description with
        // the hero name filled in, then scrolls to the end.
        mViewObj.TextScrollView.AddNewTextLine(string.Empty);
        mViewObj.TextScrollView.AddNewTextLine(string.Format("<color=#004B06FF>事件：{0}</color>", cEvent.Name));
        mViewObj.TextScrollView.AddNewTextLine("　　" + cEvent.GetDesc(mCurHeroName));
        mViewObj.TextScrollView.MoveBottom();
    }

    /// <summary>
    /// Appends one indented line with the result name and its win or lose text for this hero.
    /// </summary>
    private void FreshResultMsg(CCareerResult result, bool sucess)
    {
        mViewObj.TextScrollView.AddNewTextLine(string.Format("　　{0},{1}", result.Name, sucess ? result.GetWinDesc(mCurHeroName) : result.GetLoseDesc(mCurHeroName)));
    }

    #region 消息处理

    /// <summary>
    /// Sends only the option index; the answer arrives through S2C_CareerTransferSelect.
    /// </summary>
    private void Btn_ChooseOption(int index)
    {
        GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_CareerTransferSelect(index));
    }

    private void S2C_CareerTransferSelect(BinaryReader ios)
    {
        // Clears the loading flag before the packet is read.
        UIRootMgr.Instance.IsLoading = false;

        SymmetricPacket.S2C_CareerTransferSelect packet = MessageBridge.Instance.GetPacket_S2C<SymmetricPacket.S2C_CareerTransferSelect>(SymmetricEnum.CareerTransferSelect, ios);
        // Only attributes that have a row here, and whose shown text differs from the new value,
        // are rewritten and animated; any others in the packet are only logged.
        foreach (KeyValuePair<PromType, int> item in packet.ChangePromType)
        {
            TDebug.LogFormat("属性更新，Type：{0}，Value：{1}", item.Key, item.Value);
            if (mPromText.ContainsKey(item.Key))
            {
                if (mPromText[item.Key].text != item.Value.ToString())
                {
                    mPromText[item.Key].text = item.Value.ToString();
                    mPromText[item.Key].GetComponent<UIAnimationBaseCtrl>().DoSelfAnimation();
                }
            }
        }
        // The result and log are updated before the nature refresh.
        FreshDevelopResult(packet.LastResult, packet.IsSuccess, packet.IsFinish);
        FreshNature();
    }

    private void FreshDevelopResult(int lastResult, bool isSuccess, bool isFinish)
    {
        // An unknown result id shows a configuration-error message and stops, so the options stay
        // visible and the continue button stays hidden.
        CCareerResult cResult = CCareerResult.Fetcher.GetCCareerResultByNoCopy(lastResult);
        if (cResult == null)
        {
            UIRootMgr.Instance.MessageBox.ShowInfo_OnlyOk(ServerStatusCode.GLOBAL_WARN_CODE_PEI_ZHI_CUO_WU);
            return;
        }
        if (isFinish)
        {
            // Checked against the snapshot taken at Init, so a career gained by this very transfer
            // still counts as new.
            bool isNew = IsNewCareer(mCareerBinary, mCurHeroPos);
            // Closing the finish window also closes this window; the hero info and hero develop
            // windows are refreshed when they are open.
            UIRootMgr.Instance.OpenWindow<Window_TransferFinish>(WinName.Window_TransferFinish).OpenWindow(mCurHeroPos, isNew, () =>
            {
                CloseWindow(CloseActionType.OpenHide);
            });
            Window_HeroInfo win = UIRootMgr.Instance.GetOpenWindow<Window_HeroInfo>(WinName.Window_HeroInfo);
            if (win != null)
                win.FreshCurHero();
            Window_HeroDevelop win2 = UIRootMgr.Instance.GetOpenWindow<Window_HeroDevelop>(WinName.Window_HeroDevelop);
            if (win2 != null)
                win2.InitHeroList();
        }
        mViewObj.TextScrollView.AddNewTextLine(string.Format("<color=#004B06FF>抉择：{0}</color>", cResult.Name));
        mViewObj.TextScrollView.AddNewTextLine("　　" + (isSuccess ? cResult.GetWinDesc(mCurHeroName) : cResult.GetLoseDesc(mCurHeroName)));
        mViewObj.TextScrollView.MoveBottom();

        // Options hide and continue shows, so the next event loads only when the player clicks.
        mViewObj.RootOption.gameObject.SetActive(false);
        mViewObj.BtnContinue.gameObject.SetActive(true);
    }

    /// <summary>
    /// True when the hero's current career id is zero or less, or when the bit for the current
    /// career's sort is not set in the given snapshot.
    /// </summary>
    private bool IsNewCareer(TBigInteger careerBinary, int heroPos)
    {
        HeroItem heroItem = PlayerPrefsBridge.Instance.GetHeroByPosInInventoryNoCopy(heroPos);
        int curCareer = heroItem.GetCurCareer();
        CCareer cCareer = null;
        if (curCareer > 0)
        {
            cCareer = CCareer.Fetcher.GetCCareerByNoCopy(curCareer);
            return !careerBinary.IsTrueInLayer(cCareer.CareerSort);
        }
        else
            return true;
    }

    #endregion

    /// <summary>
    /// One title and value label pair, used for both nature and attribute rows; Init binds its
    /// widgets only once.
    /// </summary>
    public class TextTagObj : SmallViewObj
    {
        public Text TextTitleAttr;
        public Text TextAttr;

        public override void Init(UIViewBase view)
        {
            if (View != null)
                return;
            base.Init(view);
            TextTitleAttr = view.GetCommon<Text>("TextTitleAttr");
            TextAttr = view.GetCommon<Text>("TextAttr");
        }
    }

    /// <summary>
    /// Named widget lookups from the window's view.
    /// </summary>
    public class ViewObj
    {
        public Button BtnMask;
        public Text TextName;
        public Text TextTurn;
        public GameObject Part_ItemTransferAttr;
        public GameObject Part_ItemCareerOption;

        public Transform GirdNature;
        public Transform GirdAttr;

        public TextScroller TextScrollView;
        public TextButton BtnContinue;

        public Transform RootOption;

        /// <summary>
        /// Target of guide step 27, as TextTurn is the target of step 26.
        /// </summary>
        public Transform ContentChoose;
        public Button BtnClose;
        public Text TextTitle;

        public ViewObj(UIViewBase view)
        {
            BtnMask = view.GetCommon<Button>("BtnMask");
            TextName = view.GetCommon<Text>("TextName");
            TextTurn = view.GetCommon<Text>("TextTurn");
            Part_ItemTransferAttr = view.GetCommon<GameObject>("Part_ItemTransferAttr");
            Part_ItemCareerOption = view.GetCommon<GameObject>("Part_ItemCareerOption");


            GirdNature = view.GetCommon<Transform>("GirdNature");
            GirdAttr = view.GetCommon<Transform>("GirdAttr");

            TextScrollView = view.GetCommon<TextScroller>("TextScrollView");
            BtnContinue = view.GetCommon<TextButton>("BtnContinue");

            RootOption = view.GetCommon<Transform>("RootOption");

            ContentChoose = view.GetCommon<Transform>("ContentChoose");
            BtnClose = view.GetCommon<Button>("BtnClose");
            TextTitle = view.GetCommon<Text>("TextTitle");
        }
    }
}
