/*
 * Special-training window with two tabs. OpenWindow builds the view once, and Init wires the back,
 * help and tab buttons. If saved data shows a training map and a hero position, Init highlights
 * that map's type tab and opens the map window with CloseAll. Otherwise it opens the start child
 * for level 1. OpenTrainStartWindow takes a 1-based level, while SelectTabBtn takes a 0-based
 * index.
 */
using UnityEngine;
using UnityEngine.UI;

public class WindowBig_SpTrain : WindowBase
{
    private ViewObj mViewObj;

    #region View
    public class ViewObj
    {
        public TextureButton BtnTrain0;
        public TextureButton BtnTrain1;
        public Button BtnBack;
        public Button BtnQA;

        public System.Collections.Generic.List<TextureButton> TabBtnList = new System.Collections.Generic.List<TextureButton>();

        public ViewObj(UIViewBase view)
        {
            if (BtnTrain0 != null)
                return;

            BtnTrain0 = view.GetCommon<TextureButton>("BtnTrain0");
            BtnTrain1 = view.GetCommon<TextureButton>("BtnTrain1");
            BtnBack = view.GetCommon<Button>("BtnBack");
            BtnQA = view.GetCommon<Button>("BtnQA");

            TabBtnList = new System.Collections.Generic.List<TextureButton>()
            {
                BtnTrain0,
                BtnTrain1
            };
        }

        public void SelectTabBtn(int index)
        {
            TAppUtility.Instance.SelectTabBtn(TabBtnList, index);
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

    /// <summary>
    /// The labels are written before base.FreshConstText records the current language.
    /// </summary>
    public override void FreshConstText()
    {
        mViewObj.BtnTrain0.TextEnable.text = LangMgr.GetText("初级特训");
        mViewObj.BtnTrain0.TextDisable.text = LangMgr.GetText("初级特训");

        mViewObj.BtnTrain1.TextEnable.text = LangMgr.GetText("高级特训");
        mViewObj.BtnTrain1.TextDisable.text = LangMgr.GetText("高级特训");
        base.FreshConstText();
    }

    private void Init() {

        mViewObj.BtnBack.SetOnAduioClick(() =>{
            UIRootMgr.Instance.OpenWindow<Window_DailyActivity>(WinName.Window_DailyActivity, CloseUIEvent.CloseAll).OpenWindow();
        });

        mViewObj.BtnQA.SetOnAduioClick(() =>
        {
            UIRootMgr.Instance.OpenWindow<Window_FuncGuide>(WinName.Window_FuncGuide, CloseUIEvent.None).OpenWindow(CEncyclopedias.FuncEnum.TrainSp);
        });

        mViewObj.BtnTrain0.SetOnAduioClick(() =>
        {
            OpenTrainStartWindow(1);
        });

        mViewObj.BtnTrain1.SetOnAduioClick(() =>
        {
            OpenTrainStartWindow(2);
        });

        // The second tab is hidden on each open, though its click handler is still assigned above.
        mViewObj.BtnTrain1.gameObject.SetActive(false);
        var spTrainAccessor = PlayerPrefsBridge.Instance.SpTrainAccessor;
        // Both values must be positive to count as an unfinished run; zero in either falls through
        // to the start window.
        if (spTrainAccessor.SpTrainMap > 0 && spTrainAccessor.CurHeroPos>0)
        {
            var spTrainMap = CTrainSpMap.Fetcher.GetCTrainSpMapNoCopy(spTrainAccessor.SpTrainMap);
            mViewObj.SelectTabBtn(spTrainMap.Type);
            UIRootMgr.Instance.OpenWindow<Window_SpTrainMap>(WinName.Window_SpTrainMap, CloseUIEvent.CloseAll).OpenWindow();
        }
        else
        {
            OpenTrainStartWindow(1);
        }
    }

    private void OpenTrainStartWindow(int index) {
        // Converts a level to a tab index: level 1 selects tab 0 and level 2 selects tab 1, while
        // the level itself is passed to the start window.
        mViewObj.SelectTabBtn(index - 1);
        OpenChildTabWindow<Window_SpTrainStart>(WinName.Window_SpTrainStart).OpenWindow(index);
    }
        
}
