/*
 * Opens the tower hub. It first makes sure the TowerAccessor data is current, then shows
 * Panel_TowerInfo and binds the rank, help and back buttons. When the current time has passed
 * NextFreshTime, Init registers a one-shot PullTowerInfo handler and sends the pull request, and
 * the panel opens only after the reply is read. Otherwise the panel opens at once.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 通天塔主界面：承载 Panel_TowerInfo（我的塔、查找到的塔、建造、抢夺、结算收益、战报），
/// 另有排行榜、玩法说明和返回大厅按钮。塔的数据（TowerAccessor）过了刷新时间时先拉取再显示。
/// </summary>
public class Window_Tower : WindowBase
{
    public class ViewObj
    {
        public GameObject Panel_TowerInfo;
        public TextButton BtnRank;
        public Button BtnQA;
        public Button BtnBack;

        public ViewObj(UIViewBase view)
        {
            Panel_TowerInfo = view.GetCommon<GameObject>("Panel_TowerInfo");
            BtnRank = view.GetCommon<TextButton>("BtnRank");
            BtnQA = view.GetCommon<Button>("BtnQA");
            BtnBack = view.GetCommon<Button>("BtnBack");
        }
    }

    private ViewObj mViewObj;
    private Panel_TowerInfo mTowerInfoPanel;

    public void OpenWindow()
    {
        if (mViewObj == null)
        {
            mViewObj = new ViewObj(mViewBase);
        }
        OpenWin();
        Init();
    }

    public override void FreshConstText()
    {
        mViewObj.BtnRank.TextBtn.text = LangMgr.GetText("排行榜");
        base.FreshConstText();
    }

    private void Init()
    {
        if (AppTimer.CurTimeStampMsSecond > PlayerPrefsBridge.Instance.TowerAccessor.NextFreshTime)
        {
            RegisterNetCodeHandlerSym(SymmetricEnum.PullTowerInfo, (BinaryReader ios) =>
            {
                UIRootMgr.Instance.IsLoading = false;
                PlayerPrefsBridge.Instance.TowerAccessor.ReadFrom(ios);
                // The handler clears itself after one use, so a later PullTowerInfo reply does not
                // reopen the panel through this lambda.
                RegisterNetCodeHandlerSym(SymmetricEnum.PullTowerInfo, null);
                OpenTowerInfo();
            });
            GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_PullTowerInfo(), true);
        }
        else
        {
            OpenTowerInfo();
        }

        // Buttons are bound right away, even while a pull reply is still pending.
        mViewObj.BtnRank.SetOnAduioClick(() =>
        {
            UIRootMgr.Instance.OpenWindow<Window_TowerRank>(WinName.Window_TowerRank, CloseUIEvent.None).OpenWindow(TowerRankEnum.Tower);
        });
        mViewObj.BtnQA.SetOnAduioClick(() =>
        {
            UIRootMgr.Instance.OpenWindow<Window_FuncGuide>(WinName.Window_FuncGuide, CloseUIEvent.None).OpenWindow(CEncyclopedias.FuncEnum.Tower);
        });
        mViewObj.BtnBack.SetOnAduioClick(() =>
        {
            CloseWindow();
            // Closes this window before switching the lobby back to its main view.
            LobbySceneMainUIMgr.Instance.TurnToMainLobby();
        });
    }

    private void OpenTowerInfo()
    {
        // The sub panel is created once and only reopened on later visits.
        if (mTowerInfoPanel == null)
        {
            mTowerInfoPanel = AddSubPanel<Panel_TowerInfo>(mViewObj.Panel_TowerInfo);
        }
        mTowerInfoPanel.OpenPanel();
    }
}
