// Plain stand-in of DOTween Pro's DOTweenAnimation component (with the onPlay/onComplete events of its
// ABSAnimationComponent) for the .NET build: a restart plays a tween of `duration` seconds (`loops` times,
// -1 = endless) and then invokes onComplete. What the animation moves is not known here, so it moves nothing.
using UnityEngine;
using UnityEngine.Events;

namespace DG.Tweening
{
    public class DOTweenAnimation : MonoBehaviour
    {
        public float duration = 1f;
        public int loops = 1;
        public string id = "";
        public Vector3 endValueV3;
        public UnityEvent onPlay = new UnityEvent();
        public UnityEvent onComplete = new UnityEvent();
        Tweener mTween;

        public void DORestart()
        {
            DORestart(false);
        }

        public void DORestart(bool fromHere)
        {
            // a clone may carry its original's tween: each component makes its own
            if (mTween == null || mTween.target != this)
            {
                mTween = DOTween.To(x => { }, 0f, 1f, duration).SetLoops(loops, LoopType.Restart).SetAutoKill(false);
                mTween.target = this;
                mTween.onComplete = () => onComplete.Invoke();
            }
            else
            {
                mTween.Restart();
            }
            onPlay.Invoke();
        }

        public void DORestartById(string id)
        {
            // the animations with this id on this object
            DOTweenAnimation[] anis = GetComponentsInChildren<DOTweenAnimation>(true);
            for (int i = 0; i < anis.Length; ++i)
            {
                if (anis[i].gameObject == gameObject && anis[i].id == id)
                    anis[i].DORestart(false);
            }
        }

        public void DOPause()
        {
            if (mTween != null && mTween.target == this)
                mTween.Pause();
        }

        public void DORewind()
        {
            if (mTween != null && mTween.target == this)
                mTween.Rewind(false);
        }
    }
}
