/*
 * Lists the player's owned medals with locked ones marked, lets the player select one to read its
 * description or unlock source, and asks the server to equip it. Init reads the equipped medal and
 * the owned list, fills pooled medal items and reselects the remembered index. The equip reply
 * runs Init again, so the list and the equipped medal are re-read while the selection stays on the
 * same index.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Events;

public class Window_ChangeMedal : WindowBase
{
    private ViewObj mViewObj;
    private List<MedalObj> mMedalObjList = new List<MedalObj>();

    private int mCurEquipMedal;
    private int mCurSelectIndex;

    /// <summary>
    /// Owned medals in display order; item i of mMedalObjList shows entry i.
    /// </summary>
    private List<MedalInfo> mOwnMedals = new List<MedalInfo>();

    public Window_ChangeMedal()
    {
        
    }

    public void OpenWindow()
    {
        if (mViewObj == null)
            mViewObj = new ViewObj(mViewBase);
        OpenWin();
        UIExtend.SetOnAduioClick(mViewObj.BtnClose, () => { CloseWindow(); });
        UIExtend.SetOnClick(mViewObj.BtnMask, () => { CloseWindow(); });
        UIExtend.SetOnAduioClick(mViewObj.BtnChange, BtnEvt_ChangeMedal);

        // Each open starts with the first medal selected.
        mCurSelectIndex = 0;

        Init();
    }

    public override void FreshConstText()
    {
        base.FreshConstText();

        mViewObj.TextTitle.text = LangMgr.GetText("更换徽章");
        mViewObj.BtnChange.TextBtn.text = LangMgr.GetText("更换");
    }

    private void Init()
    {
        mCurEquipMedal = PlayerPrefsBridge.Instance.PlayerData.CurMedalIdx;
        mOwnMedals = PlayerPrefsBridge.Instance.GetOwnMedals();

        // Resets the scroll to normalized position (1, 1), which is the top edge vertically.
        mViewObj.ScrollView.normalizedPosition = Vector2.one;
        if (mMedalObjList == null)
            mMedalObjList = new List<MedalObj>();
        mMedalObjList = TAppUtility.Instance.AddViewInstantiate(mMedalObjList, mViewObj.Part_ItemMedal, mViewObj.ScrollView.content as Transform, mOwnMedals.Count);

        for (int i = 0; i < mOwnMedals.Count; i++)
        {
            int tempIndex = i;
            mMedalObjList[i].InitItem(mOwnMedals[tempIndex]);
            mMedalObjList[i].BtnFrame.SetOnClick(() => { BtnEvt_SelectMedal(tempIndex); });
        }

        // With no owned medals, nothing is selected.
        if (mOwnMedals.Count > 0)
            BtnEvt_SelectMedal(mCurSelectIndex);
    }

    /// <summary>
    /// Indexes past the end are ignored. One shared highlight is moved under the chosen item's Root
    /// and centred there.
    /// </summary>
    private void BtnEvt_SelectMedal(int itemIndex)
    {
        if (itemIndex > mOwnMedals.Count - 1)
            return;
        mCurSelectIndex = itemIndex;
        mViewObj.Selected.gameObject.SetActive(true);
        mViewObj.Selected.SetParent(mMedalObjList[itemIndex].Root);
        mViewObj.Selected.anchoredPosition = Vector2.zero;

        MedalInfo info = mOwnMedals[itemIndex];
        // Change is enabled only for an unlocked medal that is not the one already equipped.
        mViewObj.BtnChange.Enabled = mCurEquipMedal != info.Idx && info.IsUnlock;

        FreshMedalIcon();
    }

    private void BtnEvt_ChangeMedal()
    {
        // The reply handler is registered on each click before the request is sent; it clears the
        // loading flag and runs Init again.
        RegisterNetCodeHandlerSym(SymmetricEnum.ChangeMedal, (ios) =>
        {
            UIRootMgr.Instance.IsLoading = false;
            Init();
        });

        GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_ChangeMedal(mOwnMedals[mCurSelectIndex].Idx));
    }

    private void FreshMedalIcon()
    {
        if (mCurSelectIndex < mOwnMedals.Count)
        {
            MedalInfo info = mOwnMedals[mCurSelectIndex];
            // Unlocked medals show their description, and locked ones show how to obtain them.
            mViewObj.TextDesc.text = info.IsUnlock ? info.CMedal.Desc : info.CMedal.Source;
        }
        else
            mViewObj.TextDesc.text = string.Empty;
    }

    public class ViewObj
    {
        public Button BtnClose;
        public Button BtnMask;

        public GameObject Part_ItemMedal;

        public Text TextTitle;
        public ScrollRect ScrollView;
        public RectTransform Selected;


        public TextButton BtnChange;

        public Text TextDesc;

        public ViewObj(UIViewBase view)
        {
            BtnClose = view.GetCommon<Button>("BtnClose");
            BtnMask = view.GetCommon<Button>("BtnMask");

            Part_ItemMedal = view.GetCommon<GameObject>("Part_ItemMedal");

            TextTitle = view.GetCommon<Text>("TextTitle");
            ScrollView = view.GetCommon<ScrollRect>("ScrollView");
            Selected = view.GetCommon<RectTransform>("Selected");

            BtnChange = view.GetCommon<TextButton>("BtnChange");

            TextDesc = view.GetCommon<Text>("TextDesc");
        }
    }

    public class MedalObj : SmallViewObj
    {
        public Transform Root;
        public Button BtnFrame;
        public Image IconMedal;
        public GameObject Lock;

        public override void Init(UIViewBase view)
        {
            if (base.View != null)
                return;
            base.Init(view);

            Root = view.GetCommon<Transform>("Root");
            BtnFrame = view.GetCommon<Button>("BtnFrame");
            IconMedal = view.GetCommon<Image>("IconMedal");
            Lock = view.GetCommon<GameObject>("Lock");
        }

        /// <summary>
        /// Sets the icon through overrideSprite; the lock mark shows while the medal is locked.
        /// </summary>
        public void InitItem(MedalInfo medal)
        {
            IconMedal.overrideSprite = UIRootMgr.Instance.CommonAtlas.GetSprite(medal.CMedal.Pic);
            Lock.SetActive(!medal.IsUnlock);
        }
    }
}
