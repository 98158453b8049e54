// Plain stand-in of DOTween's tween types (Tween, Tweener, TweenCallback, LoopType, Ease) for the .NET build:
// a tween holds a duration and runs on the game's time (DOTween.Update), applies its end value,
// fires onComplete and then stops playing (and dies, unless SetAutoKill(false)). Eases are stored, not applied.
namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum LoopType { Restart, Yoyo }

    public enum Ease { Linear, OutQuad }

    public abstract class Tween
    {
        public TweenCallback onComplete;
        internal object target;
        internal float mDuration;
        internal float mElapsed;
        internal int mLoops = 1;            // -1 = endless
        internal LoopType mLoopType;
        internal Ease mEase;
        internal bool mAutoKill = true;
        internal bool mActive = true;
        internal bool mPlaying = true;
        internal bool mStarted;

        protected Tween(float duration)
        {
            mDuration = duration;
            DOTween.Add(this);
        }

        internal abstract void Startup();           // reads the start value on the first update
        internal abstract void Apply(float position); // 0 = start value, 1 = end value

        internal void Update(float deltaTime)
        {
            if (!mActive || !mPlaying)
                return;
            if (!mStarted)
            {
                mStarted = true;
                Startup();
            }
            mElapsed += deltaTime;
            bool done = mLoops >= 0 && mElapsed >= mDuration * mLoops;
            Apply(Position(done));
            if (!done)
                return;
            mPlaying = false;
            if (mAutoKill)
                mActive = false;
            if (onComplete != null)
                onComplete();
        }

        float Position(bool done)
        {
            int loop = done ? mLoops - 1 : 0;
            float p = 1f;
            if (!done && mDuration > 0f)
            {
                loop = (int)(mElapsed / mDuration);
                p = mElapsed / mDuration - loop;
            }
            return mLoopType == LoopType.Yoyo && loop % 2 == 1 ? 1f - p : p;
        }

        internal void Rewind(bool play)
        {
            if (!mActive)
                return;
            mElapsed = 0f;
            if (mStarted)
                Apply(0f);
            mPlaying = play;
        }
    }

    public abstract class Tweener : Tween
    {
        protected Tweener(float duration) : base(duration) { }

        public abstract Tweener ChangeEndValue(object newEndValue, bool snapStartValue);
    }
}
