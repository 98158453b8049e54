/*
 * A pop-up that lists the race groups of one category in three fixed slots; the player picks one
 * to enter. Picking a group sends a choose request, and the reply closes this pop-up and opens the
 * race window. The slot wrappers are built once, then refilled and rebound on every open.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class Window_DevelopRaceChoose : WindowBase
{
    private ViewObj mViewObj;
    /// <summary>
    /// Replaced with a fresh list when the view is first built.
    /// </summary>
    private List<ChooseItemObj> mChooseItemList = new List<ChooseItemObj>();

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
        /// <summary>
        /// Fills the name, the button label and the icon, taking the sprite from the common atlas
        /// by the race's Icon name.
        /// </summary>
        public void InitItem(CDevelopRace developRace)
        {
            TextRaceName.text = developRace.Name;
            BtnChoose.TextBtn.text = LangMgr.GetText("参赛");
            Icon.overrideSprite = UIRootMgr.Instance.CommonAtlas.GetSprite(developRace.Icon);
        }
    }

    public void OpenWindow(CDevelopRace.DevelopEnum type)
    {
        if (mViewObj == null)
        {
            mViewObj = new ViewObj(mViewBase);
            // Exactly three slots are created, one for each Part child.
            mChooseItemList = new List<ChooseItemObj>();
            mChooseItemList.Add(new ChooseItemObj(mViewObj.Part_0));
            mChooseItemList.Add(new ChooseItemObj(mViewObj.Part_1));
            mChooseItemList.Add(new ChooseItemObj(mViewObj.Part_2));
        }
        OpenWin();
        Init(type);
    }

    private void Init(CDevelopRace.DevelopEnum type)
    {
        // JuniorDevelop gets one title, and every other category gets the second title.
        mViewObj.TextTitle.text = type == CDevelopRace.DevelopEnum.JuniorDevelop ? LangMgr.GetText("少年组新秀赛") : LangMgr.GetText("青年组新秀赛");

        UIExtend.SetOnClick(mViewObj.BtnMask, () =>
        {
            CloseWindow(CloseActionType.None);
        });
        UIExtend.SetOnAduioClick(mViewObj.BtnClose, () =>
        {
            CloseWindow(CloseActionType.None);
        });

        List<CDevelopRace> developRaceList = CDevelopRace.Fetcher.GetCDevelopRaceList(type);
        // Slots with no matching race are hidden, and races after the third are not shown.
        // Example: two races leave Part_2 hidden.
        for (int i = 0; i < mChooseItemList.Count; i++)
        {
            if (i < developRaceList.Count)
            {
                mChooseItemList[i].gameObject.SetActive(true);
                mChooseItemList[i].InitItem(developRaceList[i]);
                // Copied into a local on each pass so each click handler keeps its own race index.
                int raceIdx = developRaceList[i].Idx;
                UIExtend.SetOnClick(mChooseItemList[i].BtnChoose, () =>
                {
                    BtnEvt_EnterDevelopRace(raceIdx);
                });
            }
            else
            {
                mChooseItemList[i].gameObject.SetActive(false);
            }
        }

        if (Window_Guide.IsNeedGuide(GuideStepNum._31))
        {
            Window_Guide.CheckGuide(GuideStepNum._31, mViewObj.Root, null);
        }
    }

    private void BtnEvt_EnterDevelopRace(int raceIdx)
    {
        // Registered before the send. The reply closes this pop-up and opens the race window with
        // CloseAll.
        RegisterNetCodeHandlerSym(SymmetricEnum.DevelopRaceStart, (BinaryReader ios) =>
        {
            UIRootMgr.Instance.IsLoading = false;


            CloseWindow(CloseActionType.None);
            UIRootMgr.Instance.OpenWindow<Window_DevelopRace>(WinName.Window_DevelopRace, CloseUIEvent.CloseAll).OpenWindow();
        });
        GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_DevelopRaceChoose(raceIdx));
    }
}
