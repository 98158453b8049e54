/*
 * Plays one SpellEffect for a battle role. Init stores the effect, its asset source and the roles,
 * and may start playing at once. Each Update advances the clock, spawns pooled frame effects when
 * the delay passes, and positions and tweens them by move type. The run is marked Over once every
 * spawned effect reports done and every tween has stopped, or after 5 seconds. It uses the same
 * SpellActionState values as SpellActionRunner.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class SpellEffectRunner
{
    public Part_BattleRole SelfRole;
    public List<Part_BattleRole> AimRoleList;
    public SpellEffect MySpellEffect;
    float mCurTime;
    SpellActionState mCurState;
    /// <summary>
    /// Effects taken from the pool for this run; they are used only to decide when the run is over.
    /// </summary>
    List<DestroyGCBase> mCurEffectList = new List<DestroyGCBase>();
    string mEffectSource;
    List<Tweener> mTweenerList = new List<Tweener>();

    public void Init(SpellEffect spellEffect, string effectSource, Part_BattleRole curRole, List<Part_BattleRole> aimRoleList)
    {
        MySpellEffect = spellEffect;
        mEffectSource = effectSource;
        SelfRole = curRole;
        AimRoleList = aimRoleList;
        mCurTime = 0;
        // Init makes a fresh list, so completion does not wait on effects from an earlier run.
        mCurEffectList = new List<DestroyGCBase>();
        mCurState = SpellActionState.WaitDelay;
        // Checking here lets a zero delay play in the same frame as Init instead of on the next
        // Update.
        CheckDelayAndPlay();
    }

    public void Update()
    {
        if (MySpellEffect == null || IsOver())
        {
            return;
        }
        mCurTime += Time.deltaTime;
        CheckDelayAndPlay();
        if (mCurState == SpellActionState.WaitPlayOver)
        {
            bool isRunOver = true;
            for (int i = 0; i < mCurEffectList.Count && isRunOver; ++i)
            {
                // Null entries, left by pool misses, count as finished.
                if (mCurEffectList[i] != null)
                {
                    if (!mCurEffectList[i].IsOver())
                    {
                        isRunOver = false;
                    }
                }
            }
            for (int i = 0; i < mTweenerList.Count && isRunOver; ++i)
            {
                isRunOver = !mTweenerList[i].IsActive() || !mTweenerList[i].IsPlaying();
            }
            // The 5-second cap counts from Init, delay included.
            if (mCurTime > 5)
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
        if (mCurState == SpellActionState.WaitDelay && mCurTime >= MySpellEffect.Delay)
        {
            Play();
        }
    }

    PlayFramePrefab GetNewEffect()
    {
        // The result is recorded even when it is null, so the caller's null check only skips
        // positioning.
        PlayFramePrefab ret = GameAssetsPool.Instance.GetEffectFrame(mEffectSource);
        mCurEffectList.Add(ret);
       
        return ret;
    }

    void Play()
    {
        // The state is set first, so Play runs once per Init even if no effect spawns.
        mCurState = SpellActionState.WaitPlayOver;
        // Every branch starts from the start offset, in the local space of the parent it chooses.
        Vector3 effectOffset = MySpellEffect.GetStartPosOffset();
        // None spawns nothing and adds no tween.
        switch (MySpellEffect.MoveType)
        {
            case SpellEffect.EffectMoveEnum.OnSelf:
                {
                    var effectFP = GetNewEffect();
                    if (effectFP == null)
                    {
                        break;
                    }
                    // Parented to the caster's RoleRoot and kept at the offset; the tween targets
                    // the same point, so it only keeps the run waiting for MoveTime.
                    TUtility.SetParent(effectFP.MyTrans, SelfRole.RoleRoot, false, true);
                    effectFP.MyTrans.localPosition = effectOffset;

                    Vector3 finalPos = effectOffset;
                    Tweener t0 = effectFP.MyTrans.DOLocalMove(finalPos, MySpellEffect.MoveTime);
                    mTweenerList.Add(t0);
                    // A negative x scale mirrors the effect horizontally.
                    effectFP.MyTrans.localScale = new Vector3(-1, 1, 1);
                    break;
                }
            case SpellEffect.EffectMoveEnum.OnAim:
                {
                    // One effect per target; a null from the pool ends the loop and skips the
                    // remaining targets.
                    for (int i = 0; i < AimRoleList.Count; ++i)
                    {
                        var effectFP = GetNewEffect();
                        if (effectFP == null)
                        {
                            break;
                        }
                        TUtility.SetParent(effectFP.MyTrans, AimRoleList[i].RoleRoot, false, true);
                        Vector3 finalPos = effectOffset;
                        // DOLocalMove treats effectOffset as a local position, like the local moves
                        // in the other branches.
                        Tweener t0 = effectFP.MyTrans.DOLocalMove(finalPos, MySpellEffect.MoveTime);
                        mTweenerList.Add(t0);
                        effectFP.MyTrans.localPosition = effectOffset;
                        effectFP.MyTrans.localScale = new Vector3(-1, 1, 1);
                    }
                    break;
                }
            case SpellEffect.EffectMoveEnum.CenterScreen:
                {
                    var effectFP = GetNewEffect();
                    if (effectFP == null)
                    {
                        break;
                    }

                    TUtility.SetParent(effectFP.MyTrans, Window_Battle.Instance.GetCenterEffectRoot(), false, true);
                    // Keeps the local position left after parenting and adds the offset, so (0,
                    // 10, 0) plus (5, 0, 0) gives (5, 10, 0).
                    effectOffset = effectFP.MyTrans.localPosition + effectOffset;
                    effectFP.MyTrans.localPosition = effectOffset;
                    Vector3 finalPos = effectOffset;
                    Tweener t0 = effectFP.MyTrans.DOLocalMove(finalPos, MySpellEffect.MoveTime);
                    mTweenerList.Add(t0);
                    break;
                }
            case SpellEffect.EffectMoveEnum.SelfToEndPos:
                {
                    // A single pass, so one effect moves from the start offset to the end offset,
                    // both in the caster's RoleRoot space.
                    for (int i = 0; i < 1; ++i)
                    {
                        var effectFP = GetNewEffect();
                        if (effectFP == null)
                        {
                            break;
                        }
                        TUtility.SetParent(effectFP.MyTrans, SelfRole.RoleRoot, false, true);
                        effectFP.MyTrans.localPosition = effectOffset;
                        Vector3 finalPos = MySpellEffect.GetEndPosOffset();
                        Tweener t0 = effectFP.MyTrans.DOLocalMove(finalPos, MySpellEffect.MoveTime);
                        mTweenerList.Add(t0);
                        if (MySpellEffect.IsRotDir)
                        {
                            // The rotation is given the vector from the end point back to the
                            // start.
                            effectFP.MyTrans.RotIn2D(effectOffset - finalPos);
                        }
                    }
                    break;
                }
            case SpellEffect.EffectMoveEnum.SelfToAim:
                {
                    for (int i = 0; i < AimRoleList.Count; ++i)
                    {
                        var effectFP = GetNewEffect();
                        if (effectFP == null)
                        {
                            break;
                        }
                        TUtility.SetParent(effectFP.MyTrans, SelfRole.RoleRoot, false, true);
                        effectFP.MyTrans.localPosition = effectOffset;
                        // The target is the aim's RoleRoot position converted into
                        // SelfRole.transform space, plus the end offset, while the effect itself
                        // sits under RoleRoot; if that space puts the aim at (100, 0, 0) and the
                        // end offset is (0, 20, 0), the target is (100, 20, 0).
                        Vector3 finalPos = SelfRole.transform.InverseTransformPoint(AimRoleList[i].RoleRoot.position) + MySpellEffect.GetEndPosOffset();
                        Tweener t0 = effectFP.MyTrans.DOLocalMove(finalPos, MySpellEffect.MoveTime);
                        mTweenerList.Add(t0);
                        if (MySpellEffect.IsRotDir)
                        {
                            effectFP.MyTrans.RotIn2D(effectOffset - finalPos);
                        }
                    }
                    break;
                }
            case SpellEffect.EffectMoveEnum.AimToSelf:
                {
                   

                    for (int i = 0; i < AimRoleList.Count; ++i)
                    {
                        var effectFP = GetNewEffect();
                        if (effectFP == null)
                        {
                            break;
                        }
                        // Starts under each target and flies to the caster, whose RoleRoot
                        // position is converted into the target's RoleRoot space.
                        TUtility.SetParent(effectFP.MyTrans, AimRoleList[i].RoleRoot, false, true);
                        effectFP.MyTrans.localPosition = effectOffset;
                        Vector3 finalPos = AimRoleList[i].RoleRoot.InverseTransformPoint(SelfRole.RoleRoot.position) + MySpellEffect.GetEndPosOffset();

                        Tweener t0 = effectFP.MyTrans.DOLocalMove(finalPos, MySpellEffect.MoveTime);
                        mTweenerList.Add(t0);
                        if (MySpellEffect.IsRotDir)
                        {
                            // Unlike the other moving branches, this direction runs from start to
                            // end.
                            effectFP.MyTrans.RotIn2D(finalPos - effectOffset);
                        }
                        // Mirrored like OnSelf and OnAim.
                        effectFP.MyTrans.localScale = new Vector3(-1, 1, 1);
                    }
                    break;
                }
        }
    }

    public bool IsOver()
    {
        return mCurState == SpellActionState.Over;
    }
}
