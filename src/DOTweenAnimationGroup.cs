using UnityEngine;
using DG.Tweening;

/// <summary>
/// Plays the DOTweenAnimation components on this object and its children together. No other sub-parts.
/// </summary>
public class DOTweenAnimationGroup : MonoBehaviour
{
    public void PlayAnimationGroup()
    {
        DOTweenAnimation[] animations = GetComponentsInChildren<DOTweenAnimation>();
        for (int i = 0; i < animations.Length; i++)
        {
            animations[i].DORestart();
        }
    }
}
