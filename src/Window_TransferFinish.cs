/*
 * Plays a career-change reveal for one inventory hero. Opening the window looks up the hero's
 * current and previous career records and fills the two portraits and the career name from them.
 * It then resets every animated property and starts a timed coroutine: the origin portrait
 * darkens, both portraits run their own tweens, the target is swapped in, lit and brightened, and
 * only then is the mask button enabled. Clicking the mask closes the window and then calls the
 * stored callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Window_TransferFinish : WindowBase
{
    ViewObj mViewObj;
    Action mCloseAciton;
    bool mIsNewCareer;
    IEnumerator mAniEnume;

    public class ViewObj
    {
        public DOTweenAnimation Light;
        public RawImage TargetHero;
        public RawImage OriginHero;
        public Text TextName;
        public Button BtnMask;
        public DOTweenAnimation TextNewCareer;
        public GameObject Name;

        public ViewObj(UIViewBase view)
        {
            if (Light != null)
                return;

            Light = view.GetCommon<DOTweenAnimation>("Light");
            TargetHero = view.GetCommon<RawImage>("TargetHero");
            OriginHero = view.GetCommon<RawImage>("OriginHero");
            TextName = view.GetCommon<Text>("TextName");
            BtnMask = view.GetCommon<Button>("BtnMask");
            TextNewCareer = view.GetCommon<DOTweenAnimation>("TextNewCareer");
            Name = view.GetCommon<GameObject>("Name");
        }
    }

    public void OpenWindow(int heroPos, bool isNewCareer, Action onCloseWindow)
    {
        if (mViewObj == null)
        {
            mViewObj = new ViewObj(mViewBase);
        }

        OpenWin();
        Init(heroPos, isNewCareer, onCloseWindow);
    }

    void Init(int heroPos, bool isNewCareer, Action onCloseWindow)
    {
        mCloseAciton = onCloseWindow;
        mIsNewCareer = isNewCareer;
        mViewObj.BtnMask.SetOnAduioClick(() =>
        {
            CloseWindow();

            if (mCloseAciton != null)
                mCloseAciton();
        });

        HeroItem hero = PlayerPrefsBridge.Instance.GetHeroByPosInInventory(heroPos);

        CBookCareer curCBookCareer = CBookCareer.Fetcher.GetCBookCareerByIdxNoCopy((int)hero.MyHero.Species,
            hero.GetCurCareer());

        // If no career record matches, the image keeps whatever texture it had before.
        if (curCBookCareer != null)
        {
            mViewObj.TargetHero.texture =
                GetAsset<Texture>(SharedAsset.Instance.LoadSpritePart<Texture>(curCBookCareer.Pic));
        }

        CBookCareer lastCBookCareer = CBookCareer.Fetcher.GetCBookCareerByIdxNoCopy((int)hero.MyHero.Species,
            hero.GetLastCareer());

        if (lastCBookCareer != null)
        {
            mViewObj.OriginHero.texture =
                GetAsset<Texture>(SharedAsset.Instance.LoadSpritePart<Texture>(lastCBookCareer.Pic));
        }

        // Start state: the target is a small black silhouette at 0.2 scale and the origin is at
        // full size in normal color; DoAnimation reverses this.
        mViewObj.TargetHero.color = Color.black;
        mViewObj.OriginHero.color = Color.white;

        mViewObj.TargetHero.GetComponent<RectTransform>().localScale = Vector2.one * 0.2f;
        mViewObj.OriginHero.GetComponent<RectTransform>().localScale = Vector2.one;

        mViewObj.Light.gameObject.SetActive(false);

        mViewObj.TextName.text = CCareer.GetCareerName(hero.GetCurCareer());

        mViewObj.Name.SetActive(false);
        // Disabled so the window cannot be closed mid-animation; DoAnimation re-enables it as its
        // last step.
        mViewObj.BtnMask.enabled = false;
        mViewObj.TextNewCareer.gameObject.SetActive(false);

        // Stopping the previous run keeps two coroutines from driving the same views when the
        // window is reopened before the sequence ends.
        if (mAniEnume != null)
            StopCoroutine(mAniEnume);
        mAniEnume = DoAnimation();
        StartCoroutine(mAniEnume);
    }

    /// <summary>
    /// Timeline: a 0.2 s wait, a 0.6 s fade of the origin to black, 2.5 s for the portraits' own
    /// tweens, a 0.5 s fade of the target to white, then 0.2 s more. The mask becomes clickable
    /// about 4.0 s after Init.
    /// </summary>
    IEnumerator DoAnimation()
    {
        yield return new WaitForSeconds(0.2f);
        mViewObj.OriginHero.DOColor(Color.black, 0.6f);

        yield return new WaitForSeconds(0.6f);
        mViewObj.OriginHero.GetComponent<DOTweenAnimation>().DORestart();
        mViewObj.TargetHero.GetComponent<DOTweenAnimation>().DORestart();

        yield return new WaitForSeconds(2.5f);
        // Zero scale hides the origin and full scale shows the target, whatever scale the tweens
        // left them at.
        mViewObj.OriginHero.GetComponent<RectTransform>().localScale = Vector2.zero;
        mViewObj.TargetHero.GetComponent<RectTransform>().localScale = Vector2.one;

        mViewObj.Light.gameObject.SetActive(true);
        mViewObj.Light.DORestart();
        mViewObj.TargetHero.DOColor(Color.white, 0.5f);

        yield return new WaitForSeconds(0.5f);
        mViewObj.Name.SetActive(true);
        // The new-career banner plays only when OpenWindow was given true.
        if (mIsNewCareer)
        {
            mViewObj.TextNewCareer.gameObject.SetActive(true);
            mViewObj.TextNewCareer.DORestart();
        }

        yield return new WaitForSeconds(0.2f);
        mViewObj.BtnMask.enabled = true;
    }

}
