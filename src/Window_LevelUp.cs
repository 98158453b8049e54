/*
 * Shows a level-up popup that compares a training's previous and new level, with each side's level
 * number, icon and name, and lists the trainings it unlocks. OpenWindow builds the view once,
 * opens the window and makes both the mask and the OK button close it. Init then fills the content
 * and must come after OpenWindow, since it uses the cached view.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Text;
using System.Collections.Generic;

public class Window_LevelUp : WindowBase 
{
    public class ViewObj
    {
        //通用
        public Button BtnMask;
        //页面固有
        public Text TextTitle;
        public Text TextLevel0;
        public Text TextLevel1;
        public Text TextTitle_UnLock;
        public Text TextUnlockTrain;
        public TextButton BtnOk;
        public RectTransform Bg;
        public Image IconTrain0;
        public Text TextName0;
        public Image IconTrain1;
        public Text TextName1;

        public ViewObj(UIViewBase view)
        {
            if (BtnMask != null)
            {
                return;
            }

            //通用
            BtnMask = view.GetCommon<Button>("BtnMask");
            //页面固有
            TextTitle = view.GetCommon<Text>("TextTitle");
            TextLevel0 = view.GetCommon<Text>("TextLevel0");
            TextLevel1 = view.GetCommon<Text>("TextLevel1");
            TextTitle_UnLock = view.GetCommon<Text>("TextTitle_UnLock");
            TextUnlockTrain = view.GetCommon<Text>("TextUnlockTrain");
            BtnOk = view.GetCommon<TextButton>("BtnOk");
            Bg = view.GetCommon<RectTransform>("Bg");
            IconTrain0 = view.GetCommon<Image>("IconTrain0");
            IconTrain1 = view.GetCommon<Image>("IconTrain1");
            TextName0 = view.GetCommon<Text>("TextName0");
            TextName1 = view.GetCommon<Text>("TextName1");
        }
    }
    //按钮等UI控件初始化
    private ViewObj mViewObj = null;

    public void OpenWindow()
    {
        if (mViewObj == null)
        {
            mViewObj = new ViewObj(mViewBase);
        }
        OpenWin();

        // Both buttons are rewired to CloseWindow on every open.
        mViewObj.BtnMask.SetOnClick(()=> CloseWindow());
        mViewObj.BtnOk.SetOnClick(()=>CloseWindow());
    }

    public override void FreshConstText()
    {
        mViewObj.TextTitle.text = LangMgr.GetText("升级");
        mViewObj.BtnOk.TextBtn.text = LangMgr.GetText("确定");
        mViewObj.TextTitle_UnLock.text = LangMgr.GetText("解锁项目：");

        base.FreshConstText();
    }

    public void Init(PlayerTrainElem newTrain, List<PlayerTrainElem> unLockTrains)
    {
        // Looks up the entry one level below the new one for the left side, so a level 5 training
        // shows level 4 beside it. That entry must exist, since its fields are read directly
        // below.
        CTrain cTrainOld = CTrain.Fetcher.GetCTrainNoCopy(newTrain.CTrain.Type, newTrain.CTrain.Level - 1);
        mViewObj.TextLevel0.text = LangMgr.GetTextFormat("{0}级", cTrainOld.Level);
        mViewObj.TextLevel1.text = LangMgr.GetTextFormat("{0}级", newTrain.CTrain.Level);

        // Each side shows the sprite of its own level.
        Sprite icon = UIRootMgr.Instance.CommonAtlas.GetSprite(cTrainOld.Icon);
        mViewObj.IconTrain0.overrideSprite = icon;
        mViewObj.IconTrain1.overrideSprite = UIRootMgr.Instance.CommonAtlas.GetSprite(newTrain.CTrain.Icon);

        // Names are assigned as they are, while the level labels go through LangMgr formatting.
        mViewObj.TextName0.text = cTrainOld.Name;
        mViewObj.TextName1.text = newTrain.CTrain.Name;

        // Each unlocked name is followed by a space, so two trainings give "A B ". An empty list
        // shows a fixed localized text instead.
        if (unLockTrains.Count > 0)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < unLockTrains.Count; i++)
            {
                sb.AppendFormat("{0} ", unLockTrains[i].CTrain.Name);
            }
            mViewObj.TextUnlockTrain.text = sb.ToString();
        }
        else
        {
            mViewObj.TextUnlockTrain.text = LangMgr.GetText("无");
        }
    }
}
