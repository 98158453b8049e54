/*
 * Presents a special event as a two-choice dialog and sends the chosen index to the server.
 * FreshInfo registers the reply handler, which closes the dialog and opens the reward window with
 * the server's drops and outcome. mCurSpeicalEvent carries the event from Init to that reply.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class Window_SpecialQuest : WindowBase
{
    private ViewObj mViewObj;
    private CTravelSpecEvent mCurSpeicalEvent;

    public void OpenWindow(int travelEventId)
    {
        if (mViewObj == null)
        {
            mViewObj = new ViewObj(mViewBase);
        }

        OpenWin();
        Init(travelEventId);
    }

    public class ViewObj
    {
        public Button BtnMask;
        public Text TextDesc;
        public TextButton BtnNo;
        public TextButton BtnYes;
        public Text TextTitle;
        public RectTransform Bg;

        public ViewObj(UIViewBase view)
        {
            if (BtnMask != null)
            {
                return;
            }
            BtnMask = view.GetCommon<Button>("BtnMask");
            TextDesc = view.GetCommon<Text>("TextDesc");
            BtnNo = view.GetCommon<TextButton>("BtnNo");
            BtnYes = view.GetCommon<TextButton>("BtnYes");
            TextTitle = view.GetCommon<Text>("TextTitle");
            Bg = view.GetCommon<RectTransform>("Bg");
        }
    }

    /// <summary>
    /// If no event is found, the texts and button handlers keep whatever they held before, but the
    /// background is still resized.
    /// </summary>
    private void Init(int travelEventId)
    {
        mCurSpeicalEvent = CTravelSpecEvent.Fetcher.GetCTravelSpecEventNoCopy(travelEventId);
        if (mCurSpeicalEvent != null)
        {
            mViewObj.TextTitle.text = mCurSpeicalEvent.Name;
            mViewObj.TextDesc.text = mCurSpeicalEvent.Desc;
            // Button[0] labels the yes button, which sends option 0; Button[1] labels the no
            // button, which sends option 1.
            mViewObj.BtnYes.TextBtn.text = LangMgr.GetText(mCurSpeicalEvent.Button[0]);
            mViewObj.BtnNo.TextBtn.text = LangMgr.GetText(mCurSpeicalEvent.Button[1]);
            mViewObj.BtnYes.SetOnAduioClick(() => { BtnEvt_ChooseOption(0); });
            mViewObj.BtnNo.SetOnAduioClick(() => { BtnEvt_ChooseOption(1); });
        }
        // Height is 404 plus the description's preferred height, with a floor of 40. For example,
        // a preferred height of 120 gives 524, and a one-line description gives at least 444.
        mViewObj.Bg.sizeDelta = new Vector2(867, 404 + Mathf.Max(40, mViewObj.TextDesc.preferredHeight));
    }

    public override void FreshConstText()
    {
        base.FreshConstText();
    }

    public override void FreshInfo()
    {
        base.FreshInfo();
        RegisterNetCodeHandlerSym(SymmetricEnum.TravelSpecEventSelect, S2C_TravelSpecEventSelect);
    }

    private void BtnEvt_ChooseOption(int selectIndex)
    {
        GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_TravelSpecEventSelect(selectIndex), true);
    }

    /// <summary>
    /// Closes the dialog and clears the loading flag before parsing, so a discarded packet still
    /// leaves the UI unblocked.
    /// </summary>
    private void S2C_TravelSpecEventSelect(System.IO.BinaryReader ios)
    {
        CloseWindow();
        UIRootMgr.Instance.IsLoading = false;
        var r = MessageBridge.Instance.GetPacket_S2C<SymmetricPacket.S2C_TravelSpecEventSelect>(SymmetricEnum.TravelSpecEventSelect, ios);
        if (r.IsDiscard)
        {
            return;
        }

        var travelProgressInfo = PlayerPrefsBridge.Instance.DevelopAccessor.TravelProgressInfo;
        // Converts stored progress to a percentage. For example, a progress of 30 with a maximum
        // of 60 gives 3000 / 60 = 50.
        var travelProgress = (float)(travelProgressInfo.TravelProgress * 100) /
                             GameConstUtils.max_travel_progress_num;
        UIRootMgr.Instance.OpenWindow<Window_SpecialQuestReward>(WinName.Window_SpecialQuestReward)
            .OpenWindow(mCurSpeicalEvent, r.GoodsDrops, travelProgress, r.IsSuccess);
    }
}
