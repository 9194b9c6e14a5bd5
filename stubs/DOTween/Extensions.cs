// Stand-in for DOTween's extension methods (DG.Tweening), which are not available here: the tween settings and
// controls chained by the game, and the shortcuts it calls on Transform, Camera, Material, Image and Text.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    /// <summary>Fluent settings of a tween; each returns the tween itself.</summary>
    public static class TweenSettingsExtensions
    {
        /// <summary>Sets the easing curve (Back/Elastic use their default overshoot/amplitude).</summary>
        public static T SetEase<T>(this T i_Tween, Ease i_Ease) where T : Tween
        {
            i_Tween.m_Ease = i_Ease;
            i_Tween.m_Overshoot = float.NaN;
            i_Tween.m_Period = 0f;
            return i_Tween;
        }

        /// <summary>Sets the easing curve with the Back overshoot / Elastic amplitude and the Elastic period.</summary>
        public static T SetEase<T>(this T i_Tween, Ease i_Ease, float i_Overshoot, float i_Period) where T : Tween
        {
            i_Tween.m_Ease = i_Ease;
            i_Tween.m_Overshoot = i_Overshoot;
            i_Tween.m_Period = i_Period;
            return i_Tween;
        }

        /// <summary>Waits this many seconds before the first loop.</summary>
        public static T SetDelay<T>(this T i_Tween, float i_Delay) where T : Tween
        {
            i_Tween.m_Delay = Math.Max(0f, i_Delay);
            return i_Tween;
        }

        /// <summary>Plays this many loops (-1: forever).</summary>
        public static T SetLoops<T>(this T i_Tween, int i_Loops) where T : Tween
        {
            i_Tween.m_Loops = i_Loops < 0 ? -1 : Math.Max(1, i_Loops);
            return i_Tween;
        }

        /// <summary>Plays this many loops (-1: forever) of the given type.</summary>
        public static T SetLoops<T>(this T i_Tween, int i_Loops, LoopType i_LoopType) where T : Tween
        {
            i_Tween.m_LoopType = i_LoopType;
            return i_Tween.SetLoops(i_Loops);
        }

        /// <summary>Makes the end value relative to the start value (read when the tween starts).</summary>
        public static T SetRelative<T>(this T i_Tween, bool i_IsRelative = true) where T : Tween
        {
            i_Tween.m_IsRelative = i_IsRelative;
            return i_Tween;
        }

        /// <summary>Sets the id used by DOTween.Kill/Play/Pause and KillAll's exclusions.</summary>
        public static T SetId<T>(this T i_Tween, object i_Id) where T : Tween
        {
            i_Tween.m_Id = i_Id;
            return i_Tween;
        }

        /// <summary>With true the tween runs on unscaled time (ignores Time.timeScale).</summary>
        public static T SetUpdate<T>(this T i_Tween, bool isIndependentUpdate) where T : Tween
        {
            i_Tween.m_IsIndependentUpdate = isIndependentUpdate;
            return i_Tween;
        }

        /// <summary>With false the tween stays alive (IsActive) once complete.</summary>
        public static T SetAutoKill<T>(this T i_Tween, bool i_AutoKillOnCompletion) where T : Tween
        {
            i_Tween.m_AutoKill = i_AutoKillOnCompletion;
            return i_Tween;
        }

        /// <summary>Kept for the callers; tweens are not pooled here.</summary>
        public static T SetRecyclable<T>(this T i_Tween, bool i_Recyclable) where T : Tween
        {
            return i_Tween;
        }

        /// <summary>Called when the tween starts (after its delay).</summary>
        public static T OnStart<T>(this T i_Tween, TweenCallback i_Action) where T : Tween
        {
            i_Tween.m_OnStart = i_Action;
            return i_Tween;
        }

        /// <summary>Called each frame the tween moves.</summary>
        public static T OnUpdate<T>(this T i_Tween, TweenCallback i_Action) where T : Tween
        {
            i_Tween.m_OnUpdate = i_Action;
            return i_Tween;
        }

        /// <summary>Called at the end of each loop.</summary>
        public static T OnStepComplete<T>(this T i_Tween, TweenCallback i_Action) where T : Tween
        {
            i_Tween.m_OnStepComplete = i_Action;
            return i_Tween;
        }

        /// <summary>Called when the last loop ends.</summary>
        public static T OnComplete<T>(this T i_Tween, TweenCallback i_Action) where T : Tween
        {
            i_Tween.m_OnComplete = i_Action;
            return i_Tween;
        }

        /// <summary>Called when the tween is killed (also after completing when it auto-kills).</summary>
        public static T OnKill<T>(this T i_Tween, TweenCallback i_Action) where T : Tween
        {
            i_Tween.m_OnKill = i_Action;
            return i_Tween;
        }
    }

    /// <summary>Controls of a single tween.</summary>
    public static class TweenExtensions
    {
        /// <summary>Plays (resumes) the tween.</summary>
        public static T Play<T>(this T i_Tween) where T : Tween
        {
            if (i_Tween != null)
            {
                i_Tween.m_IsPlaying = true;
            }

            return i_Tween;
        }

        /// <summary>Pauses the tween.</summary>
        public static T Pause<T>(this T i_Tween) where T : Tween
        {
            if (i_Tween != null)
            {
                i_Tween.m_IsPlaying = false;
            }

            return i_Tween;
        }

        /// <summary>Kills the tween, completing it first when asked (OnComplete then OnKill).</summary>
        public static void Kill(this Tween i_Tween, bool i_Complete = false)
        {
            if (i_Tween != null)
            {
                i_Tween.KillNow(i_Complete);
            }
        }

        /// <summary>True while the tween exists (not killed); false for null.</summary>
        public static bool IsActive(this Tween i_Tween)
        {
            return i_Tween != null && i_Tween.m_IsActive;
        }
    }

    /// <summary>Shortcuts on engine objects; the object is the tween's target (DOKill/DOPause/DOPlay find it).</summary>
    public static class ShortcutExtensions
    {
        /// <summary>Moves the world position to i_EndValue.</summary>
        public static Tweener DOMove(this Transform i_Transform, Vector3 i_EndValue, float i_Duration)
        {
            return vector(() => i_Transform.position, v => i_Transform.position = v, i_EndValue, i_Duration, i_Transform);
        }

        /// <summary>Moves the world Y to i_EndValue.</summary>
        public static Tweener DOMoveY(this Transform i_Transform, float i_EndValue, float i_Duration)
        {
            return number(() => i_Transform.position.y, y =>
            {
                Vector3 position = i_Transform.position;
                position.y = y;
                i_Transform.position = position;
            }, i_EndValue, i_Duration, i_Transform);
        }

        /// <summary>Moves the local position to i_EndValue.</summary>
        public static Tweener DOLocalMove(this Transform i_Transform, Vector3 i_EndValue, float i_Duration)
        {
            return vector(() => i_Transform.localPosition, v => i_Transform.localPosition = v, i_EndValue, i_Duration, i_Transform);
        }

        /// <summary>Moves the local X to i_EndValue.</summary>
        public static Tweener DOLocalMoveX(this Transform i_Transform, float i_EndValue, float i_Duration)
        {
            return number(() => i_Transform.localPosition.x, x =>
            {
                Vector3 position = i_Transform.localPosition;
                position.x = x;
                i_Transform.localPosition = position;
            }, i_EndValue, i_Duration, i_Transform);
        }

        /// <summary>Moves the local Y to i_EndValue.</summary>
        public static Tweener DOLocalMoveY(this Transform i_Transform, float i_EndValue, float i_Duration)
        {
            return number(() => i_Transform.localPosition.y, y =>
            {
                Vector3 position = i_Transform.localPosition;
                position.y = y;
                i_Transform.localPosition = position;
            }, i_EndValue, i_Duration, i_Transform);
        }

        /// <summary>Scales uniformly to i_EndValue on every axis.</summary>
        public static Tweener DOScale(this Transform i_Transform, float i_EndValue, float i_Duration)
        {
            return i_Transform.DOScale(new Vector3(i_EndValue, i_EndValue, i_EndValue), i_Duration);
        }

        /// <summary>Scales to i_EndValue.</summary>
        public static Tweener DOScale(this Transform i_Transform, Vector3 i_EndValue, float i_Duration)
        {
            return vector(() => i_Transform.localScale, v => i_Transform.localScale = v, i_EndValue, i_Duration, i_Transform);
        }

        /// <summary>Rotates to the euler angles i_EndValue, each axis the shortest way.</summary>
        public static Tweener DORotate(this Transform i_Transform, Vector3 i_EndValue, float i_Duration)
        {
            var tweener = new Tweener { m_Duration = Math.Max(0f, i_Duration), m_Target = i_Transform };
            Vector3 start = Vector3.zero;
            Vector3 change = Vector3.zero;
            tweener.m_Startup = () =>
            {
                start = i_Transform.eulerAngles;
                Vector3 end = tweener.m_IsRelative ? Tweener.AddVector(start, i_EndValue) : i_EndValue;
                change = tweener.m_IsRelative ? i_EndValue : new Vector3(shortest(end.x - start.x), shortest(end.y - start.y), shortest(end.z - start.z));
            };
            tweener.m_Apply = i_Fraction => i_Transform.eulerAngles = Tweener.AddVector(start, new Vector3(change.x * i_Fraction, change.y * i_Fraction, change.z * i_Fraction));
            return DOTween.Register(tweener);
        }

        /// <summary>Pauses the tweens whose target is this transform.</summary>
        public static int DOPause(this Transform i_Transform)
        {
            return DOTween.Pause(i_Transform);
        }

        /// <summary>Kills the tweens whose target is this transform.</summary>
        public static int DOKill(this Transform i_Transform, bool i_Complete = false)
        {
            return DOTween.Kill(i_Transform, i_Complete);
        }

        /// <summary>
        /// Shakes the camera's local position (x and y) around where it is: i_Vibrato moves a second, each in a
        /// direction turned about half a turn (± i_Randomness degrees) from the last, shrinking to nothing, so it
        /// ends back at its start.
        /// </summary>
        public static Tweener DOShakePosition(this Camera i_Camera, float duration, float strength, int vibrato, float randomness)
        {
            Transform transform = i_Camera.transform;
            var tweener = new Tweener { m_Duration = Math.Max(0f, duration), m_Target = i_Camera, m_Ease = Ease.Linear };
            Vector3 start = Vector3.zero;
            Vector3[] points = null;
            tweener.m_Startup = () =>
            {
                start = transform.localPosition;
                int count = Math.Max(2, (int)Math.Round(vibrato * duration));
                points = new Vector3[count + 1];
                float angle = UnityEngine.Random.Range(0f, 360f);
                for (int i = 1; i < count; i++)
                {
                    float length = strength * (1f - ((float)i / count));
                    double radians = angle * Math.PI / 180.0;
                    points[i] = new Vector3((float)Math.Cos(radians) * length, (float)Math.Sin(radians) * length, 0f);
                    angle += 180f + UnityEngine.Random.Range(-randomness, randomness) / 2f;
                }
            };
            tweener.m_Apply = i_Fraction =>
            {
                int last = points.Length - 1;
                float at = Math.Max(0f, Math.Min(1f, i_Fraction)) * last;
                int index = Math.Min(last - 1, (int)Math.Floor(at));
                Vector3 offset = Tweener.LerpVector(points[index], points[index + 1], at - index);
                transform.localPosition = Tweener.AddVector(start, offset);
            };
            return DOTween.Register(tweener);
        }

        /// <summary>Fades the material colour's alpha to i_EndValue.</summary>
        public static Tweener DOFade(this Material i_Material, float i_EndValue, float i_Duration)
        {
            return DOTween.Register(Tweener.CreateAlpha(() => i_Material.color, c => i_Material.color = c, i_EndValue, i_Duration, i_Material));
        }

        /// <summary>Tweens the material's colour to i_EndValue.</summary>
        public static Tweener DOColor(this Material i_Material, Color i_EndValue, float i_Duration)
        {
            Tweener tweener = Tweener.Create(() => i_Material.color, c => i_Material.color = c, i_EndValue, i_Duration, Tweener.AddColor, Tweener.LerpColor);
            tweener.m_Target = i_Material;
            return DOTween.Register(tweener);
        }

        /// <summary>Pauses the tweens whose target is this material.</summary>
        public static int DOPause(this Material i_Material)
        {
            return DOTween.Pause(i_Material);
        }

        /// <summary>Plays (resumes) the tweens whose target is this material.</summary>
        public static int DOPlay(this Material i_Material)
        {
            return DOTween.Play(i_Material);
        }

        /// <summary>Fades the image's alpha to i_EndValue.</summary>
        public static Tweener DOFade(this Image i_Image, float i_EndValue, float i_Duration)
        {
            return DOTween.Register(Tweener.CreateAlpha(() => i_Image.color, c => i_Image.color = c, i_EndValue, i_Duration, i_Image));
        }

        /// <summary>Tweens the image's colour to i_EndValue.</summary>
        public static Tweener DOColor(this Image i_Image, Color i_EndValue, float i_Duration)
        {
            Tweener tweener = Tweener.Create(() => i_Image.color, c => i_Image.color = c, i_EndValue, i_Duration, Tweener.AddColor, Tweener.LerpColor);
            tweener.m_Target = i_Image;
            return DOTween.Register(tweener);
        }

        /// <summary>Tweens the image's fillAmount to i_EndValue (0..1).</summary>
        public static Tweener DOFillAmount(this Image i_Image, float i_EndValue, float i_Duration)
        {
            float end = Math.Max(0f, Math.Min(1f, i_EndValue));
            return number(() => i_Image.fillAmount, f => i_Image.fillAmount = f, end, i_Duration, i_Image);
        }

        /// <summary>Kills the tweens whose target is this image.</summary>
        public static int DOKill(this Image i_Image, bool i_Complete = false)
        {
            return DOTween.Kill(i_Image, i_Complete);
        }

        /// <summary>Fades the text's alpha to i_EndValue.</summary>
        public static Tweener DOFade(this Text i_Text, float i_EndValue, float i_Duration)
        {
            return DOTween.Register(Tweener.CreateAlpha(() => i_Text.color, c => i_Text.color = c, i_EndValue, i_Duration, i_Text));
        }

        /// <summary>
        /// Types i_EndValue over the text it starts from, one character after the other, reaching i_EndValue at the end.
        /// </summary>
        public static Tweener DOText(this Text i_Text, string i_EndValue, float i_Duration)
        {
            string end = i_EndValue ?? string.Empty;
            var tweener = new Tweener { m_Duration = Math.Max(0f, i_Duration), m_Target = i_Text };
            string start = string.Empty;
            tweener.m_Startup = () => start = i_Text.text ?? string.Empty;
            tweener.m_Apply = i_Fraction =>
            {
                if (i_Fraction >= 1f)
                {
                    i_Text.text = end;
                    return;
                }

                int typed = Math.Max(0, Math.Min(end.Length, (int)Math.Round(end.Length * i_Fraction)));
                i_Text.text = end.Substring(0, typed) + (typed < start.Length ? start.Substring(typed) : string.Empty);
            };
            return DOTween.Register(tweener);
        }

        private static Tweener number(DOGetter<float> i_Getter, DOSetter<float> i_Setter, float i_End, float i_Duration, object i_Target)
        {
            Tweener tweener = Tweener.Create(i_Getter, i_Setter, i_End, i_Duration, (a, b) => a + b, (a, b, f) => a + ((b - a) * f));
            tweener.m_Target = i_Target;
            return DOTween.Register(tweener);
        }

        private static Tweener vector(DOGetter<Vector3> i_Getter, DOSetter<Vector3> i_Setter, Vector3 i_End, float i_Duration, object i_Target)
        {
            Tweener tweener = Tweener.Create(i_Getter, i_Setter, i_End, i_Duration, Tweener.AddVector, Tweener.LerpVector);
            tweener.m_Target = i_Target;
            return DOTween.Register(tweener);
        }

        /// <summary>An angle difference brought to -180..180.</summary>
        private static float shortest(float i_Degrees)
        {
            return i_Degrees - (360f * (float)Math.Floor((i_Degrees + 180f) / 360f));
        }
    }
}
