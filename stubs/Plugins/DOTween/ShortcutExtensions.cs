// Plain stand-in of DOTween's ShortcutExtensions and DOTweenModuleUI for the .NET build: tweens of a
// Transform's position/scale and a RawImage's colour, read at the first update and written each frame.
using DG.Tweening.Core;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        static System.Random mRandom = new System.Random();

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return new TweenerCore<Vector3>(() => target.localPosition, x => target.localPosition = x, endValue, duration, DOTween.LerpV3);
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return new TweenerCore<float>(() => target.localPosition.x, x =>
            {
                Vector3 p = target.localPosition;
                target.localPosition = new Vector3(x, p.y, p.z);
            }, endValue, duration, (a, b, p) => a + (b - a) * p);
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return new TweenerCore<Vector3>(() => target.position, x => target.position = x, endValue, duration, DOTween.LerpV3);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return new TweenerCore<Vector3>(() => target.localScale, x => target.localScale = x, endValue, duration, DOTween.LerpV3);
        }

        public static Tweener DOScaleZ(this Transform target, float endValue, float duration)
        {
            return new TweenerCore<float>(() => target.localScale.z, x =>
            {
                Vector3 s = target.localScale;
                target.localScale = new Vector3(s.x, s.y, x);
            }, endValue, duration, (a, b, p) => a + (b - a) * p);
        }

        // shakes localPosition by up to strength on each axis (less and less when fadeOut), back to the start at the end;
        // vibrato, randomness and snapping are not used
        public static Tweener DOShakePosition(this Transform target, float duration, float strength = 1f, int vibrato = 10, float randomness = 90f, bool snapping = false, bool fadeOut = true)
        {
            return new TweenerCore<Vector3>(() => target.localPosition, x => target.localPosition = x, Vector3.zero, duration, (a, b, p) =>
            {
                if (p >= 1f)
                    return a;
                float s = strength * (fadeOut ? 1f - p : 1f);
                return new Vector3(a.x + Shake(s), a.y + Shake(s), a.z + Shake(s));
            });
        }

        static float Shake(float strength)
        {
            return (float)(mRandom.NextDouble() * 2 - 1) * strength;
        }

        public static Tweener DOColor(this RawImage target, Color endValue, float duration)
        {
            return new TweenerCore<Color>(() => target.color, x => target.color = x, endValue, duration, DOTween.LerpColor);
        }
    }
}
