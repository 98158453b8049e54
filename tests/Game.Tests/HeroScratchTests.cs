using UnityEngine;
using Xunit;

[Collection("Game")]
public class HeroScratchTests
{
    [Fact]
    public void Scratch()
    {
        GameHarness.StartGame();
        foreach (string f in new[] { "Window_HeroDevelop", "Window_HeroDevelopFinish", "Window_ChooseRecruitMap", "Window_RecruitHero", "Window_HeroInfo", "Window_ChangeName" })
            ViewFile.Load(System.IO.Path.Combine(GameHarness.RepoRoot, "Assets/Bundles/windowbundle", f + ".txt"));
        UIRootMgr.Instance.OpenWindow<Window_ChooseRecruitMap>(WinName.Window_ChooseRecruitMap, CloseUIEvent.None).OpenWindow();
        GameHarness.Do("click Card0/BtnPanel");
        System.IO.File.WriteAllText("/tmp/heroes/screen.txt", GameHarness.Screen());
    }
}
