/*
 * Popup for picking a trial battle for one hero. The first OpenWindow builds the view and three
 * choice items from Part_0 to Part_2, and every open stores the hero position and refreshes the
 * items. Init fills the items from the configured trial battle ids and hides any item without an
 * id. Each choose button sends a trial-battle request for the stored hero and that item's index.
 * The mask and the close button both close the window.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class Window_TrialBattleChoose : WindowBase
{
    private ViewObj mViewObj;

    /// <summary>
    /// Holds three items, created once along with the view; item i pairs with id i of the trial
    /// battle array.
    /// </summary>
    private List<ChooseItemObj> mChooseItemList = new List<ChooseItemObj>();

    /// <summary>
    /// Set on each open and read when a choice is sent, so clicks always use the hero from the
    /// latest open.
    /// </summary>
    private int mCurHeroPos;

    public class ChooseItemObj
    {
        public TextButton BtnChoose;
        public Text TextRaceName;
        public Image Icon;
        public GameObject gameObject;
        public ChooseItemObj(UIViewBase view)
        {
            BtnChoose = view.GetCommon<TextButton>("BtnChoose");
            TextRaceName = view.GetCommon<Text>("TextRaceName");
            Icon = view.GetCommon<Image>("Icon");
            gameObject = view.gameObject;
        }

        public void InitItem(CBattleSetting battleSetting, Sprite sp)
        {
            TextRaceName.text = battleSetting.Name;
            BtnChoose.TextBtn.text = LangMgr.GetText("试炼");
            Icon.overrideSprite = sp;
        }
    }

    public class ViewObj
    {
        public Button BtnMask;
        public Text TextTitle;
        public UIViewBase Part_0;
        public UIViewBase Part_1;
        public UIViewBase Part_2;
        public Button BtnClose;
        public Transform Root;

        public ViewObj(UIViewBase view)
        {
            BtnMask = view.GetCommon<Button>("BtnMask");

            BtnClose = view.GetCommon<Button>("BtnClose");
            TextTitle = view.GetCommon<Text>("TextTitle");
            Part_0 = view.GetCommon<UIViewBase>("Part_0");
            Part_1 = view.GetCommon<UIViewBase>("Part_1");
            Part_2 = view.GetCommon<UIViewBase>("Part_2");
            Root = view.GetCommon<Transform>("Root");
        }
    }

    public void OpenWindow(int heroPos)
    {
        if (mViewObj == null)
        {
            mViewObj = new ViewObj(mViewBase);
            mChooseItemList = new List<ChooseItemObj>()
            {
                new ChooseItemObj(mViewObj.Part_0),
                new ChooseItemObj(mViewObj.Part_1),
                new ChooseItemObj(mViewObj.Part_2),
            };
        }
        OpenWin();
        Init(heroPos);
    }

    public override void FreshConstText()
    {
        mViewObj.TextTitle.text = LangMgr.GetText("学员试练");
        base.FreshConstText();
    }

    private void Init(int heroPos)
    {
        mCurHeroPos = heroPos;
        mViewObj.BtnMask.SetOnClick(() => {
            CloseWindow();
        });

        mViewObj.BtnClose.SetOnAduioClick(() =>
        {
            CloseWindow();
        });

        var arrayIdx = GameConstUtils.array_trial_battle;
        // With two configured ids, items 0 and 1 are shown and item 2 is hidden; ids beyond the
        // third are ignored.
        for (int i = 0; i < mChooseItemList.Count; i++)
        {
            if(i < arrayIdx.Length)
            {
                CBattleSetting battleSetting = CBattleSetting.Fetcher.GetCBattleSettingNoCopy(arrayIdx[i]);
                mChooseItemList[i].gameObject.SetActive(true);
                // Icon names are 1-based: item 0 uses icon_battle_1.
                var sp = UIRootMgr.Instance.RaceIconAtlas.GetSprite(string.Format("icon_battle_{0}", (i + 1)));
                mChooseItemList[i].InitItem(battleSetting,sp);
                // Copied so each click handler keeps its own index.
                int tempIndex = i;
                mChooseItemList[i].BtnChoose.SetOnClick(()=> {
                    BtnEvt_EnterTrialBattle(tempIndex);
                });
            }
            else
            {
                mChooseItemList[i].gameObject.SetActive(false);
            }
        }
    }

    private void BtnEvt_EnterTrialBattle(int tempIndex)
    {
        // Sends the item's list index, not the battle id taken from array_trial_battle.
        GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_TrialBattlePVE(mCurHeroPos, tempIndex), true);
    }
}
