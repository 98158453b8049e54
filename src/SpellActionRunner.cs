/*
 * Plays one SpellAction on a battle role as a small state machine. Init resets the clock and sets
 * WaitDelay. Each Update adds frame time and starts the DOTween effect once the delay has passed.
 * The run is marked Over when every tween has stopped, or once 8 seconds have passed.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class SpellActionRunner
{
    public Part_BattleRole SelfRole;
    public List<Part_BattleRole> AimRoleList;
    public SpellAction MySpellAction;
    float mCurTime;
    SpellActionState mCurState;
    List<Tweener> mTweenerList = new List<Tweener>();

    public void Init(SpellAction spellAction, Part_BattleRole selfRole, List<Part_BattleRole> aimRoleList)
    {
        MySpellAction = spellAction;

        SelfRole = selfRole;
        AimRoleList = aimRoleList;
        mCurTime = 0;
        mCurState = SpellActionState.WaitDelay;
    }

    public void Update()
    {
        // Once the state is Over, nothing more happens until Init is called again.
        if (MySpellAction == null || IsOver())
        {
            return;
        }
        mCurTime += Time.deltaTime;
        CheckDelayAndPlay();
        if (mCurState == SpellActionState.WaitPlayOver)
        {
            bool isRunOver = true;
            // The loop stops at the first tween that is still active and playing.
            for (int i = 0; i < mTweenerList.Count && isRunOver; ++i)
            {
                isRunOver = !mTweenerList[i].IsActive() || !mTweenerList[i].IsPlaying();
            }
            // The 8-second cap counts from Init, delay included, so a long tween cannot keep the
            // runner waiting forever.
            if (mCurTime > 8)
            {
                isRunOver = true;
            }

            if (isRunOver)
            {
                mCurState = SpellActionState.Over;
            }
        }
    }

    void CheckDelayAndPlay()
    {
        if (mCurState == SpellActionState.WaitDelay && mCurTime >= MySpellAction.Delay)
        {
            Play();
        }
    }

    void Play()
    {
        // The state changes before the null check, so a missing role is logged once and never
        // retried.
        mCurState = SpellActionState.WaitPlayOver;
        if (SelfRole == null)
        {
            TDebug.LogErrorFormat("SelfRole为空");
            return;
        }
        // Pos and PosToAim have no case here, so they add no tween.
        switch (MySpellAction.MyActionType)
        {
            case SpellAction.ActionEnum.Color:
                {
                  
                    SelfRole.RoleIcon.material.color = Color.white;
                    Color finishColor = TUtility.Switch16ToColor(MySpellAction.ActionMisc);
                    // Half of Time goes toward the color and half comes back, using Yoyo with 2
                    // loops; Time 1 gives 0.5 s out and 0.5 s back.
                    Tweener t0 = DOTween.To(() => SelfRole.RoleIcon.color, x => SelfRole.RoleIcon.color = x, finishColor, MySpellAction.Time / 2).SetLoops(2, LoopType.Yoyo);
                    mTweenerList.Add(t0);
                    break;
                }
            case SpellAction.ActionEnum.Scale:
                {
                    // Scales to the misc vector (its z is 0) and back, over Time in total, with
                    // OutQuad easing.
                    Tweener t0 = (SelfRole.RoleIcon.transform.DOScale(MySpellAction.TryGetMiscVector3(), MySpellAction.Time / 2).SetEase(Ease.OutQuad).SetLoops(2, LoopType.Yoyo));
                    mTweenerList.Add(t0);

                    break;
                }
            case SpellAction.ActionEnum.Shock:
                {
                    // DOTween shake over Time with strength 1, vibrato 10, randomness 90, no
                    // snapping and fade-out on.
                    Tweener t0 = SelfRole.RoleIcon.transform.DOShakePosition(MySpellAction.Time, 1f, 10, 90, false, true);
                    mTweenerList.Add(t0);
                    break;
                }
            case SpellAction.ActionEnum.ShockCam:
                {
                    // Shakes the battle window's transform instead of the role's.
                    Tweener t0 = Window_Battle.Instance.transform.DOShakePosition(MySpellAction.Time, 1f, 10, 90, false, true);
                    mTweenerList.Add(t0);
                    break;
                }
        }
    }

    public bool IsOver()
    {
        return mCurState == SpellActionState.Over;
    }
}
