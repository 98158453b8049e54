/*
 * Sub panel that offers either a watch-ad button or a sign button, chosen by channel group, and
 * exchanges one request and one reply with the server for each reward. The ad path has two steps:
 * BtnEvt_OpenAD asks for a verify sequence, the reply stores it in mAdsSeq and starts the ad, and
 * then PlayerAdsEnd reports that sequence back and resets it. Each reply handler unregisters
 * itself after running once.
 */
using DG.Tweening;
using System.IO;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Panel_AdsPlay : SubPanel
{
    public class ViewObj
    {
        public TextButton BtnAds;
        public TextButton BtnSign;
        

        public ViewObj(UIViewBase view)
        {
            BtnAds = view.GetCommon<TextButton>("BtnAds");
            BtnSign = view.GetCommon<TextButton>("BtnSign");
           
        }
    }

    /// <summary>
    /// int.MaxValue means no verified ad is pending, and only a verify reply sets a real sequence.
    /// </summary>
    int mAdsSeq = int.MaxValue;
    private ViewObj mViewObj;

    /// <summary>
    /// Builds the view lookup once, on first open, and Init must follow because it reads mViewObj.
    /// </summary>
    public void OpenPanel()
    {
        if (mViewObj == null)
        {
            mViewObj = new ViewObj(this.gameObject.GetComponent<UIViewBase>());
        }
        Open();
        Init();
    }

    void Init()
    {
        // The self channel group shows the ad button with the remaining count, and any other group
        // shows the sign button instead.
        var bOnlyChannel = AppSetting.ChannelGroup == ChannelGroupType.Self;
        var mixAccessro = PlayerPrefsBridge.Instance.MixAccessor;
        if(bOnlyChannel)
        {

            // A cap of 5 with PlayAdsNum 2 shows 3 remaining.
            mViewObj.BtnAds.TextBtn.text = LangMgr.GetTextFormat("看广告({0})", GameConstUtils.max_play_ads_num - mixAccessro.PlayAdsNum);
            mViewObj.BtnAds.gameObject.SetActive(true);
            mViewObj.BtnSign.gameObject.SetActive(false);
            mViewObj.BtnAds.SetOnAduioClick(BtnEvt_OpenAD);
        }
        else
        {
            // Outside the self channel, the same PlayAdsNum counter marks whether signing is done,
            // and any value above zero disables the button.
            var bSign = mixAccessro.PlayAdsNum > 0;
            mViewObj.BtnSign.TextBtn.text = LangMgr.GetText(bSign ? "已签到" : "签到");
            mViewObj.BtnSign.Enabled = !bSign;
            mViewObj.BtnAds.gameObject.SetActive(false);
            mViewObj.BtnSign.gameObject.SetActive(true);
            mViewObj.BtnSign.SetOnAduioClick(BtnEvt_Sign);
        }
        
    }

    void PlayerAdsEnd(AdsStatus result, string detail)
    {
        TDebug.LogFormat("广告播放结果:{0}  {1}", result, detail);
        // An unfinished ad stops here only when ShowStatus returns true; otherwise the reward path
        // below continues.
        if (result != AdsStatus.Finished)
        {
            if (UIRootMgr.Instance.MessageBox.ShowStatus(detail))
            {
                return;
            }
        }
        // No report is sent at the cap or without a verified sequence, which covers ads played
        // from the cap dialog.
        if (PlayerPrefsBridge.Instance.MixAccessor.PlayAdsNum >= GameConstUtils.max_play_ads_num)
        {
            return;
        }
        if(mAdsSeq == int.MaxValue)
        {
            return;
        }
        
        // The handler is registered before sending so the reply finds it, and it calls Init to
        // refresh the remaining count.
        RegisterNetCodeHandlerSym(SymmetricEnum.AdsPlaySuccess, (System.IO.BinaryReader ios) =>
        {
            UIRootMgr.Instance.IsLoading = false;
            var packet = MessageBridge.Instance.GetPacket_S2C<SymmetricPacket.S2C_AdsPlaySuccess>(SymmetricEnum.AdsPlaySuccess, ios);
            LobbySceneMainUIMgr.Instance.ShowDropInfoWithIcon(GoodsDrop.CreateWealth(GamePlayer.WealthType.Diamond, packet.AddDiamond));
            Init();
            RegisterNetCodeHandlerSym(SymmetricEnum.AdsPlaySuccess, null);
        });
        GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_AdsPlaySuccess(mAdsSeq));
        // Clearing the sequence right after sending stops a second ad end from reporting it again.
        mAdsSeq = int.MaxValue;

    }

    public void BtnEvt_OpenAD()
    {
        var playSpenAds = PlayerPrefsBridge.Instance.MixAccessor;
        // At the cap the player may still watch after confirming, but that ad skips verification,
        // so PlayerAdsEnd sends nothing.
        if (playSpenAds.PlayAdsNum >= GameConstUtils.max_play_ads_num)
        {
            UIRootMgr.Instance.MessageBox.ShowInfo_HaveCancel(CLobbyDialogue.GetDescStr("desc_ads_no_reward"),() => {

                AdsMgr.Instance.PlayAds(PlayerAdsEnd);
            });
            return;
        }
        
        if (AdsMgr.Instance != null && AdsMgr.Instance.CanPlayAds())
        {
            // Verification comes first, and the returned sequence is what PlayerAdsEnd later
            // reports.
            RegisterNetCodeHandlerSym(SymmetricEnum.AdsPlayVetify, (System.IO.BinaryReader ios) =>
            {
                UIRootMgr.Instance.IsLoading = false;
                var packet = MessageBridge.Instance.GetPacket_S2C<SymmetricPacket.S2C_AdsPlayVetify>(SymmetricEnum.AdsPlayVetify, ios);
                mAdsSeq = packet.Seq;
                AdsMgr.Instance.PlayAds(PlayerAdsEnd);
                RegisterNetCodeHandlerSym(SymmetricEnum.AdsPlayVetify, null);
            });
            GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_AdsPlayVetify());
        }
        else
        {
            UIRootMgr.Instance.MessageBox.ShowInfo_OnlyOk("暂未开放", Color.black);
        }
    }

    void BtnEvt_Sign()
    {
        // On reply the button is disabled and relabeled directly, not through Init.
        RegisterNetCodeHandlerSym(SymmetricEnum.GetDailySignReward, (System.IO.BinaryReader ios) =>
        {
            UIRootMgr.Instance.IsLoading = false;
            var packet = MessageBridge.Instance.GetPacket_S2C<SymmetricPacket.S2C_GetDailySignReward>(SymmetricEnum.GetDailySignReward, ios);
            LobbySceneMainUIMgr.Instance.ShowDropInfoWithIcon(GoodsDrop.CreateWealth(GamePlayer.WealthType.Diamond, packet.AddDiamond));
            UIRootMgr.Instance.MessageBox.ShowInfo_OnlyOk(LangMgr.GetText("签到成功"));
            mViewObj.BtnSign.Enabled = false;
            mViewObj.BtnSign.TextBtn.text = LangMgr.GetText("已签到");
            RegisterNetCodeHandlerSym(SymmetricEnum.GetDailySignReward, null);

        });
        GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_GetDailySignReward());
    }
}
