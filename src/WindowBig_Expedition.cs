/*
 * Tabbed expedition window. OpenWindow builds the view once, then Init labels up to three tab
 * buttons from the expedition list, greys out locked ones, wires clicks and opens the first
 * expedition that still has runs left today. OpenChildWindow refuses an expedition whose stored
 * run count has reached the daily limit. Otherwise it highlights the tab and opens either the
 * in-progress child or the team-format child, depending on whether the stored item has started.
 * mCurSelectIndex remembers the last opened index so FreshCurTabWindow can reopen it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WindowBig_Expedition : WindowBase
{
    private ViewObj mViewObj;

    /// <summary>
    /// Expedition configs in tab order; an index into this list is what OpenChildWindow receives.
    /// </summary>
    private List<CExpedition> mExpeditions = new List<CExpedition>();
    private List<TextureButton> mUnLockButtons = new List<TextureButton>();
    private int mCurSelectIndex = 0;

    #region View
    public class ViewObj
    {
        public Button BtnBack;
        public Button BtnQA;
        public TextureButton BtnTitle0;
        public TextureButton BtnTitle1;
        public TextureButton BtnTitle2;
        public List<TextureButton> TextBtnList;

        public ViewObj(UIViewBase view)
        {
            if (BtnTitle0 != null)
                return;

            BtnTitle0 = view.GetCommon<TextureButton>("BtnTitle0");
            BtnBack = view.GetCommon<Button>("BtnBack");
            BtnQA = view.GetCommon<Button>("BtnQA");
            BtnTitle1 = view.GetCommon<TextureButton>("BtnTitle1");
            BtnTitle2 = view.GetCommon<TextureButton>("BtnTitle2");
            // This order fixes the tab index, so button i shows mExpeditions[i] in Init.
            TextBtnList = new List<TextureButton>() {BtnTitle0,BtnTitle1,BtnTitle2 };
        }

        public void SelectTabBtn(List<TextureButton> textureButtons,int index)
        {
            TAppUtility.Instance.SelectTabBtn(textureButtons, index);
        }
    }
    #endregion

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
        base.FreshConstText();
    }

    private void Init() {
        // Rebuilt on each open, so it lists only the tabs that are unlocked this time.
        mUnLockButtons = new List<TextureButton>();
        var ExpeditionAccessor = PlayerPrefsBridge.Instance.ExpeditionAccessor;
        mExpeditions = CExpedition.Fetcher.GetCExpeditionAllNoCopy();

        // Buttons beyond the expedition count are hidden; with two expeditions, the third button
        // is hidden.
        for (int i = 0; i < mViewObj.TextBtnList.Count; i++)
        {
            if (i < mExpeditions.Count)
            {
                mViewObj.TextBtnList[i].TextDisable.text = mExpeditions[i].Name;
                mViewObj.TextBtnList[i].TextEnable.text = mExpeditions[i].Name;

                // Lock state is read from saved player data each time the window opens.
                if (ExpeditionAccessor.IsExpeditionUnlock(mExpeditions[i].Idx))
                {
                    mViewObj.TextBtnList[i].Enable.color = Color.white;
                    mViewObj.TextBtnList[i].enabled = true;
                    mUnLockButtons.Add(mViewObj.TextBtnList[i]);
                }
                else
                {
                    mViewObj.TextBtnList[i].Enable.color = Color.gray;
                    mViewObj.TextBtnList[i].enabled = false;
                }
            }
            else
                mViewObj.TextBtnList[i].gameObject.SetActive(false);
        }


        mViewObj.BtnQA.SetOnAduioClick(() =>
        {
            UIRootMgr.Instance.OpenWindow<Window_FuncGuide>(WinName.Window_FuncGuide, CloseUIEvent.None).OpenWindow(CEncyclopedias.FuncEnum.Expedition);
        });

        mViewObj.BtnBack.SetOnAduioClick(() =>
        {
            UIRootMgr.Instance.OpenWindow<Window_DailyActivity>(WinName.Window_DailyActivity, CloseUIEvent.CloseAll).OpenWindow();
        });

        for (int i = 0; i < mViewObj.TextBtnList.Count; i++)
        {
            // Copied so each closure keeps its own index instead of the shared loop variable.
            int tempIndex = i;
            mViewObj.TextBtnList[i].SetOnAduioClick(() =>
            {
                OpenChildWindow(tempIndex);
            });
        }

        var noneOpened = true;

        // Opens the first unlocked expedition that has a stored item with fewer runs than the
        // daily limit. An unlocked expedition with no stored item is opened as well.
        int maxNum = GameConstUtils.num_expedition_challenge;
        for (int i = 0; i < mExpeditions.Count; i++)
        {
            if (ExpeditionAccessor.IsExpeditionUnlock(mExpeditions[i].Idx))
            {
                var expeditionItem = ExpeditionAccessor.GetExpeditionItem(mExpeditions[i].Idx);
                if (expeditionItem == null || expeditionItem.ExpediteNum < maxNum)
                {
                    OpenChildWindow(i);
                    noneOpened = false;
                    break;
                }
            }
        }
        // noneOpened stays true when nothing could be opened, and the player is sent back to the
        // daily activity window after confirming.
        if (noneOpened)
        {
            UIRootMgr.Instance.MessageBox.ShowInfo_OnlyOk(()=> {
                UIRootMgr.Instance.OpenWindow<Window_DailyActivity>(WinName.Window_DailyActivity, CloseUIEvent.CloseAll).OpenWindow();
            }, "无可进行远征");
        }
    }

    public void OpenChildWindow(int index) {
        var expeditionId = mExpeditions[index].Idx;
        var ExpeditionAccessor = PlayerPrefsBridge.Instance.ExpeditionAccessor;
        var expeditionItem = ExpeditionAccessor.GetExpeditionItem(expeditionId);
        // With a limit of 3 and a stored run count of 3, this shows the used-up message and
        // returns, leaving the selection and mCurSelectIndex unchanged.
        if (expeditionItem != null && expeditionItem.ExpediteNum >= GameConstUtils.num_expedition_challenge)
        {
            var cExpedition = CExpedition.Fetcher.GetCExpeditionNoCopy(expeditionId);
            UIRootMgr.Instance.MessageBox.ShowInfo_OnlyOk(LangMgr.GetTextFormat("{0}今日次数已用完", cExpedition.Name));
            return;
        }

        mCurSelectIndex = index;
        mViewObj.SelectTabBtn(mUnLockButtons, index);
        // A stored item that has started opens the in-progress window; when there is no item, or
        // it has not started, the format window opens instead.
        if(expeditionItem!=null && expeditionItem.IsStart)
            OpenChildTabWindow<Window_Expedition>(WinName.Window_Expedition).OpenWindow();
        else
            OpenChildTabWindow<Window_ExpeditionFormat>(WinName.Window_ExpeditionFormat).OpenWindow();
    }

    public void FreshCurTabWindow()
    {
        // Rechecks the daily limit as well, so a refresh after the last run shows the used-up
        // message instead of the tab.
        OpenChildWindow(mCurSelectIndex);
    }
}
