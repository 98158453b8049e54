// Plain stand-in of DOTween's TweenSettingsExtensions and TweenExtensions for the .NET build:
// settings and controls of a tween (callback, loops, ease, auto-kill, kill, pause, restart, state).
namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.mLoops = loops;
            t.mLoopType = loopType;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.mEase = ease;
            return t;
        }

        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion) where T : Tween
        {
            t.mAutoKill = autoKillOnCompletion;
            return t;
        }
    }

    public static class TweenExtensions
    {
        public static bool IsActive(this Tween t)
        {
            return t.mActive;
        }

        public static bool IsPlaying(this Tween t)
        {
            return t.mActive && t.mPlaying;
        }

        public static void Kill(this Tween t)
        {
            t.mActive = false;
        }

        public static T Pause<T>(this T t) where T : Tween
        {
            t.mPlaying = false;
            return t;
        }

        // back to the start value and playing again; there are no delays here
        public static void Restart(this Tween t, bool includeDelay = true, float changeDelayTo = -1f)
        {
            t.Rewind(true);
        }
    }
}
