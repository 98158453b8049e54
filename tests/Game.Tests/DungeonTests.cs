using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The dungeon (J17). Nothing in the code opens Window_DungeonMap or sends its saved
// progress (no packet carries DungeonMapAccessor), so the test joins it where its host would:
// the map's progress read through DungeonMapAccessor.ReadFrom, the window opened through UIRootMgr.
// The map's hero slot 0 holds the hero that RecruitHero (sym_8) brings at inventory position 0.
[Collection("Game")]
public class DungeonTests
{
    public const int MapIdx = 1901000001;

    internal static void OpenDungeon(int heroSlot = 0)
    {
        GameHarness.LoginToLobby();
        if (PlayerPrefsBridge.Instance.GetHeroByPosInInventory(0) == null)
        {
            GameClient.Instance.SendMessage(MessageBridge.Instance.C2S_RecruitHero(0, 0), true);
            Assert.True(GameHarness.StepUntil(() => PlayerPrefsBridge.Instance.GetHeroByPosInInventory(0) != null), GameHarness.Screen());
        }
        MemoryStream m = new MemoryStream();
        BinaryWriter w = new BinaryWriter(m);
        w.Write(0);             // CurGuideDungeonMapIdx
        w.Write((byte)1);
        w.Write(MapIdx);        // key
        w.Write(MapIdx);        // DungeonMapItem.MapIdx, then empty terrain, event and end maps
        w.Write(new byte[3]);
        w.Write((byte)1);       // the hero slot: inventory position 0
        w.Write((byte)heroSlot);
        w.Write(0);
        m.Position = 0;
        PlayerPrefsBridge.Instance.DungeonMapAccessor.ReadFrom(new BinaryReader(m));
        UIRootMgr.Instance.OpenWindow<Window_DungeonMap>(WinName.Window_DungeonMap).OpenWindow(MapIdx);
        GameHarness.Do("wait 0.1");
    }

    // The Root of place i of the map (the clones of Part_GuideMapItem share one name).
    internal static GameObject Place(int i)
    {
        return GameHarness.Find("Window_DungeonMap/RootMap").transform.GetChild(i).GetChild(0).gameObject;
    }

    internal static void ClickPlace(int i)
    {
        Place(i).transform.GetChild(0).GetComponent<Button>().onClick.Invoke();
        GameHarness.Do("wait 0.1");
    }

    static string Msg()
    {
        return GameHarness.Find("Window_DungeonMap/ScrollView/TextMsg").GetComponent<Text>().text;
    }

    [Fact]
    public void J17_WalkTheMapThroughAPlaceADialogAFightToTheEnd()
    {
        OpenDungeon();
        Assert.Contains("盘踞在山道上的山贼营地", Msg());
        Assert.False(Place(1).activeSelf);

        ClickPlace(0);
        Assert.Contains("前方出现了岔路", GameHarness.Screen());
        GameHarness.Do("click Window_DungeonPlace/Bg/RootItem/BtnOption0");
        Assert.Null(GameHarness.Find("Window_DungeonPlace"));
        Assert.True(Place(1).activeSelf);

        ClickPlace(1);
        Assert.Contains("营火还在燃烧", GameHarness.Screen());
        GameHarness.Do("click Window_DungeonDialog/BtnMask");
        Assert.True(GameHarness.StepUntil(() => GameHarness.Find("Window_Battle/EndRoot/EndTBtn") != null, 20f), GameHarness.Screen());
        GameHarness.Do("click Window_Battle/EndRoot/EndTBtn");
        Assert.True(Place(2).activeSelf);

        ClickPlace(2);
        Assert.Contains("墙上贴着悬赏山贼头目的告示", GameHarness.Screen());
        GameHarness.Do("click Window_DungeonEnd/Bg/BtnOk");
        Assert.Equal("通关剧情", GameHarness.Find("Window_DungeonMap/BtnContinue/TextBtn").GetComponent<Text>().text);
        GameHarness.Do("click Window_DungeonMap/BtnContinue");
        Assert.True(GameHarness.StepUntil(() => GameHarness.Find("Window_HeroDevelopFinish") != null), GameHarness.Screen());
        // its OK button leads on to the recruit windows (J10); back to the lobby here: the map closes with it
        UIRootMgr.Instance.GetOpenWindow<Window_HeroDevelopFinish>(WinName.Window_HeroDevelopFinish).CloseWindow();
        Assert.Null(GameHarness.Find("Window_DungeonMap"));
    }

    // The map's hero in slot 1 behind an empty slot 0: the list opens with it and puts its red dot
    // (a transfer is due at level 6 with no career) on its own slot; a career with no book row for
    // its species (a human 大法师) still lists it.
    [Fact]
    public void J17_AHeroBehindAnEmptySlotHasItsOwnRedDot()
    {
        const string slot = "Window_DungeonMap/PanelHeros/HeroPos1/BtnDevelop";
        OpenDungeon(1);
        UIRootMgr.Instance.GetOpenWindow<Window_DungeonMap>(WinName.Window_DungeonMap).CloseWindow();
        HeroItem hero = PlayerPrefsBridge.Instance.GetHeroByPosInInventoryNoCopy(0);
        int level = hero.CurLevel;
        List<int> careers = hero.CareerList;
        try
        {
            hero.CurLevel = 6;
            hero.CareerList = new List<int>();
            OpenDungeon(1);
            Assert.Equal("转职", GameHarness.Find(slot + "/TextBtn").GetComponent<Text>().text);
            Assert.NotNull(GameHarness.Find(slot + "/BadgeTips"));
            UIRootMgr.Instance.GetOpenWindow<Window_DungeonMap>(WinName.Window_DungeonMap).CloseWindow();

            hero.CareerList = new List<int> { 1301000005 };
            OpenDungeon(1);
            Assert.Equal("6级", GameHarness.Find("Window_DungeonMap/PanelHeros/HeroPos1/BtnFrame/TextLevel").GetComponent<Text>().text);
        }
        finally
        {
            hero.CurLevel = level;
            hero.CareerList = careers;
            Window_DungeonMap map = UIRootMgr.Instance.GetOpenWindow<Window_DungeonMap>(WinName.Window_DungeonMap);
            if (map != null) map.CloseWindow();
        }
    }
}
