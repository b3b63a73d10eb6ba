// Stand-in for DOTween's (Demigiant, DG.Tweening) shortcut extensions on Transform, RectTransform,
// Material and UI.Image (the library is not available here). Each returns a playing tween with
// DOTween's default ease (OutQuad) whose target is the extended object, so DOTween.Kill(target)
// and DOKill find it; a tween whose target was destroyed is killed quietly.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        // ---- Transform: position, rotation, scale ----

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            Vector3 from = Vector3.zero;
            return TweenManager.NewTweener(target, duration, () => from = target.position,
                e => target.position = Snap(Lerp(from, endValue, e), snapping));
        }

        public static Tweener DOMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            float from = 0f;
            return TweenManager.NewTweener(target, duration, () => from = target.position.x, e =>
            {
                Vector3 p = target.position;
                p.x = Snap(from + (endValue - from) * e, snapping);
                target.position = p;
            });
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            Vector3 from = Vector3.zero;
            return TweenManager.NewTweener(target, duration, () => from = target.localPosition,
                e => target.localPosition = Snap(Lerp(from, endValue, e), snapping));
        }

        /// <summary>Turns the world rotation to the given Euler angles (each angle interpolated).</summary>
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            Vector3 from = Vector3.zero, change = Vector3.zero;
            return TweenManager.NewTweener(target, duration, () =>
            {
                from = target.rotation.eulerAngles;
                change = RotationChange(from, endValue, mode);
            }, e => target.rotation = Quaternion.Euler(from + change * e));
        }

        /// <summary>As DORotate, on the local rotation.</summary>
        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            Vector3 from = Vector3.zero, change = Vector3.zero;
            return TweenManager.NewTweener(target, duration, () =>
            {
                from = target.localRotation.eulerAngles;
                change = RotationChange(from, endValue, mode);
            }, e => target.localRotation = Quaternion.Euler(from + change * e));
        }

        /// <summary>
        /// Turns the transform to face the point (world up assumed; `up` is accepted and unused).
        /// AxisConstraint.Y turns around the vertical axis only, keeping the other two angles.
        /// The facing is worked out when the tween starts.
        /// </summary>
        public static Tweener DOLookAt(this Transform target, Vector3 towards, float duration, AxisConstraint axisConstraint = AxisConstraint.None, Vector3? up = null)
        {
            Vector3 from = Vector3.zero, change = Vector3.zero;
            return TweenManager.NewTweener(target, duration, () =>
            {
                from = target.rotation.eulerAngles;
                Vector3 dir = towards - target.position;
                float flat = (float)Math.Sqrt(dir.x * dir.x + dir.z * dir.z);
                Vector3 end = from;
                if (flat > 0f || (axisConstraint == AxisConstraint.None && dir.y != 0f))
                {
                    float yaw = (float)(Math.Atan2(dir.x, dir.z) * 180.0 / Math.PI);
                    if (axisConstraint == AxisConstraint.Y) end = new Vector3(from.x, yaw, from.z);
                    else end = new Vector3((float)(-Math.Atan2(dir.y, flat) * 180.0 / Math.PI), yaw, 0f);
                }
                change = RotationChange(from, end, RotateMode.Fast);
            }, e => target.rotation = Quaternion.Euler(from + change * e));
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = Vector3.zero;
            return TweenManager.NewTweener(target, duration, () => from = target.localScale,
                e => target.localScale = Lerp(from, endValue, e));
        }

        /// <summary>Shakes the local position; see Shake.</summary>
        public static Tweener DOShakePosition(this Transform target, float duration, float strength = 1f, int vibrato = 10, float randomness = 90f, bool snapping = false, bool fadeOut = true)
        {
            return Shake(target, duration, new Vector3(strength, strength, strength), vibrato, snapping, fadeOut);
        }

        /// <summary>Shakes the local position; see Shake.</summary>
        public static Tweener DOShakePosition(this Transform target, float duration, Vector3 strength, int vibrato = 10, float randomness = 90f, bool snapping = false, bool fadeOut = true)
        {
            return Shake(target, duration, strength, vibrato, snapping, fadeOut);
        }

        /// <summary>
        /// Jumps to endValue: the straight move from the start, plus numJumps arcs of height
        /// jumpPower (parabolas), landing exactly on endValue. As in DOTween it is a Sequence (with
        /// DOTween's default ease OutQuad on the whole jump) whose target is the transform.
        /// </summary>
        public static Sequence DOJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration, bool snapping = false)
        {
            if (numJumps < 1) numJumps = 1;
            Vector3 from = Vector3.zero;
            Tweener jump = TweenManager.NewTweener(target, duration, () => from = target.position, t =>
            {
                float phase = t >= 1f ? 0f : t * numJumps - (float)Math.Floor(t * numJumps);
                Vector3 p = Lerp(from, endValue, t);
                p.y += jumpPower * 4f * phase * (1f - phase);
                target.position = Snap(p, snapping);
            });
            jump.ease = Ease.Linear;
            Sequence s = DOTween.Sequence();
            s.target = target;
            s.ease = Ease.OutQuad;
            s.Append(jump);
            return s;
        }

        /// <summary>
        /// Moves the position from where it is through the points at constant speed, in straight
        /// segments. CatmullRom (a curve through the same points in DOTween) is followed as straight
        /// segments too; pathMode, resolution and gizmoColor are accepted and unused.
        /// </summary>
        public static Tweener DOPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D, int resolution = 10, Color? gizmoColor = null)
        {
            Vector3[] points = null;
            float[] lengths = null;
            float total = 0f;
            return TweenManager.NewTweener(target, duration, () =>
            {
                int n = path == null ? 0 : path.Length;
                points = new Vector3[n + 1];
                points[0] = target.position;
                for (int i = 0; i < n; i++) points[i + 1] = path[i];
                lengths = new float[n];
                total = 0f;
                for (int i = 0; i < n; i++)
                {
                    lengths[i] = Vector3.Distance(points[i], points[i + 1]);
                    total += lengths[i];
                }
            }, e =>
            {
                if (e < 0f) e = 0f;
                if (e > 1f) e = 1f;
                float d = e * total;
                for (int i = 0; i < lengths.Length; i++)
                {
                    if (d <= lengths[i] && lengths[i] > 0f)
                    {
                        target.position = Lerp(points[i], points[i + 1], d / lengths[i]);
                        return;
                    }
                    d -= lengths[i];
                }
                target.position = points[points.Length - 1];
            });
        }

        /// <summary>Kills this component's tweens (those whose target it is).</summary>
        public static int DOKill(this Component target, bool complete = false)
        {
            return DOTween.Kill(target, complete);
        }

        // ---- Material, RectTransform, UI ----

        public static Tweener DOColor(this Material target, Color endValue, float duration)
        {
            Color from = endValue;
            return TweenManager.NewTweener(target, duration, () => from = target.color,
                e => target.color = new Color(
                    from.r + (endValue.r - from.r) * e,
                    from.g + (endValue.g - from.g) * e,
                    from.b + (endValue.b - from.b) * e,
                    from.a + (endValue.a - from.a) * e));
        }

        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
        {
            Vector2 from = endValue;
            return TweenManager.NewTweener(target, duration, () => from = target.anchoredPosition,
                e => target.anchoredPosition = new Vector2(
                    Snap(from.x + (endValue.x - from.x) * e, snapping),
                    Snap(from.y + (endValue.y - from.y) * e, snapping)));
        }

        public static Tweener DOAnchorPos3D(this RectTransform target, Vector3 endValue, float duration, bool snapping = false)
        {
            Vector3 from = Vector3.zero;
            return TweenManager.NewTweener(target, duration, () => from = target.anchoredPosition3D,
                e => target.anchoredPosition3D = Snap(Lerp(from, endValue, e), snapping));
        }

        /// <summary>Fades the image's colour alpha to endValue.</summary>
        public static Tweener DOFade(this Image target, float endValue, float duration)
        {
            float from = 0f;
            return TweenManager.NewTweener(target, duration, () => from = target.color.a, e =>
            {
                Color c = target.color;
                c.a = from + (endValue - from) * e;
                target.color = c;
            });
        }

        // ---- helpers ----

        /// <summary>
        /// Random offsets around the start local position, one every 1/vibrato second (at least
        /// two), in straight moves, their size shrinking to nothing by the end (fadeOut) and ending
        /// back on the start position. Linear by default. Each axis offset is random within
        /// +-strength on that axis (DOTween's randomness angle is not modelled).
        /// </summary>
        static Tweener Shake(Transform target, float duration, Vector3 strength, int vibrato, bool snapping, bool fadeOut)
        {
            Vector3[] points = null;
            Tweener t = TweenManager.NewTweener(target, duration, () =>
            {
                Vector3 start = target.localPosition;
                int n = Math.Max(2, (int)(vibrato * duration));
                points = new Vector3[n + 1];
                points[0] = start;
                points[n] = start;
                for (int i = 1; i < n; i++)
                {
                    float decay = fadeOut ? 1f - (float)i / n : 1f;
                    points[i] = start + new Vector3(
                        UnityEngine.Random.Range(-1f, 1f) * strength.x,
                        UnityEngine.Random.Range(-1f, 1f) * strength.y,
                        UnityEngine.Random.Range(-1f, 1f) * strength.z) * decay;
                }
            }, e =>
            {
                if (e < 0f) e = 0f;
                if (e > 1f) e = 1f;
                int last = points.Length - 1;
                float f = e * last;
                int i = Math.Min((int)f, last - 1);
                target.localPosition = Snap(Lerp(points[i], points[i + 1], f - i), snapping);
            });
            t.ease = Ease.Linear;
            return t;
        }

        /// <summary>Angle change per axis: the shortest way for Fast, the whole difference for FastBeyond360.</summary>
        static Vector3 RotationChange(Vector3 from, Vector3 to, RotateMode mode)
        {
            Vector3 d = to - from;
            if (mode == RotateMode.FastBeyond360) return d;
            return new Vector3(Shortest(d.x), Shortest(d.y), Shortest(d.z));
        }

        static float Shortest(float d)
        {
            d %= 360f;
            if (d > 180f) d -= 360f;
            else if (d < -180f) d += 360f;
            return d;
        }

        /// <summary>Unclamped lerp (Back eases overshoot).</summary>
        static Vector3 Lerp(Vector3 a, Vector3 b, float e)
        {
            return new Vector3(a.x + (b.x - a.x) * e, a.y + (b.y - a.y) * e, a.z + (b.z - a.z) * e);
        }

        static float Snap(float v, bool snapping)
        {
            return snapping ? (float)Math.Round(v) : v;
        }

        static Vector3 Snap(Vector3 v, bool snapping)
        {
            return snapping ? new Vector3(Snap(v.x, true), Snap(v.y, true), Snap(v.z, true)) : v;
        }
    }
}
