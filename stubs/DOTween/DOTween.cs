// Stand-in for the DOTween tweening library (DG.Tweening), which is not available here: a small working
// tween engine driven once a frame by the engine stand-in (UnityEngine.Host) through DOTween.Step.
// Written from the game's calls: tweens, sequences, eases, loops, delays, ids/targets and callbacks.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>Reads the current value a tween starts from.</summary>
    public delegate T DOGetter<out T>();

    /// <summary>Writes the value a tween computes each frame.</summary>
    public delegate void DOSetter<in T>(T i_NewValue);

    /// <summary>A tween callback (OnStart, OnUpdate, OnStepComplete, OnComplete, OnKill, AppendCallback).</summary>
    public delegate void TweenCallback();

    /// <summary>Easing curves (Robert Penner's family). Unset takes the default (OutQuad for tweeners, Linear for sequences).</summary>
    public enum Ease
    {
        Unset, Linear, InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad, InCubic, OutCubic, InOutCubic,
        InQuart, OutQuart, InOutQuart, InQuint, OutQuint, InOutQuint, InExpo, OutExpo, InOutExpo, InCirc, OutCirc,
        InOutCirc, InElastic, OutElastic, InOutElastic, InBack, OutBack, InOutBack, InBounce, OutBounce, InOutBounce
    }

    /// <summary>How a tween repeats: Restart jumps back to the start, Yoyo plays back and forth.</summary>
    public enum LoopType
    {
        Restart,
        Yoyo
    }

    /// <summary>
    /// The tween engine: creates tweens and sequences, finds them by id or target, and advances them once a frame.
    /// </summary>
    public static class DOTween
    {
        private static readonly List<Tween> m_Tweens = new List<Tween>();
        private static readonly List<Action> m_Later = new List<Action>();

        /// <summary>Kept for the callers; the engine's frames have a fixed length, so it changes nothing.</summary>
        public static bool useSmoothDeltaTime;

        /// <summary>Whether newly created tweens run on unscaled time (as SetUpdate(true)).</summary>
        public static bool defaultTimeScaleIndependent;

        /// <summary>With safe mode a tween whose getter or setter throws is killed with a warning.</summary>
        internal static bool m_UseSafeMode = true;

        static DOTween()
        {
            Host.Resetting += reset;
        }

        private static void reset()
        {
            m_Tweens.Clear();
            m_Later.Clear();
            useSmoothDeltaTime = false;
            defaultTimeScaleIndependent = false;
            m_UseSafeMode = true;
        }

        /// <summary>Initializes the engine. Recycling is not done here (tweens are plain objects).</summary>
        public static void Init(bool i_RecycleAllByDefault, bool i_UseSafeMode)
        {
            m_UseSafeMode = i_UseSafeMode;
        }

        /// <summary>Capacity hint; the lists grow as needed.</summary>
        public static void SetTweensCapacity(int i_TweenersCapacity, int i_SequencesCapacity)
        {
        }

        /// <summary>Creates an empty sequence that plays from the next frame.</summary>
        public static Sequence Sequence()
        {
            return Register(new Sequence());
        }

        /// <summary>Tweens a float from the getter's value to i_EndValue.</summary>
        public static Tweener To(DOGetter<float> i_Getter, DOSetter<float> i_Setter, float i_EndValue, float i_Duration)
        {
            return Register(Tweener.Create(i_Getter, i_Setter, i_EndValue, i_Duration, (a, b) => a + b, (a, b, f) => a + ((b - a) * f)));
        }

        /// <summary>Tweens a Color from the getter's value to i_EndValue.</summary>
        public static Tweener To(DOGetter<Color> i_Getter, DOSetter<Color> i_Setter, Color i_EndValue, float i_Duration)
        {
            return Register(Tweener.Create(i_Getter, i_Setter, i_EndValue, i_Duration, Tweener.AddColor, Tweener.LerpColor));
        }

        /// <summary>Tweens a virtual float from i_StartValue to i_EndValue, handing each value to the setter.</summary>
        public static Tweener To(DOSetter<float> i_Setter, float i_StartValue, float i_EndValue, float i_Duration)
        {
            float value = i_StartValue;
            return Register(Tweener.Create(() => value, v => { value = v; i_Setter(v); }, i_EndValue, i_Duration, (a, b) => a + b, (a, b, f) => a + ((b - a) * f)));
        }

        /// <summary>Tweens only the alpha of a Color to i_EndValue.</summary>
        public static Tweener ToAlpha(DOGetter<Color> i_Getter, DOSetter<Color> i_Setter, float i_EndValue, float i_Duration)
        {
            return Register(Tweener.CreateAlpha(i_Getter, i_Setter, i_EndValue, i_Duration, null));
        }

        /// <summary>Kills the tweens with this id or target (completing them first when asked); returns how many.</summary>
        public static int Kill(object i_TargetOrId, bool i_Complete = false)
        {
            int count = 0;
            foreach (Tween tween in m_Tweens.ToArray())
            {
                if (tween.IsRootAndActive && tween.Matches(i_TargetOrId))
                {
                    tween.KillNow(i_Complete);
                    count++;
                }
            }

            return count;
        }

        /// <summary>
        /// Kills every tween (completing them first when asked) except those whose id or target is in the list.
        /// </summary>
        public static int KillAll(bool i_Complete, params object[] i_IdsOrTargetsToExclude)
        {
            int count = 0;
            foreach (Tween tween in m_Tweens.ToArray())
            {
                if (!tween.IsRootAndActive || isExcluded(tween, i_IdsOrTargetsToExclude))
                {
                    continue;
                }

                tween.KillNow(i_Complete);
                count++;
            }

            return count;
        }

        /// <summary>Plays (resumes) the tweens with this id or target; returns how many.</summary>
        public static int Play(object i_TargetOrId)
        {
            return setPlaying(i_TargetOrId, true);
        }

        /// <summary>Pauses the tweens with this id or target; returns how many.</summary>
        public static int Pause(object i_TargetOrId)
        {
            return setPlaying(i_TargetOrId, false);
        }

        /// <summary>
        /// Called by the engine once a frame: tweens with SetUpdate(true) advance by the unscaled delta, the others
        /// by the scaled one. Tweens created during this step start moving at the next one.
        /// </summary>
        internal static void Step(float i_Delta, float i_UnscaledDelta)
        {
            if (m_Later.Count > 0)
            {
                Action[] later = m_Later.ToArray();
                m_Later.Clear();
                foreach (Action action in later)
                {
                    Tween.Fire(action);
                }
            }

            foreach (Tween tween in m_Tweens.ToArray())
            {
                if (!tween.IsRootAndActive)
                {
                    continue;
                }

                if (tween.IsTargetGone())
                {
                    tween.KillSilently();
                    continue;
                }

                if (tween.m_IsPlaying && !tween.m_IsComplete)
                {
                    tween.Advance(tween.m_IsIndependentUpdate ? i_UnscaledDelta : i_Delta);
                }
            }

            m_Tweens.RemoveAll(i_Tween => !i_Tween.IsRootAndActive);
        }

        /// <summary>
        /// Runs i_Callback at the start of the next tween step (next frame), outside any tween, so Kill and KillAll
        /// don't touch it. The SDK stand-ins answer through it a frame later, as native plug-ins do.
        /// </summary>
        internal static void CallLater(Action i_Callback)
        {
            m_Later.Add(i_Callback);
        }

        internal static T Register<T>(T i_Tween) where T : Tween
        {
            i_Tween.m_IsIndependentUpdate = defaultTimeScaleIndependent;
            m_Tweens.Add(i_Tween);
            return i_Tween;
        }

        private static int setPlaying(object i_TargetOrId, bool i_IsPlaying)
        {
            int count = 0;
            foreach (Tween tween in m_Tweens)
            {
                if (tween.IsRootAndActive && tween.Matches(i_TargetOrId))
                {
                    tween.m_IsPlaying = i_IsPlaying;
                    count++;
                }
            }

            return count;
        }

        private static bool isExcluded(Tween i_Tween, object[] i_Excluded)
        {
            if (i_Excluded != null)
            {
                foreach (object idOrTarget in i_Excluded)
                {
                    if (i_Tween.Matches(idOrTarget))
                    {
                        return true;
                    }
                }
            }

            return false;
        }
    }

    /// <summary>Virtual tweens that drive no value.</summary>
    public static class DOVirtual
    {
        /// <summary>Calls i_Callback after i_Delay seconds (unscaled unless i_IgnoreTimeScale is false).</summary>
        public static Tween DelayedCall(float i_Delay, TweenCallback i_Callback, bool i_IgnoreTimeScale = true)
        {
            Sequence sequence = DOTween.Sequence();
            sequence.AppendInterval(i_Delay);
            sequence.m_OnStepComplete = i_Callback;
            sequence.m_IsIndependentUpdate = i_IgnoreTimeScale;
            sequence.m_Target = i_Callback;
            return sequence;
        }
    }

    /// <summary>
    /// A tween: its settings, its play state and the frame loop shared by Tweener (a value) and Sequence (a timeline).
    /// </summary>
    public abstract class Tween
    {
        internal object m_Id;
        internal object m_Target;
        internal bool m_IsIndependentUpdate;
        internal float m_Delay;
        internal int m_Loops = 1;
        internal LoopType m_LoopType = LoopType.Restart;
        internal Ease m_Ease = Ease.Unset;
        internal float m_Overshoot = float.NaN;
        internal float m_Period;
        internal bool m_AutoKill = true;
        internal bool m_IsRelative;
        internal TweenCallback m_OnStart;
        internal TweenCallback m_OnUpdate;
        internal TweenCallback m_OnStepComplete;
        internal TweenCallback m_OnComplete;
        internal TweenCallback m_OnKill;

        internal float m_Duration;
        internal bool m_IsActive = true;
        internal bool m_IsPlaying = true;
        internal bool m_IsStarted;
        internal bool m_IsComplete;
        internal Sequence m_Parent;
        private float m_DelayElapsed;
        private float m_Position;
        private int m_CompletedLoops;

        internal bool IsRootAndActive => m_IsActive && m_Parent == null;

        /// <summary>Length inside a sequence: the delay plus every loop (an infinite loop counts once).</summary>
        internal float FullDuration => m_Delay + (m_Duration * Math.Max(1, m_Loops));

        internal abstract void Startup();

        /// <summary>Shows the tween at a position of one of its loops.</summary>
        internal abstract void RenderAt(int i_Loop, float i_Position, bool i_Callbacks);

        internal virtual void BeginNextLoop()
        {
        }

        internal virtual bool IsTargetGone()
        {
            return m_Target is UnityEngine.Object target && !target;
        }

        internal bool Matches(object i_TargetOrId)
        {
            if (i_TargetOrId == null)
            {
                return false;
            }

            return ReferenceEquals(m_Target, i_TargetOrId) || (m_Id != null && m_Id.Equals(i_TargetOrId));
        }

        internal static void Fire(TweenCallback i_Callback)
        {
            if (i_Callback != null)
            {
                try
                {
                    i_Callback();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }

        internal static void Fire(Action i_Callback)
        {
            try
            {
                i_Callback();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        /// <summary>A getter or setter threw (its object is gone): the tween is killed, as DOTween's safe mode does.</summary>
        internal void Fail(Exception i_Exception)
        {
            if (DOTween.m_UseSafeMode)
            {
                Debug.LogWarning("DOTween: a tween was killed because its target threw: " + i_Exception.Message);
            }
            else
            {
                Debug.LogException(i_Exception);
            }

            KillSilently();
        }

        internal void StartNow()
        {
            m_IsStarted = true;
            Startup();
            if (m_IsActive)
            {
                Fire(m_OnStart);
            }
        }

        /// <summary>Advances a root tween by i_Delta seconds: delay first, then loops, with their callbacks.</summary>
        internal void Advance(float i_Delta)
        {
            if (!m_IsStarted)
            {
                m_DelayElapsed += i_Delta;
                if (m_DelayElapsed < m_Delay)
                {
                    return;
                }

                i_Delta = m_DelayElapsed - m_Delay;
                StartNow();
            }

            float remaining = i_Delta;
            for (int guard = 0; guard < 100000; guard++)
            {
                if (!m_IsActive || !m_IsPlaying || m_IsComplete)
                {
                    return;
                }

                float target = m_Position + remaining;
                if (target < m_Duration)
                {
                    m_Position = target;
                    RenderAt(m_CompletedLoops, m_Position, true);
                    if (m_IsActive)
                    {
                        Fire(m_OnUpdate);
                    }

                    return;
                }

                remaining = target - m_Duration;
                m_Position = m_Duration;
                RenderAt(m_CompletedLoops, m_Position, true);
                if (!m_IsActive)
                {
                    return;
                }

                Fire(m_OnUpdate);
                m_CompletedLoops++;
                Fire(m_OnStepComplete);
                if (m_Loops >= 0 && m_CompletedLoops >= m_Loops)
                {
                    if (m_IsActive && !m_IsComplete)
                    {
                        m_IsComplete = true;
                        Fire(m_OnComplete);
                        if (m_AutoKill)
                        {
                            KillNow(false);
                        }
                    }

                    return;
                }

                m_Position = 0f;
                BeginNextLoop();
                if (m_Duration <= 0f)
                {
                    return;
                }
            }
        }

        /// <summary>Sends the tween to its end and calls OnStepComplete and OnComplete (no effect with infinite loops).</summary>
        internal void CompleteNow()
        {
            if (!m_IsActive || m_IsComplete || m_Loops < 0)
            {
                return;
            }

            if (!m_IsStarted)
            {
                StartNow();
                if (!m_IsActive)
                {
                    return;
                }
            }

            m_CompletedLoops = m_Loops - 1;
            m_Position = m_Duration;
            RenderAt(m_CompletedLoops, m_Position, false);
            m_CompletedLoops = m_Loops;
            m_IsComplete = true;
            Fire(m_OnStepComplete);
            Fire(m_OnComplete);
        }

        /// <summary>Kills the tween (completing it first when asked) and calls OnKill.</summary>
        internal void KillNow(bool i_Complete)
        {
            if (i_Complete)
            {
                CompleteNow();
            }

            if (m_IsActive)
            {
                KillSilently();
                Fire(m_OnKill);
            }
        }

        internal virtual void KillSilently()
        {
            m_IsActive = false;
        }

        /// <summary>Shows a tween nested in a sequence at i_Elapsed seconds from its start there (negative: before it).</summary>
        internal void GotoNested(float i_Elapsed)
        {
            float elapsed = i_Elapsed - m_Delay;
            int loops = Math.Max(1, m_Loops);
            if (m_Duration <= 0f)
            {
                RenderAt(loops - 1, elapsed < 0f ? -1f : 0f, true);
                return;
            }

            elapsed = Math.Max(0f, Math.Min(elapsed, m_Duration * loops));
            int loop = Math.Min(loops - 1, (int)Math.Floor(elapsed / m_Duration));
            RenderAt(loop, elapsed - (loop * m_Duration), true);
        }

        /// <summary>The eased fraction of a position in a loop (Yoyo loops play the odd loops backwards).</summary>
        internal float EasedFraction(int i_Loop, float i_Position, Ease i_DefaultEase)
        {
            float fraction = m_Duration > 0f ? i_Position / m_Duration : (i_Position >= 0f ? 1f : 0f);
            fraction = Math.Max(0f, Math.Min(1f, fraction));
            if (m_LoopType == LoopType.Yoyo && (i_Loop & 1) == 1)
            {
                fraction = 1f - fraction;
            }

            return Easing.Evaluate(m_Ease == Ease.Unset ? i_DefaultEase : m_Ease, fraction, m_Overshoot, m_Period);
        }
    }

    /// <summary>A tween of one value from its start (read when the tween starts) to its end.</summary>
    public class Tweener : Tween
    {
        internal Action m_Startup;
        internal Action<float> m_Apply;

        internal override void Startup()
        {
            try
            {
                m_Startup();
            }
            catch (Exception e)
            {
                Fail(e);
            }
        }

        internal override void RenderAt(int i_Loop, float i_Position, bool i_Callbacks)
        {
            if (!m_IsActive)
            {
                return;
            }

            try
            {
                m_Apply(EasedFraction(i_Loop, i_Position, Ease.OutQuad));
            }
            catch (Exception e)
            {
                Fail(e);
            }
        }

        /// <summary>A tween of a value type between its start and i_End (or start + i_End when relative).</summary>
        internal static Tweener Create<T>(DOGetter<T> i_Getter, DOSetter<T> i_Setter, T i_End, float i_Duration, Func<T, T, T> i_Add, Func<T, T, float, T> i_Lerp)
        {
            var tweener = new Tweener { m_Duration = Math.Max(0f, i_Duration) };
            T start = default(T);
            T end = i_End;
            tweener.m_Startup = () =>
            {
                start = i_Getter();
                end = tweener.m_IsRelative ? i_Add(start, i_End) : i_End;
            };
            tweener.m_Apply = i_Fraction => i_Setter(i_Lerp(start, end, i_Fraction));
            return tweener;
        }

        /// <summary>A tween of a Color's alpha only; the other channels are left as they are each frame.</summary>
        internal static Tweener CreateAlpha(DOGetter<Color> i_Getter, DOSetter<Color> i_Setter, float i_EndAlpha, float i_Duration, object i_Target)
        {
            var tweener = new Tweener { m_Duration = Math.Max(0f, i_Duration), m_Target = i_Target };
            float start = 0f;
            float end = i_EndAlpha;
            tweener.m_Startup = () =>
            {
                start = i_Getter().a;
                end = tweener.m_IsRelative ? start + i_EndAlpha : i_EndAlpha;
            };
            tweener.m_Apply = i_Fraction =>
            {
                Color color = i_Getter();
                color.a = start + ((end - start) * i_Fraction);
                i_Setter(color);
            };
            return tweener;
        }

        internal static Color AddColor(Color i_A, Color i_B)
        {
            return new Color(i_A.r + i_B.r, i_A.g + i_B.g, i_A.b + i_B.b, i_A.a + i_B.a);
        }

        internal static Color LerpColor(Color i_A, Color i_B, float i_Fraction)
        {
            return new Color(
                i_A.r + ((i_B.r - i_A.r) * i_Fraction),
                i_A.g + ((i_B.g - i_A.g) * i_Fraction),
                i_A.b + ((i_B.b - i_A.b) * i_Fraction),
                i_A.a + ((i_B.a - i_A.a) * i_Fraction));
        }

        internal static Vector3 AddVector(Vector3 i_A, Vector3 i_B)
        {
            return new Vector3(i_A.x + i_B.x, i_A.y + i_B.y, i_A.z + i_B.z);
        }

        internal static Vector3 LerpVector(Vector3 i_A, Vector3 i_B, float i_Fraction)
        {
            return new Vector3(
                i_A.x + ((i_B.x - i_A.x) * i_Fraction),
                i_A.y + ((i_B.y - i_A.y) * i_Fraction),
                i_A.z + ((i_B.z - i_A.z) * i_Fraction));
        }
    }

    /// <summary>
    /// A timeline of tweens, callbacks and intervals, played as one tween (its own ease, loops, delay and callbacks).
    /// </summary>
    public sealed class Sequence : Tween
    {
        private sealed class Item
        {
            public float Start;
            public Tween Tween;
            public TweenCallback Callback;
            public float LastKey = float.NaN;
        }

        private readonly List<Item> m_Items = new List<Item>();
        private float m_LastAddedStart;
        private float m_Timeline;
        private bool m_IsFresh = true;

        /// <summary>Adds a tween at the end of the sequence.</summary>
        public Sequence Append(Tween i_Tween)
        {
            return Insert(m_Duration, i_Tween);
        }

        /// <summary>Adds a tween at the start of the last added tween, callback or interval.</summary>
        public Sequence Join(Tween i_Tween)
        {
            return Insert(m_LastAddedStart, i_Tween);
        }

        /// <summary>Adds a tween at a time of the sequence.</summary>
        public Sequence Insert(float i_AtPosition, Tween i_Tween)
        {
            if (i_Tween == null || i_Tween.m_Parent != null || ReferenceEquals(i_Tween, this))
            {
                return this;
            }

            i_Tween.m_Parent = this;
            addItem(new Item { Start = i_AtPosition, Tween = i_Tween }, i_AtPosition + i_Tween.FullDuration);
            return this;
        }

        /// <summary>Adds a callback at the end of the sequence.</summary>
        public Sequence AppendCallback(TweenCallback i_Callback)
        {
            addItem(new Item { Start = m_Duration, Callback = i_Callback }, m_Duration);
            return this;
        }

        /// <summary>Adds an empty interval at the end of the sequence.</summary>
        public Sequence AppendInterval(float i_Interval)
        {
            m_LastAddedStart = m_Duration;
            m_Duration += Math.Max(0f, i_Interval);
            return this;
        }

        private void addItem(Item i_Item, float i_End)
        {
            m_Items.Add(i_Item);
            m_LastAddedStart = i_Item.Start;
            m_Duration = Math.Max(m_Duration, i_End);
        }

        internal override void Startup()
        {
            m_Timeline = 0f;
            m_IsFresh = true;
        }

        internal override bool IsTargetGone()
        {
            if (base.IsTargetGone())
            {
                return true;
            }

            foreach (Item item in m_Items)
            {
                if (item.Tween != null && item.Tween.m_IsActive && item.Tween.IsTargetGone())
                {
                    return true;
                }
            }

            return false;
        }

        internal override void KillSilently()
        {
            base.KillSilently();
            foreach (Item item in m_Items)
            {
                if (item.Tween != null)
                {
                    item.Tween.KillSilently();
                }
            }
        }

        internal override void RenderAt(int i_Loop, float i_Position, bool i_Callbacks)
        {
            float timeline = m_Duration * Math.Max(0f, Math.Min(1f, EasedFraction(i_Loop, i_Position, Ease.Linear)));
            renderTimeline(timeline, i_Callbacks);
        }

        /// <summary>A restarting loop puts the nested tweens back to their start, last first.</summary>
        internal override void BeginNextLoop()
        {
            if (m_LoopType == LoopType.Restart)
            {
                for (int i = m_Items.Count - 1; i >= 0; i--)
                {
                    Item item = m_Items[i];
                    if (item.Tween != null && item.Tween.m_IsActive && item.Tween.m_IsStarted && item.LastKey != -1f)
                    {
                        item.LastKey = -1f;
                        item.Tween.m_IsComplete = false;
                        item.Tween.GotoNested(-1f);
                    }
                }

                m_Timeline = 0f;
                m_IsFresh = true;
            }
        }

        private void renderTimeline(float i_Timeline, bool i_Callbacks)
        {
            float from = m_Timeline;
            bool isForward = i_Timeline >= from;
            bool isFresh = m_IsFresh;
            m_IsFresh = false;
            m_Timeline = i_Timeline;
            int count = m_Items.Count;
            for (int n = 0; n < count && m_IsActive; n++)
            {
                Item item = m_Items[isForward ? n : count - 1 - n];
                if (item.Callback != null)
                {
                    bool isPassed = isForward
                        ? (item.Start > from || (isFresh && item.Start >= from)) && item.Start <= i_Timeline
                        : item.Start >= i_Timeline && item.Start < from;
                    if (i_Callbacks && isPassed)
                    {
                        Fire(item.Callback);
                    }

                    continue;
                }

                renderNested(item, i_Timeline - item.Start, isForward);
            }
        }

        private static void renderNested(Item i_Item, float i_Elapsed, bool i_IsForward)
        {
            Tween tween = i_Item.Tween;
            if (!tween.m_IsActive)
            {
                return;
            }

            float full = tween.FullDuration;
            float key = i_Elapsed < 0f ? -1f : Math.Min(i_Elapsed, full);
            if (!tween.m_IsStarted)
            {
                if (i_Elapsed < 0f)
                {
                    return;
                }

                tween.StartNow();
            }
            else if (key == i_Item.LastKey)
            {
                return;
            }

            i_Item.LastKey = key;
            tween.GotoNested(i_Elapsed);
            Fire(tween.m_OnUpdate);
            if (i_IsForward && key >= full && !tween.m_IsComplete)
            {
                tween.m_IsComplete = true;
                Fire(tween.m_OnComplete);
            }
            else if (key < full)
            {
                tween.m_IsComplete = false;
            }
        }
    }

    /// <summary>The easing curves, on a normalized time 0..1.</summary>
    internal static class Easing
    {
        private const float k_BackOvershoot = 1.70158f;

        internal static float Evaluate(Ease i_Ease, float i_T, float i_Overshoot, float i_Period)
        {
            float t = i_T;
            float back = float.IsNaN(i_Overshoot) ? k_BackOvershoot : i_Overshoot;
            float amplitude = float.IsNaN(i_Overshoot) ? 1f : i_Overshoot;
            switch (i_Ease)
            {
                case Ease.Linear: return t;
                case Ease.InSine: return 1f - (float)Math.Cos(t * Math.PI / 2);
                case Ease.OutSine: return (float)Math.Sin(t * Math.PI / 2);
                case Ease.InOutSine: return -((float)Math.Cos(Math.PI * t) - 1f) / 2f;
                case Ease.InQuad: return t * t;
                case Ease.OutQuad: return 1f - ((1f - t) * (1f - t));
                case Ease.InOutQuad: return inOutPower(t, 2);
                case Ease.InCubic: return t * t * t;
                case Ease.OutCubic: return 1f - (float)Math.Pow(1f - t, 3);
                case Ease.InOutCubic: return inOutPower(t, 3);
                case Ease.InQuart: return (float)Math.Pow(t, 4);
                case Ease.OutQuart: return 1f - (float)Math.Pow(1f - t, 4);
                case Ease.InOutQuart: return inOutPower(t, 4);
                case Ease.InQuint: return (float)Math.Pow(t, 5);
                case Ease.OutQuint: return 1f - (float)Math.Pow(1f - t, 5);
                case Ease.InOutQuint: return inOutPower(t, 5);
                case Ease.InExpo: return t <= 0f ? 0f : (float)Math.Pow(2, (10 * t) - 10);
                case Ease.OutExpo: return t >= 1f ? 1f : 1f - (float)Math.Pow(2, -10 * t);
                case Ease.InOutExpo:
                    if (t <= 0f || t >= 1f)
                    {
                        return t <= 0f ? 0f : 1f;
                    }

                    return t < 0.5f ? (float)Math.Pow(2, (20 * t) - 10) / 2f : (2f - (float)Math.Pow(2, (-20 * t) + 10)) / 2f;
                case Ease.InCirc: return 1f - (float)Math.Sqrt(1f - (t * t));
                case Ease.OutCirc: return (float)Math.Sqrt(1f - ((t - 1f) * (t - 1f)));
                case Ease.InOutCirc:
                    return t < 0.5f
                        ? (1f - (float)Math.Sqrt(1f - (4f * t * t))) / 2f
                        : ((float)Math.Sqrt(1f - (float)Math.Pow((-2f * t) + 2f, 2)) + 1f) / 2f;
                case Ease.InElastic: return 1f - elasticOut(1f - t, amplitude, i_Period);
                case Ease.OutElastic: return elasticOut(t, amplitude, i_Period);
                case Ease.InOutElastic:
                    return t < 0.5f
                        ? (1f - elasticOut(1f - (2f * t), amplitude, i_Period)) / 2f
                        : (1f + elasticOut((2f * t) - 1f, amplitude, i_Period)) / 2f;
                case Ease.InBack: return (t * t) * (((back + 1f) * t) - back);
                case Ease.OutBack:
                    {
                        float u = t - 1f;
                        return 1f + ((u * u) * (((back + 1f) * u) + back));
                    }

                case Ease.InOutBack:
                    {
                        float s = back * 1.525f;
                        return t < 0.5f
                            ? ((2f * t) * (2f * t) * (((s + 1f) * 2f * t) - s)) / 2f
                            : ((((2f * t) - 2f) * ((2f * t) - 2f) * (((s + 1f) * ((t * 2f) - 2f)) + s)) + 2f) / 2f;
                    }

                case Ease.InBounce: return 1f - bounceOut(1f - t);
                case Ease.OutBounce: return bounceOut(t);
                case Ease.InOutBounce: return t < 0.5f ? (1f - bounceOut(1f - (2f * t))) / 2f : (1f + bounceOut((2f * t) - 1f)) / 2f;
                default: return 1f - ((1f - t) * (1f - t));
            }
        }

        private static float inOutPower(float i_T, int i_Power)
        {
            return i_T < 0.5f
                ? (float)Math.Pow(2, i_Power - 1) * (float)Math.Pow(i_T, i_Power)
                : 1f - ((float)Math.Pow((-2f * i_T) + 2f, i_Power) / 2f);
        }

        /// <summary>Decaying sine that settles on 1; the period is in units of the tween's duration (0 = 0.3).</summary>
        private static float elasticOut(float i_T, float i_Amplitude, float i_Period)
        {
            if (i_T <= 0f || i_T >= 1f)
            {
                return i_T <= 0f ? 0f : 1f;
            }

            float period = i_Period > 0f ? i_Period : 0.3f;
            float amplitude = i_Amplitude;
            float shift;
            if (amplitude < 1f)
            {
                amplitude = 1f;
                shift = period / 4f;
            }
            else
            {
                shift = period / (2f * (float)Math.PI) * (float)Math.Asin(1f / amplitude);
            }

            return (amplitude * (float)Math.Pow(2, -10 * i_T) * (float)Math.Sin((i_T - shift) * (2 * Math.PI) / period)) + 1f;
        }

        private static float bounceOut(float i_T)
        {
            const float n = 7.5625f;
            const float d = 2.75f;
            if (i_T < 1f / d)
            {
                return n * i_T * i_T;
            }

            if (i_T < 2f / d)
            {
                i_T -= 1.5f / d;
                return (n * i_T * i_T) + 0.75f;
            }

            if (i_T < 2.5f / d)
            {
                i_T -= 2.25f / d;
                return (n * i_T * i_T) + 0.9375f;
            }

            i_T -= 2.625f / d;
            return (n * i_T * i_T) + 0.984375f;
        }
    }
}
