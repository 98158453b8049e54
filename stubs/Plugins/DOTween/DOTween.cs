// Plain stand-in of DOTween's DOTween class for the .NET build: keeps the live tweens and advances them
// from one hidden "[DOTween]" GameObject (made on the first tween) whose Update runs with Time.deltaTime.
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        static List<Tween> mTweens = new List<Tween>();
        static DOTweenComponent mComponent;

        internal static void Add(Tween t)
        {
            if (mComponent == null)
            {
                GameObject go = new GameObject("[DOTween]");
                Object.DontDestroyOnLoad(go);
                mComponent = go.AddComponent<DOTweenComponent>();
            }
            mTweens.Add(t);
        }

        internal static void Update(float deltaTime)
        {
            // tweens made by callbacks during this update start with the next one
            Tween[] tweens = mTweens.ToArray();
            for (int i = 0; i < tweens.Length; ++i)
                tweens[i].Update(deltaTime);
            mTweens.RemoveAll(t => !t.mActive);
        }

        public static Tweener To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration)
        {
            return new TweenerCore<Color>(getter, setter, endValue, duration, LerpColor);
        }

        // virtual tween: the setter gets startValue..endValue, nothing else is read
        public static Tweener To(DOSetter<float> setter, float startValue, float endValue, float duration)
        {
            return new TweenerCore<float>(() => startValue, setter, endValue, duration, (a, b, p) => a + (b - a) * p);
        }

        internal static Vector3 LerpV3(Vector3 a, Vector3 b, float p)
        {
            return new Vector3(a.x + (b.x - a.x) * p, a.y + (b.y - a.y) * p, a.z + (b.z - a.z) * p);
        }

        internal static Color LerpColor(Color a, Color b, float p)
        {
            return new Color(a.r + (b.r - a.r) * p, a.g + (b.g - a.g) * p, a.b + (b.b - a.b) * p, a.a + (b.a - a.a) * p);
        }
    }
}
