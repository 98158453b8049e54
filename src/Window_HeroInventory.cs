/*
 * Shows the player's heroes in an inventory sub-panel. Clicking one opens a single hero info child
 * window, or switches it to the clicked hero if it is already open, keeping its current tab. The
 * list is rebuilt from developed heroes on add-hero or hero-data snapshots, and the window closes
 * itself once none are left.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using LitJson;

/// <summary>
/// Window_HeroInventory生成器
/// </summary>
public partial class Window_HeroInventory
{
    // Generate Code Start
    public class ViewObj
    {
        public Transform RootInventory;
        public Button BtnBack;
        public GameObject Panel_HeroInventory;
        public TextureButton BtnTitle;
        // Generate Code End
        public ViewObj(UIViewBase view)
        {
            // Generate Code Start
            RootInventory = view.GetCommon<Transform>("RootInventory");
            BtnBack = view.GetCommon<Button>("BtnBack");
            Panel_HeroInventory = view.GetCommon<GameObject>("Panel_HeroInventory");
            BtnTitle = view.GetCommon<TextureButton>("BtnTitle");
            // Generate Code End
        }
    }
}

/// <summary>
/// Window_HeroInventory面板
/// </summary>
public partial class Window_HeroInventory : WindowBase
{
    private ViewObj mViewObj;
    /// <summary>
    /// Child info window, kept so later clicks reuse it; cleared on close so the next click opens a
    /// new one.
    /// </summary>
    private Window_HeroInfo mHeroInfo;
    private Panel_HeroInventory mHeroInventory;
    public void OpenWindow(List<HeroItem> heroList)
    {
        if (mViewObj == null)
        {
            mViewObj = new ViewObj(mViewBase);
        }
        OpenWin();

        // The sub-panel is created once; the click delegate and the contents are set again on each
        // open.
        if(mHeroInventory == null)
        {
            mHeroInventory = this.AddSubPanel<Panel_HeroInventory>(mViewObj.Panel_HeroInventory, mViewObj.RootInventory);
        }
        mHeroInventory.SetItemClickDel((int posInInventory) =>
        {
            OpenHeroInfo(posInInventory);
        });
        mHeroInventory.OpenPanel(heroList);

        RegisterSnapShotHandler(PrefsSnapShotEventType.SnapshotAddHero, FreshHeroInventory);
        RegisterSnapShotHandler(PrefsSnapShotEventType.SnapshotHeroItem, FreshHeroInventory);
        mViewObj.BtnBack.SetOnAduioClick(() =>
        {
            CloseWindow();
        });
    }

    public override void FreshConstText()
    {
        mViewObj.BtnTitle.TextDisable.text = LangMgr.GetText("精英院");
        base.FreshConstText();
    }

    private void FreshHeroInventory()
    {
        List<HeroItem> inventory = PlayerPrefsBridge.Instance.GetDevelopedHeroAllCopy();
        // With no developed heroes left, the message's OK closes this window instead of showing an
        // empty list.
        if (inventory.Count == 0)
        {
            UIRootMgr.Instance.MessageBox.ShowInfo_OnlyOk(() =>
            {
                CloseWindow();
            }, ServerStatusCode.HERO_WARN_NO_DEVELOPED_HERO);
            return;
        }
        mHeroInventory.InitHeros(inventory, false);
    }

    private void OpenHeroInfo(int posInInventory)
    {
        if (mHeroInfo == null)
        {
            mHeroInfo = this.OpenChildTabWindow<Window_HeroInfo>(WinName.Window_HeroInfo);
            // Opened with isDevelop false, which is sent with any discard made from that window.
            mHeroInfo.OpenWindow(posInInventory, false);
        }
        else
        {
            // InitHeroCurTab keeps whatever tab the user was on.
            mHeroInfo.InitHeroCurTab(posInInventory);
        }
    }

    public override void CloseWindow(CloseActionType actionType = CloseActionType.None)
    {
        if (mHeroInfo != null)
        {
            mHeroInfo = null;
        }
        base.CloseWindow(actionType);
    }
}
