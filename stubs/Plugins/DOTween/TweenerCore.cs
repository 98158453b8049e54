// Plain stand-in of DOTween's DG.Tweening.Core types (TweenerCore, DOGetter, DOSetter) for the .NET build:
// a tweener that moves one value from its start (read on the first update) to its end value.
using System;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T pNewValue);

    public class TweenerCore<T> : Tweener
    {
        DOGetter<T> mGetter;
        DOSetter<T> mSetter;
        Func<T, T, float, T> mLerp;
        T mStart;
        T mEnd;

        public TweenerCore(DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, Func<T, T, float, T> lerp) : base(duration)
        {
            mGetter = getter;
            mSetter = setter;
            mEnd = endValue;
            mLerp = lerp;
        }

        internal override void Startup()
        {
            mStart = mGetter();
        }

        internal override void Apply(float position)
        {
            mSetter(mLerp(mStart, mEnd, position));
        }

        public override Tweener ChangeEndValue(object newEndValue, bool snapStartValue)
        {
            mEnd = (T)newEndValue;
            if (snapStartValue)
            {
                mStarted = true;
                Startup();
            }
            return this;
        }
    }
}
