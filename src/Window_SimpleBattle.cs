/*
 * Plays a battle summary as a sequence: each SimpleBattleData entry gets a hidden
 * Panel_SimpleBattleItem, and the items are revealed and animated one at a time. Init shows the
 * first item at once and plays it. Each item reports completion through OnPlayEnd, which moves
 * mCurPlayIndex forward. From the third item on, Update first scrolls the list to the bottom and
 * only then plays the item. After the last item, the viewport's raycasts and the back button are
 * turned on again. Only one item's DoBattleAni coroutine runs at a time, tracked in mBattleAni.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.EventSystems;
using System;
using UnityEngine.UI;

public class Window_SimpleBattle : WindowBase
{
    public class ViewObj
    {
        public ScrollRect ScrollView;
        public Transform Content;
        public GameObject Part_SimpleBattleItem;
        public TextButton BtnBack;
        public Text TextTitle;

        public ViewObj(UIViewBase view)
        {
            ScrollView = view.GetCommon<ScrollRect>("ScrollView");
            Content = view.GetCommon<Transform>("Content");
            Part_SimpleBattleItem = view.GetCommon<GameObject>("Part_SimpleBattleItem");
            BtnBack = view.GetCommon<TextButton>("BtnBack");
            TextTitle = view.GetCommon<Text>("TextTitle");
        }
    }

    private ViewObj mViewObj;

    #region val
    private List<SimpleBattleData> mBattleDataList = new List<SimpleBattleData>();
    private List<Panel_SimpleBattleItem> mBattleItemList = new List<Panel_SimpleBattleItem>();
    /// <summary>
    /// While true, Update moves the scroll view downward each frame instead of playing the next
    /// item.
    /// </summary>
    private bool mStartMoveBottom = false;
    /// <summary>
    /// Scroll speed in content pixels per second, shown as a 500 to 10000 slider in the inspector.
    /// </summary>
    [Range(500, 10000)]
    public float MoveBottomSpd = 3000;
    private float mCurBottomPos;
    /// <summary>
    /// Counts the frames spent scrolling, so that at least two frames pass before the scroll is
    /// treated as finished.
    /// </summary>
    private int mCurUseFrame;
    private int mCurPlayIndex;
    private IEnumerator mBattleAni;
    private Vector2 mConvertV2 = Vector2.zero;
    #endregion

    public void OpenWindow(List<SimpleBattleData> battleDataList)
    {
        if (mViewObj == null)
        {
            mViewObj = new ViewObj(mViewBase);
        }

        OpenWin();
        Init(battleDataList);
    }

    public override void FreshConstText()
    {
        base.FreshConstText();
        mViewObj.TextTitle.text = LangMgr.GetText("战斗概要");
    }

    private void Init(List<SimpleBattleData> battleDataList)
    {
        // PlayAni reads mBattleItemList[mCurPlayIndex], so after this reset the list needs at
        // least one entry.
        mCurPlayIndex = 0;

        UIExtend.SetOnAduioClick(mViewObj.BtnBack, () =>
        {
            CloseWindow();
            BattleMgr.Instance.SimpleBattleEnd();
        });

        mBattleDataList = battleDataList;

        if (mBattleItemList == null)
            mBattleItemList = new List<Panel_SimpleBattleItem>();

        mBattleItemList = TAppUtility.Instance.AddViewInstantiate(mBattleItemList, mViewObj.Part_SimpleBattleItem, mViewObj.Content, battleDataList.Count);

        for (int i = 0; i < battleDataList.Count; i++)
        {
            mBattleItemList[i].InitPlayer(battleDataList[i], i);
            mBattleItemList[i].View.gameObject.SetActive(false);
        }

        PlayAni(true);
        // Switched off during playback and switched back on in OnPlayEnd after the last item.
        mViewObj.ScrollView.viewport.GetComponent<Empty4Raycast>().raycastTarget = false;

        // Outside the editor, the back button stays hidden until every item has played.
        if (PlatformUtils.EnviormentTy != EnviormentType.Editor)
            mViewObj.BtnBack.gameObject.SetActive(false);

        // Starts the view at the top, where the first items appear.
        mViewObj.ScrollView.normalizedPosition = Vector2.one;
    }

    private void Update()
    {
        if (mStartMoveBottom)
        {
            mCurBottomPos = mViewObj.ScrollView.normalizedPosition.y;
            mCurUseFrame++;

            if (mCurBottomPos > 0)
            {
                // Turns pixel speed into normalized scroll units. For example, 3000 / a content
                // height of 6000 = 0.5 per second, so the scroll moves from 1 to 0 in about two
                // seconds.
                float tempSpd = MoveBottomSpd / mViewObj.ScrollView.content.rect.height;
                mCurBottomPos -= Time.deltaTime * tempSpd;
            }

            // Once the bottom is reached, the position is pinned at exactly zero and the waiting
            // item starts playing.
            if (mCurBottomPos <= 0 && mCurUseFrame > 1)
            {
                mViewObj.ScrollView.normalizedPosition = Vector2.zero;
                mStartMoveBottom = false;
                mCurUseFrame = 0;
                PlayAni(false);
            }
            else
            {
                mConvertV2.x = 0;
                mConvertV2.y = mCurBottomPos;
                mViewObj.ScrollView.normalizedPosition = mConvertV2;
            }
        }
    }

    private void PlayAni(bool isFirst)
    {
        Panel_SimpleBattleItem battleItem = mBattleItemList[mCurPlayIndex];
        // Hands the current item the callback that moves playback on to the next item.
        battleItem.OnPlayEnd = OnPlayEnd;
        PlayeNextAni(isFirst);
    }

    private void PlayeNextAni(bool isFirst)
    {
        var item = mBattleItemList[mCurPlayIndex];

        if (isFirst)
        {
            item.View.gameObject.SetActive(true);
        }

        if (!isFirst)
        {
            // After the first item, each item plays its DOTween entrance before its battle
            // animation; mCurPlayIndex is read when the tween completes.
            var doAni = item.View.GetComponent<DOTweenAnimation>();
            doAni.DORestart();
            doAni.onComplete.AddListener(() =>
            {
                PlayBattleAni(mBattleDataList[mCurPlayIndex], item);
            });
        }
        else
        {
            // The first item skips the entrance tween and is made fully visible at once.
            item.View.GetComponent<CanvasGroup>().alpha = 1;
            PlayBattleAni(mBattleDataList[mCurPlayIndex], item);
        }
    }

    void OnPlayEnd()
    {
        mCurPlayIndex++;

        if (mCurPlayIndex > mBattleItemList.Count - 1)
        {
            mViewObj.ScrollView.viewport.GetComponent<Empty4Raycast>().raycastTarget = true;
            mViewObj.BtnBack.gameObject.SetActive(true);
            return;
        }

        Panel_SimpleBattleItem battleItem = mBattleItemList[mCurPlayIndex];
        battleItem.View.gameObject.SetActive(true);
        // Activated but transparent, so it takes up layout space (which the scroll to the bottom
        // needs) until its entrance tween fades it in.
        battleItem.CanvasGroup.alpha = 0;

        // The first two items play straight away; from index 2 on, the scroll runs first, and
        // Update calls PlayAni when it reaches the bottom.
        if (mCurPlayIndex >= 2)
        {
            mStartMoveBottom = true;
        }
        else
        {
            PlayAni(false);
        }
    }

    public void PlayBattleAni(SimpleBattleData data, Panel_SimpleBattleItem item)
    {
        // Nothing starts once the window has closed, so pending tween callbacks cannot restart
        // playback.
        if (!IsOpened)
            return;

        if (mBattleAni != null)
        {
            // Stops any previous item's coroutine, so only one DoBattleAni runs at a time.
            StopCoroutine(mBattleAni);
        }

        mBattleAni = item.DoBattleAni(data);
        StartCoroutine(mBattleAni);
    }

    public override void CloseWindow(CloseActionType actionType = CloseActionType.None)
    {
        // Stops the running item animation and any scroll in progress, so Update and the coroutine
        // do no more work after closing.
        if (mBattleAni != null)
        {
            StopCoroutine(mBattleAni);
        }

        mStartMoveBottom = false;
        base.CloseWindow(actionType);
    }

}
