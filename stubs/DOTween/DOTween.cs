// Replacement of DOTween: small, linear tweens for the calls that Basics.cs and Sequences.cs make,
// advanced each frame by a behaviour that it adds to the engine stand-in.
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// How a looping tween plays its next loop.
    /// </summary>
    public enum LoopType
    {
        Restart,
        Yoyo
    }

    /// <summary>
    /// Which messages DOTween logs.
    /// </summary>
    public enum LogBehaviour
    {
        Default,
        Verbose,
        ErrorsOnly
    }

    /// <summary>
    /// Something that plays over time: a tweener or a sequence.
    /// </summary>
    public abstract class Tween
    {
        protected float _duration;
        protected bool _relative;
        internal bool _started;
        private int _loops = 1;
        private LoopType _loopType;
        private float _elapsed = -1;

        /// <summary>
        /// Makes the end value an offset from the start value.
        /// </summary>
        public Tween SetRelative()
        {
            _relative = true;
            return this;
        }

        /// <summary>
        /// Plays the tween that many times, -1 for ever.
        /// </summary>
        public Tween SetLoops(int pLoops, LoopType pLoopType = LoopType.Restart)
        {
            _loops = pLoops;
            _loopType = pLoopType;
            return this;
        }

        /// <summary>
        /// The length of one loop in seconds.
        /// </summary>
        public float Duration()
        {
            return _duration;
        }

        /// <summary>
        /// Starts the tween at its first call, then moves it on by the seconds; false once complete.
        /// </summary>
        internal bool Advance(float pSeconds)
        {
            _elapsed = _elapsed < 0 ? 0 : _elapsed + pSeconds;
            float total = _loops < 0 ? float.PositiveInfinity : _duration * _loops;
            bool complete = _elapsed >= total;
            int loop = complete ? _loops - 1 : _duration > 0 ? (int)(_elapsed / _duration) : 0;
            float time = complete ? _duration : _elapsed - loop * _duration;
            Goto(_loopType == LoopType.Yoyo && loop % 2 == 1 ? _duration - time : time);
            return !complete;
        }

        /// <summary>
        /// Sets the values to those at that time of one loop.
        /// </summary>
        internal abstract void Goto(float pTime);
    }

    /// <summary>
    /// Moves a value from where it starts to the end value.
    /// </summary>
    public class Tweener : Tween
    {
        private readonly Func<Vector3> _getter;
        private readonly Action<Vector3> _setter;
        private readonly Vector3 _endValue;
        private Vector3 _from;
        private Vector3 _to;

        internal Tweener(Func<Vector3> pGetter, Action<Vector3> pSetter, Vector3 pEndValue, float pDuration)
        {
            _getter = pGetter;
            _setter = pSetter;
            _endValue = pEndValue;
            _duration = pDuration;
        }

        internal override void Goto(float pTime)
        {
            if (!_started)
            {
                _started = true;
                _from = _getter();
                _to = _relative ? _from + _endValue : _endValue;
            }
            _setter(Vector3.Lerp(_from, _to, _duration > 0 ? pTime / _duration : 1));
        }
    }

    /// <summary>
    /// Tweens on one timeline, played and looped as a whole.
    /// </summary>
    public class Sequence : Tween
    {
        private readonly List<(float At, Tween Tween)> _tweens = new List<(float, Tween)>();
        private float _lastAppended;

        /// <summary>
        /// Adds the tween at the end of the timeline.
        /// </summary>
        public Sequence Append(Tween pTween)
        {
            _lastAppended = _duration;
            return Insert(_duration, pTween);
        }

        /// <summary>
        /// Adds the tween beside the last appended one.
        /// </summary>
        public Sequence Join(Tween pTween)
        {
            return Insert(_lastAppended, pTween);
        }

        /// <summary>
        /// Adds the tween at that time of the timeline.
        /// </summary>
        public Sequence Insert(float pAtPosition, Tween pTween)
        {
            DOTween.Tweens.Remove(pTween);
            _tweens.Add((pAtPosition, pTween));
            _duration = Math.Max(_duration, pAtPosition + pTween.Duration());
            return this;
        }

        internal override void Goto(float pTime)
        {
            foreach ((float at, Tween tween) in _tweens)
            {
                if (pTime >= at || tween._started)
                {
                    tween.Goto(Math.Clamp(pTime - at, 0, tween.Duration()));
                }
            }
        }
    }

    /// <summary>
    /// Creates tweens and plays them.
    /// </summary>
    public static class DOTween
    {
        private static TweenDriver _driver;

        /// <summary>
        /// The tweens playing, held by the driver that advances them.
        /// </summary>
        internal static List<Tween> Tweens
        {
            get
            {
                if (_driver == null)
                {
                    _driver = new GameObject("[DOTween]").AddComponent<TweenDriver>();
                }
                return _driver._tweens;
            }
        }

        /// <summary>
        /// Readies DOTween; the settings change nothing here.
        /// </summary>
        public static void Init(bool? pRecycleAllByDefault = null, bool? pUseSafeMode = null, LogBehaviour? pLogBehaviour = null)
        {
            _ = Tweens;
        }

        /// <summary>
        /// Tweens the value that the getter reads and the setter writes.
        /// </summary>
        public static Tweener To(Func<Vector3> pGetter, Action<Vector3> pSetter, Vector3 pEndValue, float pDuration)
        {
            Tweener tweener = new Tweener(pGetter, pSetter, pEndValue, pDuration);
            Tweens.Add(tweener);
            return tweener;
        }

        /// <summary>
        /// An empty sequence.
        /// </summary>
        public static Sequence Sequence()
        {
            Sequence sequence = new Sequence();
            Tweens.Add(sequence);
            return sequence;
        }
    }

    /// <summary>
    /// Advances the tweens each frame; kept across scene loads.
    /// </summary>
    internal class TweenDriver : MonoBehaviour
    {
        internal readonly List<Tween> _tweens = new List<Tween>();

        private void Awake()
        {
            DontDestroyOnLoad(gameObject);
        }

        private void Update()
        {
            foreach (Tween tween in _tweens.ToList())
            {
                if (!tween.Advance(Time.deltaTime))
                {
                    _tweens.Remove(tween);
                }
            }
        }
    }

    /// <summary>
    /// Tween shortcuts on transforms.
    /// </summary>
    public static class ShortcutExtensions
    {
        /// <summary>
        /// Moves the position.
        /// </summary>
        public static Tweener DOMove(this Transform pTarget, Vector3 pEndValue, float pDuration)
        {
            return DOTween.To(() => pTarget.position, v => pTarget.position = v, pEndValue, pDuration);
        }

        /// <summary>
        /// Moves the position's x.
        /// </summary>
        public static Tweener DOMoveX(this Transform pTarget, float pEndValue, float pDuration)
        {
            return DOTween.To(() => pTarget.position, v => pTarget.position = new Vector3(v.x, pTarget.position.y, pTarget.position.z), new Vector3(pEndValue, 0, 0), pDuration);
        }

        /// <summary>
        /// Moves the position's y.
        /// </summary>
        public static Tweener DOMoveY(this Transform pTarget, float pEndValue, float pDuration)
        {
            return DOTween.To(() => pTarget.position, v => pTarget.position = new Vector3(pTarget.position.x, v.y, pTarget.position.z), new Vector3(0, pEndValue, 0), pDuration);
        }

        /// <summary>
        /// Turns to the euler angles.
        /// </summary>
        public static Tweener DORotate(this Transform pTarget, Vector3 pEndValue, float pDuration)
        {
            return DOTween.To(() => pTarget.eulerAngles, v => pTarget.eulerAngles = v, pEndValue, pDuration);
        }

        /// <summary>
        /// Scales y.
        /// </summary>
        public static Tweener DOScaleY(this Transform pTarget, float pEndValue, float pDuration)
        {
            return DOTween.To(() => pTarget.localScale, v => pTarget.localScale = new Vector3(pTarget.localScale.x, v.y, pTarget.localScale.z), new Vector3(0, pEndValue, 0), pDuration);
        }
    }
}
