/*
 * Runs the lobby's looping background animations. A nested holder looks up sprite frame animations
 * and DOTween animations on the panel's view by name and groups them into two lists. The panel
 * then starts or halts every entry in both lists together. InitPanel must run before the play and
 * pause methods, because they read the holder it builds. A single playing flag turns repeated play
 * or pause calls into no-ops, so each method acts only when it changes that state.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Panel_LobbyAnimation : SubPanel
{
    /// <summary>
    /// Holds the panel's animation components, fetched from the view once so that play and pause do
    /// not search for them on every call.
    /// </summary>
    public class ViewObj
    {
        public PlayFrameBySprites Ani_Hornor_Shui0;
        public PlayFrameBySprites Ani_Hornor_Shui1;
        public PlayFrameBySprites Ani_Hornor_ChiBang0;
        public PlayFrameBySprites Ani_Hornor_ChiBang1;
        public PlayFrameBySprites Ani_Farm_Lxj;
        public PlayFrameBySprites Ani_Farm_Shui;
        public PlayFrameBySprites Ani_Farm_ShuiChe;
        public PlayFrameBySprites Ani_HeroInven_Shui;
        public PlayFrameBySprites Ani_Inven_Chuang;
        public PlayFrameBySprites Ani_Inven_LvDai;
        public PlayFrameBySprites Ani_Inven_Shui;
        public PlayFrameBySprites Ani_Activity_Eye;
        public PlayFrameBySprites Ani_Activity_Qi0;
        public PlayFrameBySprites Ani_Activity_Qi1;
        public PlayFrameBySprites Ani_Activity_Lxj0;
        public PlayFrameBySprites Ani_Activity_Lxj1;
        public PlayFrameBySprites Ani_Develop_Men;
        public PlayFrameBySprites Ani_Kitchen_Yan;
        public PlayFrameBySprites Ani_Kitchen_Eye;
        public PlayFrameBySprites Ani_Develop_Eye;
        public DOTweenAnimation Ani_Shop_Light;
        public DOTweenAnimation Ani_Shop_Cup;
        public DOTweenAnimation Ani_CupTrigger;
        public DOTweenAnimation Ani_Inven_ShouBi1;
        public DOTweenAnimation Ani_HeroInven_Tou;
        public DOTweenAnimation Ani_Inven_ShouBi0;
        public List<PlayFrameBySprites> PlayFrameList;
        public List<DOTweenAnimation> DoTweenAniList;

        /// <summary>
        /// Each field is filled by a name lookup through the view's GetCommon, then copied into one
        /// of the two lists. The panel loops only over the lists, so an animation plays or pauses
        /// only if it is listed here.
        /// </summary>
        public ViewObj(UIViewBase view)
        {
            Ani_Kitchen_Yan = view.GetCommon<PlayFrameBySprites>("Ani_Kitchen_Yan");
            Ani_Kitchen_Eye = view.GetCommon<PlayFrameBySprites>("Ani_Kitchen_Eye");
            Ani_Develop_Eye = view.GetCommon<PlayFrameBySprites>("Ani_Develop_Eye");
            Ani_Hornor_Shui0 = view.GetCommon<PlayFrameBySprites>("Ani_Hornor_Shui0");
            Ani_Hornor_Shui1 = view.GetCommon<PlayFrameBySprites>("Ani_Hornor_Shui1");
            Ani_Hornor_ChiBang0 = view.GetCommon<PlayFrameBySprites>("Ani_Hornor_ChiBang0");
            Ani_Hornor_ChiBang1 = view.GetCommon<PlayFrameBySprites>("Ani_Hornor_ChiBang1");
            Ani_Farm_Lxj = view.GetCommon<PlayFrameBySprites>("Ani_Farm_Lxj");
            Ani_Farm_Shui = view.GetCommon<PlayFrameBySprites>("Ani_Farm_Shui");
            Ani_Farm_ShuiChe = view.GetCommon<PlayFrameBySprites>("Ani_Farm_ShuiChe");
            Ani_HeroInven_Tou = view.GetCommon<DOTweenAnimation>("Ani_HeroInven_Tou");
            Ani_Inven_ShouBi1 = view.GetCommon<DOTweenAnimation>("Ani_Inven_ShouBi1");
            Ani_Inven_Chuang = view.GetCommon<PlayFrameBySprites>("Ani_Inven_Chuang");
            Ani_Inven_LvDai = view.GetCommon<PlayFrameBySprites>("Ani_Inven_LvDai");
            Ani_Inven_ShouBi0 = view.GetCommon<DOTweenAnimation>("Ani_Inven_ShouBi0");
            Ani_Inven_Shui = view.GetCommon<PlayFrameBySprites>("Ani_Inven_Shui");
            Ani_Activity_Eye = view.GetCommon<PlayFrameBySprites>("Ani_Activity_Eye");
            Ani_Activity_Qi0 = view.GetCommon<PlayFrameBySprites>("Ani_Activity_Qi0");
            Ani_Activity_Qi1 = view.GetCommon<PlayFrameBySprites>("Ani_Activity_Qi1");
            Ani_Activity_Lxj0 = view.GetCommon<PlayFrameBySprites>("Ani_Activity_Lxj0");
            Ani_Activity_Lxj1 = view.GetCommon<PlayFrameBySprites>("Ani_Activity_Lxj1");
            Ani_Develop_Men = view.GetCommon<PlayFrameBySprites>("Ani_Develop_Men");
            Ani_Shop_Light = view.GetCommon<DOTweenAnimation>("Ani_Shop_Light");
            Ani_HeroInven_Shui = view.GetCommon<PlayFrameBySprites>("Ani_HeroInven_Shui");
            Ani_CupTrigger = view.GetCommon<DOTweenAnimation>("Ani_CupTrigger");

            // Twenty frame animations, each driven with Play and Stop.
            PlayFrameList = new List<PlayFrameBySprites>()
            {
                Ani_Hornor_Shui0,
                Ani_Hornor_Shui1,
                Ani_Hornor_ChiBang0,
                Ani_Hornor_ChiBang1,
                Ani_Farm_Lxj,
                Ani_Farm_Shui,
                Ani_Farm_ShuiChe,
                Ani_HeroInven_Shui,
                Ani_Inven_Chuang,
                Ani_Inven_LvDai,
                Ani_Inven_Shui,
                Ani_Activity_Eye,
                Ani_Activity_Qi0,
                Ani_Activity_Qi1,
                Ani_Activity_Lxj0,
                Ani_Activity_Lxj1,
                Ani_Develop_Men,
                Ani_Kitchen_Yan,
                Ani_Kitchen_Eye,
                Ani_Develop_Eye
            };

            // Five tweens, each driven with DORestart and DOPause.
            DoTweenAniList = new List<DOTweenAnimation>()
            {
                Ani_Shop_Light,
                Ani_CupTrigger,
                Ani_Inven_ShouBi1,
                Ani_HeroInven_Tou,
                Ani_Inven_ShouBi0
            };
        }
    }

    /// <summary>
    /// Created by InitPanel on its first call and then reused.
    /// </summary>
    private ViewObj mViewObj;
    /// <summary>
    /// Records whether the lists were last started or halted. It starts false, so a pause before
    /// any play returns at once.
    /// </summary>
    private bool mIsPlaying = false;

    /// <summary>
    /// Builds the holder only when it is still null, so later calls reuse the cached components and
    /// only open the panel again.
    /// </summary>
    public void InitPanel()
    {
        if (mViewObj == null)
        {
            mViewObj = new ViewObj(GetComponent<UIViewBase>());
        }
        OpenPanel();
    }

    public void PlayAnimaiton()
    {
        // Without this guard, a second call while already playing would rewind every tween to its
        // start.
        if (mIsPlaying)
        {
            return;
        }
        mIsPlaying = true;
        // DORestart rewinds each tween and plays it from the beginning, so playing again after a
        // pause starts over instead of resuming.
        for (int i = 0; i < mViewObj.DoTweenAniList.Count; ++i)
        {
            mViewObj.DoTweenAniList[i].DORestart();
        }

        for (int i = 0; i < mViewObj.PlayFrameList.Count; ++i)
        {
            mViewObj.PlayFrameList[i].Play();
        }
    }

    /// <summary>
    /// Mirrors PlayAnimaiton. Tweens are paused where they are and frame animations are stopped,
    /// but the next play restarts the tweens from the start anyway.
    /// </summary>
    public void PauseAnimation()
    {
        if (!mIsPlaying)
        {
            return;
        }
        // Cleared before the loops so that the next PlayAnimaiton call gets past its guard.
        mIsPlaying = false;
        for (int i = 0; i < mViewObj.DoTweenAniList.Count; ++i)
        {
            mViewObj.DoTweenAniList[i].DOPause();
        }

        for (int i = 0; i < mViewObj.PlayFrameList.Count; ++i)
        {
            mViewObj.PlayFrameList[i].Stop();
        }
    }
}
