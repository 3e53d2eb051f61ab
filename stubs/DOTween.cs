// Stand-in: a small working replacement for DOTween, which cannot be had here. Only what this
// project calls: local moves along x or y with DOTween's default ease (OutQuad), loops and Yoyo,
// driven by Host's frames.
using UnityEngine;

namespace DG.Tweening
{
    public enum LoopType { Restart, Yoyo }

    public class Tweener
    {
        private readonly Transform target;
        private readonly bool alongX;
        private readonly float from, to, duration;
        private float elapsed;
        private int loops = 1;
        private LoopType loopType;

        internal Tweener(Transform target, bool alongX, float to, float duration)
        {
            this.target = target;
            this.alongX = alongX;
            from = alongX ? target.localPosition.x : target.localPosition.y;
            this.to = to;
            this.duration = duration;
            Host.tweens.Add(this);
        }

        /// <summary>loops -1 repeats forever.</summary>
        public Tweener SetLoops(int loops, LoopType loopType)
        {
            this.loops = loops;
            this.loopType = loopType;
            return this;
        }

        // False once the tween has ended or its target is gone.
        internal bool Step(float seconds)
        {
            if (!target) return false;
            elapsed += seconds;
            float loop = Mathf.Floor(elapsed / duration), t = elapsed / duration - loop;
            bool done = loops >= 0 && loop >= loops;
            if (done)
            {
                loop = loops - 1;
                t = 1;
            }
            if (loopType == LoopType.Yoyo && loop % 2 == 1) t = 1 - t;
            float value = from + (to - from) * (1 - (1 - t) * (1 - t));
            Vector3 position = target.localPosition;
            if (alongX) position.x = value; else position.y = value;
            target.localPosition = position;
            return !done;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration) => new Tweener(target, true, endValue, duration);
        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration) => new Tweener(target, false, endValue, duration);
    }
}
