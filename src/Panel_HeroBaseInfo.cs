/*
 * Shows a hero's basic profile: species, level, current and previous career, four nature levels,
 * training points and a description. OpenPanel shows the panel, binds the widgets once, stores the
 * inventory position in mCurHeroPos and draws through Init. It then registers Init for the
 * SnapshotHeroDevelop event, so the texts are redrawn from the stored position whenever that event
 * fires.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Text;

public class Panel_HeroBaseInfo : SubPanel
{
    public class ViewObj
    {
        public Text TextCareer;
        public Text TextCareerHis;
        public Text TextLevel;
        public Text TextSpecies;
        public Text TextPointTrain;
        public Text TextPointTalent;
        public Text TextDesc;
        public Text TitleNature;
        public Text TextNature;
        public ViewObj(UIViewBase view)
        {
            this.TextCareer = view.GetCommon<Text>("TextCareer");
            this.TextCareerHis = view.GetCommon<Text>("TextCareerHis");
            this.TextLevel = view.GetCommon<Text>("TextLevel");
            this.TextSpecies = view.GetCommon<Text>("TextSpecies");
            this.TextPointTrain = view.GetCommon<Text>("TextPointTrain");
            this.TextPointTalent = view.GetCommon<Text>("TextPointTalent");
            this.TextDesc = view.GetCommon<Text>("TextDesc");

            TitleNature = view.GetCommon<Text>("TitleNature");
            TextNature = view.GetCommon<Text>("TextNature");
        }
    }
    private ViewObj mViewObj;
    /// <summary>
    /// Init takes no argument and reads this field instead, which is what lets Init serve as the
    /// event handler.
    /// </summary>
    private int mCurHeroPos;
    public Panel_HeroBaseInfo()
    {
    }

    public void OpenPanel(int heroPos, Window_HeroInfo fatherWindow)
    {
        this.OpenPanel();
        if (this.mViewObj == null)
        {
            this.mViewObj = new ViewObj(this.gameObject.GetComponent<UIViewBase>());
        }
        this.mCurHeroPos = heroPos;
        Init();
        RegisterSnapShotHandler(PrefsSnapShotEventType.SnapshotHeroDevelop, Init);
    }

    private void Init()
    {
        HeroItem hero = PlayerPrefsBridge.Instance.GetHeroByPosInInventory(mCurHeroPos);
        int career = hero.GetCurCareer();
        int lastCareer = hero.GetLastCareer();
        // A species id of zero or below shows the literal fallback text instead of a name lookup.
        // The previous career uses the same rule two lines below.
        string species = (int)(hero.MyHero.Species) > 0 ? CSpecies.GetSpeciesName((int)(hero.MyHero.Species)) : "无";

        CCareer careerObj = null;
        int careerLv = 0;
        // careerLv is looked up by the career's Type, not by its id. With no current career,
        // careerObj stays null, which later selects the fallback career text and the hero's own
        // description.
        if (career > 0)
        {
            careerObj = CCareer.Fetcher.GetCCareerByNoCopy(career);
            careerLv = hero.GetCareerTypeLevel(careerObj.Type);
        }
        string lastCareerStr = lastCareer > 0 ? CCareer.GetCareerName(lastCareer) : "无";

        mViewObj.TextSpecies.text = LangMgr.GetTextFormat("种族：{0}", species);
        mViewObj.TextLevel.text = LangMgr.GetTextFormat("等级：lv{0}", hero.CurLevel);
        mViewObj.TextCareer.text = LangMgr.GetTextFormat("当前职业：{0}", careerObj != null ? string.Format("{0} lv{1}", careerObj.Name, careerLv) : "无");
        mViewObj.TextCareerHis.text = LangMgr.GetTextFormat("历史职业：{0}", lastCareerStr);
        mViewObj.TitleNature.text = LangMgr.GetText("性格：");
        StringBuilder strBuilder = new StringBuilder();
        int[] nature = hero.Nature;
        // Always lists natures 0 to 3, cast to NatureEnum, two per line. Even indices start a line
        // (index 0 without the leading line break) and odd ones follow after two spaces. A shorter
        // Nature array shows level 0 for the missing entries: for example, length 2 gives "N0 lv a
        // N1 lv b\r\nN2 lv0  N3 lv0".
        for (int i = 0; i < 4; i++)
        {
            if (i % 2 == 0)
            {
                if (i == 0)
                {
                    strBuilder.AppendFormat("{0} lv{1}", CareerTransfer.GetNatureName((NatureEnum)i), i < nature.Length ? nature[i] : 0);
                }
                else
                {
                    strBuilder.AppendFormat("\r\n{0} lv{1}", CareerTransfer.GetNatureName((NatureEnum)i), i < nature.Length ? nature[i] : 0);
                }
            }
            else
            {
                strBuilder.AppendFormat("  {0} lv{1}", CareerTransfer.GetNatureName((NatureEnum)i), i < nature.Length ? nature[i] : 0);
            }
        }
        mViewObj.TextNature.text = LangMgr.GetText(strBuilder.ToString());
        mViewObj.TextPointTrain.text = LangMgr.GetTextFormat("训练点：{0}", hero.GetRemainTrainNum());
        mViewObj.TextPointTalent.text = LangMgr.GetTextFormat("天赋点：{0}", 0);
        mViewObj.TextDesc.text = LangMgr.GetTextFormat("职业描述：{0}", careerObj != null ? careerObj.Desc : hero.MyHero.Desc);
    }

    public override void ClosePanel()
    {
        base.ClosePanel();
    }
}
