/*
 * Shows one talk step of a mind-tree script: the node's integer slots pick the dialog text, the
 * speaking hero and which of the two portrait slots that hero takes. OpenWindow builds the view
 * once, opens the window, then Init fills it and hooks the full-screen mask so a tap continues
 * with the node's first child. The continue handler passes that child's children to
 * MindTreeMapCtrl. It then closes the window unless one of those children is another talk node.
 */
using UnityEngine;
using UnityEngine.UI;

public class Window_DungeonDialog : WindowBase
{
    /// <summary>
    /// Built on the first OpenWindow and reused on later openings.
    /// </summary>
    private ViewObj mViewObj;

    /// <summary>
    /// Node currently shown; BtnEvt_Continue reads its children.
    /// </summary>
    private MindTreeNode mTreeNode;

    public Window_DungeonDialog()
    {
    }

    public void OpenWindow(MindTreeNode node,bool isNewDialog)
    {
        if (mViewObj == null) {
            mViewObj = new ViewObj(mViewBase);
        }

        OpenWin();
        Init(node,isNewDialog);
    }

    private void Init(MindTreeNode node,bool isNewDialog)
    {
        mTreeNode = node;
        UIExtend.SetOnClick(mViewObj.BtnMask, new UnityEngine.Events.UnityAction(() => {
            BtnEvt_Continue(0);
        }));

        int dialogIdx = node.TryGetInt(0);
        int heroIdx = node.TryGetInt(1);
        // Slot 2 is capped at the last portrait index, so with two portraits a value of 5 gives
        // Min(5, 1) = 1.
        int heroPos = Mathf.Min(node.TryGetInt(2), mViewObj.HeroImageArray.Length - 1);
        CDialog cDialog = CDialog.Fetcher.GetCDialogByNoCopy(dialogIdx);
        mViewObj.TextDialog.text = cDialog.Desc;
        CBookCareer cBookCareer;
        string heroName = string.Empty;
        // Values below 10 index the player's develop hero list, e.g. 1 picks the second listed
        // hero, whose portrait comes from its species and current career; larger values are
        // treated as config hero ids.
        if (heroIdx < 10)
        {
            int inventoryPos = PlayerPrefsBridge.Instance.DevelopAccessor.DevelopHeroList[heroIdx];
            HeroItem hero = PlayerPrefsBridge.Instance.GetHeroByPosInInventory(inventoryPos);
            cBookCareer = CBookCareer.Fetcher.GetCBookCareerByIdxNoCopy((int)hero.MyHero.Species, hero.GetCurCareer());
            heroName = hero.GetHeroName(inventoryPos);
        }
        else
        {
            CHero cHero = CHero.Fetcher.GetCHeroNoCopy(heroIdx);
            cBookCareer = CBookCareer.Fetcher.GetCBookCareerNoCopy((int)cHero.Species, cHero.CareerSort);
            heroName = cHero.Name;
        }
        mViewObj.TextHeroName.text = LangMgr.GetText(heroName);      
        mViewObj.HeroImageArray[heroPos].texture = GetAsset<Texture>(SharedAsset.Instance.LoadSpritePart<Texture>(cBookCareer.Pic));
        // A new dialog hides both portraits first; otherwise the other portrait keeps its earlier
        // state, so a previous speaker stays visible but is greyed by the loop below.
        if (isNewDialog)
        {

            for (int i = 0; i < mViewObj.HeroImageArray.Length; i++)
            {
                mViewObj.HeroImageArray[i].gameObject.SetActive(false);
            }
        }
            for (int i = 0; i < mViewObj.HeroImageArray.Length; i++) {
            if (i == heroPos) {
                mViewObj.HeroImageArray[i].gameObject.SetActive(true);
                mViewObj.HeroImageArray[i].color = Color.white;
            } else {
                mViewObj.HeroImageArray[i].color = Color.grey;
            }
        }
    }

    /// <summary>
    /// Always follows the child at index 0, since the mask passes 0.
    /// </summary>
    private void BtnEvt_Continue(int index)
    {
        MindTreeNode node = mTreeNode.ChildNode[index];
        // With no further steps the dialog ends here.
        if (node.ChildNode == null || node.ChildNode.Count <= 0) {
            CloseWindow();
            return;
        }

        // Scanned before the list is started, so the close decision depends only on the children's
        // node types.
        bool hasDlg = false;
        for (int i = 0; i < node.ChildNode.Count; i++) {
            if (node.ChildNode[i].Type == MindTreeNodeType.setTalk) {
                hasDlg = true;
                break;
            }
        }

        MindTreeMapCtrl.Instance.StartDoList(node.ChildNode);

        if (!hasDlg) {
            CloseWindow();
        }
    }

    public class ViewObj
    {
        public Button BtnMask;
        public RawImage RawImageHero0;
        public RawImage RawImageHero1;
        public Text TextDialog;
        public Text TextHeroName;
        public Text TextContinue;
        public RawImage[] HeroImageArray;


        public ViewObj(UIViewBase view)
        {
            BtnMask = view.GetCommon<Button>("BtnMask");
            RawImageHero0 = view.GetCommon<RawImage>("RawImageHero0");
            RawImageHero1 = view.GetCommon<RawImage>("RawImageHero1");
            TextDialog = view.GetCommon<Text>("TextDialog");
            TextHeroName = view.GetCommon<Text>("TextHeroName");
            TextContinue = view.GetCommon<Text>("TextContinue");

            HeroImageArray = new RawImage[2];
            HeroImageArray[0] = RawImageHero0;
            HeroImageArray[1] = RawImageHero1;
        }
    }
}
