using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// Plays a set of tweens together. Sub-parts: Animations = the DOTweenAnimation components on this
/// object and its children, in hierarchy order.
/// </summary>
public class DOTweenAniGroup : MonoBehaviour
{
    public List<DOTweenAnimation> Animations
    {
        get { return new List<DOTweenAnimation>(GetComponentsInChildren<DOTweenAnimation>()); }
    }

    public void AniGroupPlay()
    {
        List<DOTweenAnimation> animations = Animations;
        for (int i = 0; i < animations.Count; i++)
        {
            animations[i].DORestart();
        }
    }

    public void AniGroupPause()
    {
        List<DOTweenAnimation> animations = Animations;
        for (int i = 0; i < animations.Count; i++)
        {
            animations[i].DOPause();
        }
    }
}
