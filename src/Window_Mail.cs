/*
 * Mailbox window. Fresh copies the mail dictionary into mMails sorted by descending Idx and
 * rebuilds the list with remaining lifetime and a new flag. It then selects the previously shown
 * mail if it still exists, otherwise the first one. Selecting a mail calls OpenMailDetail,
 * disables that mail's list button and fills the content and attachment views. Receive and Receive
 * All store the requested Idx list in mReceivingList and send it; the reply shows the drops,
 * removes exactly those mails from MailData and rebuilds the view.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 邮件：左边邮件列表，右边选中邮件的内容和附件；领取(一封或全部)后邮件从列表移除
/// </summary>
public class Window_Mail : WindowBase
{
    public class ViewObj
    {
        public Text TextTitle;
        public Button BtnClose;
        public GameObject LeftPanel;
        public Transform RootItem;
        public GameObject Part_ItemMail;
        public GameObject Panel_Content;
        public Text TextMailName;
        public Text TextSender;
        public Text TextContent;
        public Transform RootGoods;
        public GameObject Part_ItemGoodsDrop;
        public TextButton TBtnReceive;
        public TextButton TBtnReceiveAll;
        public Text TextNull;

        public ViewObj(UIViewBase view)
        {
            TextTitle = view.GetCommon<Text>("TextTitle");
            BtnClose = view.GetCommon<Button>("BtnClose");
            LeftPanel = view.GetCommon<GameObject>("LeftPanel");
            RootItem = view.GetCommon<Transform>("RootItem");
            Part_ItemMail = view.GetCommon<GameObject>("Part_ItemMail");
            Panel_Content = view.GetCommon<GameObject>("Panel_Content");
            TextMailName = view.GetCommon<Text>("TextMailName");
            TextSender = view.GetCommon<Text>("TextSender");
            TextContent = view.GetCommon<Text>("TextContent");
            RootGoods = view.GetCommon<Transform>("RootGoods");
            Part_ItemGoodsDrop = view.GetCommon<GameObject>("Part_ItemGoodsDrop");
            TBtnReceive = view.GetCommon<TextButton>("TBtnReceive");
            TBtnReceiveAll = view.GetCommon<TextButton>("TBtnReceiveAll");
            TextNull = view.GetCommon<Text>("TextNull");
        }
    }

    public class MailItemObj : SmallViewObj
    {
        public TextButton BtnMail;
        public Text TextTime;
        public GameObject NewFlag;

        public override void Init(UIViewBase view)
        {
            if (View != null)
                return;
            base.Init(view);
            BtnMail = view.GetCommon<TextButton>("BtnMail");
            TextTime = view.GetCommon<Text>("TextTime");
            NewFlag = view.GetCommon<GameObject>("NewFlag");
        }
    }

    private ViewObj mViewObj;
    private List<MailItemObj> mMailObjList = new List<MailItemObj>();
    private List<Part_ItemGoodsDrop> mGoodsList = new List<Part_ItemGoodsDrop>();
    private List<MailItem> mMails = new List<MailItem>();
    /// <summary>
    /// Idx list from the last receive request; the reply handler removes these mails, so the list
    /// must stay set until the reply arrives.
    /// </summary>
    private List<int> mReceivingList = new List<int>();
    /// <summary>
    /// Idx of the shown mail; reset to 0 on open, which Fresh replaces with the first mail unless a
    /// mail with Idx 0 exists.
    /// </summary>
    private int mCurMailIdx;

    public Window_Mail() { }

    public void OpenWindow()
    {
        if (mViewObj == null)
        {
            mViewObj = new ViewObj(mViewBase);
        }
        OpenWin();

        RegisterNetCodeHandlerSym(SymmetricEnum.ReciveMail, S2C_ReciveMail);
        mViewObj.BtnClose.SetOnAduioClick(() => { CloseWindow(CloseActionType.None); });
        mViewObj.TBtnReceive.SetOnAduioClick(BtnEvt_Receive);
        mViewObj.TBtnReceiveAll.SetOnAduioClick(BtnEvt_ReceiveAll);
        mCurMailIdx = 0;
        Fresh();
    }

    public override void FreshConstText()
    {
        base.FreshConstText();
        mViewObj.TextTitle.text = LangMgr.GetText("邮件");
        mViewObj.TextNull.text = LangMgr.GetText("暂无邮件");
        mViewObj.TBtnReceive.TextBtn.text = LangMgr.GetText("领取");
        mViewObj.TBtnReceiveAll.TextBtn.text = LangMgr.GetText("全部领取");
    }

    /// <summary>
    /// 按邮件列表重建左边列表（新邮件在前），选中当前邮件，没有则选中第一封
    /// </summary>
    private void Fresh()
    {
        mMails = new List<MailItem>(PlayerPrefsBridge.Instance.MailData.MailList.Values);
        // Higher Idx first, e.g. 12, 9, 4.
        mMails.Sort((a, b) => b.Idx.CompareTo(a.Idx));

        mMailObjList = TAppUtility.Instance.AddViewInstantiate(mMailObjList, mViewObj.Part_ItemMail, mViewObj.RootItem, mMails.Count, true);
        for (int i = 0; i < mMails.Count; i++)
        {
            MailItem mail = mMails[i];
            // A per-iteration local, so each button's lambda selects its own mail.
            int mailIdx = mail.Idx;
            mMailObjList[i].BtnMail.TextBtn.text = mail.GetMailName(LangMgr.LangType);
            // LifeTime and the current timestamp are in milliseconds; dividing by 1000 gives the
            // seconds left, e.g. a difference of 90,000,000 ms becomes 90,000 seconds.
            mMailObjList[i].TextTime.text = LangMgr.GetTextFormat("剩余{0}", TUtility.GetDayHourTime((int)((mail.LifeTime - AppTimer.CurTimeStampMsSecond) / 1000)));
            mMailObjList[i].NewFlag.SetActive(!mail.IsOpened);
            mMailObjList[i].BtnMail.SetOnAduioClick(() => { BtnEvt_SelectMail(mailIdx); });
        }

        bool haveMail = mMails.Count > 0;
        mViewObj.TextNull.gameObject.SetActive(!haveMail);
        mViewObj.LeftPanel.SetActive(haveMail);
        mViewObj.Panel_Content.SetActive(haveMail);
        mViewObj.TBtnReceiveAll.gameObject.SetActive(haveMail);
        if (haveMail)
        {
            // Keeps the current choice across rebuilds and falls back to the newest mail when it
            // is gone.
            BtnEvt_SelectMail(PlayerPrefsBridge.Instance.MailData.MailList.ContainsKey(mCurMailIdx) ? mCurMailIdx : mMails[0].Idx);
        }
    }

    private void BtnEvt_SelectMail(int mailIdx)
    {
        mCurMailIdx = mailIdx;
        // The dictionary indexer throws on a missing Idx; callers pass Idx values taken from the
        // current dictionary.
        MailItem mail = PlayerPrefsBridge.Instance.MailData.MailList[mailIdx];
        // Called before the loop below, which re-reads IsOpened for every row so the new flags
        // reflect any change made here.
        PlayerPrefsBridge.Instance.OpenMailDetail(mailIdx);

        for (int i = 0; i < mMails.Count; i++)
        {
            // The selected row's button is disabled to mark it as current.
            mMailObjList[i].BtnMail.Enabled = mMails[i].Idx != mailIdx;
            mMailObjList[i].NewFlag.SetActive(!mMails[i].IsOpened);
        }

        mViewObj.TextMailName.text = mail.GetMailName(LangMgr.LangType);
        mViewObj.TextSender.text = mail.GetMailSender(LangMgr.LangType);
        mViewObj.TextContent.text = mail.GetMailContext(LangMgr.LangType);
        mGoodsList = TAppUtility.Instance.AddDropInstantiate(mGoodsList, mViewObj.Part_ItemGoodsDrop, mViewObj.RootGoods, mail.GetGoodsList(), true);
        // 过期的邮件不能再领取
        mViewObj.TBtnReceive.gameObject.SetActive(!mail.AlreadyRead());
    }

    private void BtnEvt_Receive()
    {
        SendReceive(new List<int>() { mCurMailIdx });
    }

    private void BtnEvt_ReceiveAll()
    {
        List<int> list = new List<int>();
        for (int i = 0; i < mMails.Count; i++)
        {
            if (!mMails[i].AlreadyRead())
            {
                list.Add(mMails[i].Idx);
            }
        }
        if (list.Count > 0)
        {
            SendReceive(list);
        }
    }

    private void SendReceive(List<int> mailIdxList)
    {
        // Kept until the reply arrives, because the reply handler removes mails by this list and
        // not by the packet.
        mReceivingList = mailIdxList;
        GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_ReciveMail(mailIdxList), true);
    }

    private void S2C_ReciveMail(BinaryReader ios)
    {
        UIRootMgr.Instance.IsLoading = false;
        var packet = MessageBridge.Instance.GetPacket_S2C<SymmetricPacket.S2C_ReciveMail>(SymmetricEnum.ReciveMail, ios);
        LobbySceneMainUIMgr.Instance.ShowDropInfoWithIcon(packet.GoodsList);
        // 领取后邮件移除
        PlayerPrefsBridge.Instance.MailData.RemoveMail(mReceivingList);
        mReceivingList = new List<int>();
        // If the shown mail was removed, Fresh selects the first remaining mail, or shows the
        // empty text when none are left.
        Fresh();
    }
}
