/*
 * One process-wide list of frame effects. An inactive effect with the same GameObject name is
 * reactivated and reused; otherwise a new one is created. Entries are never removed, and destroyed
 * ones compare equal to null and are skipped.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 特效对象池：复用播完的同名特效
/// </summary>
public class GameAssetsPool
{
    private static GameAssetsPool mInstance = new GameAssetsPool();
    public static GameAssetsPool Instance
    {
        get { return mInstance; }
    }

    private List<PlayFramePrefab> mEffectList = new List<PlayFramePrefab>();

    public PlayFramePrefab GetEffectFrame(string effectName)
    {
        for (int i = 0; i < mEffectList.Count; i++)
        {
            if (mEffectList[i] != null && mEffectList[i].IsOver() && mEffectList[i].name == effectName)
            {
                mEffectList[i].gameObject.SetActive(true);
                return mEffectList[i];
            }
        }
        // A new GameObject starts active, so IsOver is false and it stays busy until it hides
        // itself.
        PlayFramePrefab effect = new GameObject(effectName).AddComponent<PlayFramePrefab>();
        mEffectList.Add(effect);
        return effect;
    }
}
