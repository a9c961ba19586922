/*
 * Animates a prize wheel, a roulette ball or a set of slot reels through a timed spin, then lands
 * it on a result that other code supplies partway through. StartSpin resets state and starts the
 * PreSpinWheel coroutine. Its first phase turns every part toward a provisional stop until
 * Time_ResultGet. It then reads Result, converts it to target angles or offsets through
 * Static_ResultList, and eases each part onto its target until Time_Rotation. The last parts to
 * stop are highlighted, the listener and preview board are told, and for roulette an idle rotation
 * resumes. SetLastResult places the same parts directly at a given result with no animation.
 */
using Assets.scripts.Games;
using Static;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.scripts.Wheel
{
    /// <summary>
    /// The attribute guarantees an AudioSource on this object, so the GetComponent call in OnEnable
    /// has one to return.
    /// </summary>
    [RequireComponent(typeof(AudioSource))]
    public class SpinWheel : MonoBehaviour
    {
        /// <summary>
        /// Number of turns. For the wheel styles, OnEnable multiplies it by 360 into
        /// RotateTotalAngle, so 10 gives 3600 degrees. For the slot styles it multiplies
        /// SlotImageLength instead, so it sets how far each reel travels.
        /// </summary>
        [SerializeField] float NoOfRotation = 10;
        /// <summary>
        /// Total spin length in seconds, when the last part stops. OnEnable subtracts 2 and 4 from
        /// it to get the earlier stop times, so 7 gives 5 and 3.
        /// </summary>
        [SerializeField] float Time_Rotation = 7;
        /// <summary>
        /// Length of the first phase in seconds. Result is read once this much of timer has passed.
        /// </summary>
        [SerializeField] float Time_ResultGet = 5;

        /// <summary>
        /// Picks which objects move, which result and highlight rules apply, and how Result is
        /// split into characters for each wheel.
        /// </summary>
        public enum WheelStyle
        {
            SingleWheel,
            DoubleWheel,
            TripleWheel,
            RouletteWheel,
            IndividualSlot,
            SplitSlot
        }
        /// <summary>
        /// Maps elapsed time over a part's duration to the fraction of its total travel covered.
        /// Every part's angle or offset is its travel times this value.
        /// </summary>
        [SerializeField] AnimationCurve WheelAnimationCurve;
        /// <summary>
        /// Shapes the ball's height change over Time_Rotation; scaleOverTime evaluates it.
        /// </summary>
        [SerializeField] AnimationCurve RltBallAnimation;
        /// <summary>
        /// Passed to every Static_ResultList.GetWheelAngle lookup along with the result text.
        /// </summary>
        public GameType WheelType;
        /// <summary>
        /// StartSpin clears this. Other code must assign it before the first phase ends, or the
        /// spin reports no result.
        /// </summary>
        [HideInInspector] public string Result;
        public DateTime Drawtime;
        /// <summary>
        /// Passed to the preview board. For the slot styles it is also looked up to place the last
        /// reel.
        /// </summary>
        [HideInInspector] public string Multiply;
        /// <summary>
        /// Receives the pre-spin, no-result and result-spin events from PreSpinWheel; it is called
        /// without a null check.
        /// </summary>
        public GameEventHandler EventCompleteListener;
        /// <summary>
        /// Only the Double and Triple styles use these. Roulette turns this object's own transform
        /// as its second part.
        /// </summary>
        public Image SecondWheel, ThirdWheel;
        public WheelStyle wheelStyle;

        /// <summary>
        /// Stop times of the earlier parts, derived in OnEnable as Time_Rotation minus 2 and minus
        /// 4 seconds.
        /// </summary>
        float Time_Rotation_2nd;
        float Time_Rotation_3rd;
        /// <summary>
        /// Both spin loops run only while this is true. It is cleared when no Result arrives, which
        /// skips the second phase.
        /// </summary>
        bool _IsSpin;
        /// <summary>
        /// Target angle or offset from Static_ResultList for each part. These are read again when
        /// the stop targets are built.
        /// </summary>
        int _resultAngle;
        int _resultAngleSecond;
        int _resultAngleThird;
        /// <summary>
        /// Shared by both phases and not reset between them. The second phase carries on from about
        /// Time_ResultGet up to Time_Rotation.
        /// </summary>
        float timer;
        AudioSource audioSource;
        /// <summary>
        /// Optional. Each use checks it for null before hiding or showing a preview.
        /// </summary>
        [SerializeField] RoulettePreview RltPreviewBoard = null;
        [SerializeField] GameObject RouletteBall = null;
        /// <summary>
        /// When true, Update turns both the ball and this wheel every frame.
        /// </summary>
        bool RouletteRotateAlways = false;
        /// <summary>
        /// Amount taken off the ball's height by the end of a roulette spin.
        /// </summary>
        [SerializeField] float HeightReduceRltBall;
        /// <summary>
        /// SlotRotate2 and SlotRotateX may be left empty; the reel code checks each of them for
        /// null before moving it.
        /// </summary>
        [SerializeField] GameObject SlotRotate1 = null, SlotRotate2 = null, SlotRotateX = null;
        /// <summary>
        /// Unit of reel travel on local y. A reel moves NoOfRotation of these units in one spin.
        /// </summary>
        [SerializeField] int SlotImageLength;
        /// <summary>
        /// Taken from the AudioSource in OnEnable and played once at the start of each spin.
        /// </summary>
        AudioClip MainAudioClip = null;
        [SerializeField] AudioClip BallDropSound = null;

        [SerializeField] public Text ResultHighlight_T1, ResultHighlight_T2, ResultHighlight_T3;
        [SerializeField] public Image ResultHighlight_Bg1, ResultHighlight_Bg2, ResultHighlight_Bg3;
        /// <summary>
        /// Make sure each highlighter is filled only once per spin. HideSelectorAll clears them.
        /// </summary>
        bool bool_ShowHighlighter_1, bool_ShowHighlighter_2, bool_ShowHighlighter_3;
        /// <summary>
        /// Runs again on every enable, so the spin and shrink state and the derived angles are reset
        /// each time; the ball size is taken on the first enable only.
        /// </summary>
        void OnEnable()
        {
            // Unity stops coroutines when the object is disabled. A shrink cut off that way would
            // leave isScaling true and block every later shrink, so it is cleared here.
            _IsSpin = false;
            isScaling = false;
            audioSource = GetComponent<AudioSource>();
            MainAudioClip = audioSource.clip;
            // For example, 10 turns give 3600 degrees. Because that is a whole multiple of 360,
            // the landing angles below work out to the result angle.
            RotateTotalAngle = NoOfRotation * 360f;
            Time_Rotation_2nd = Time_Rotation - 2f;
            Time_Rotation_3rd = Time_Rotation - 4f;
            // The shrink changes the ball's sizeDelta. Reading it again on a later enable could
            // capture the reduced height, so zero is treated as "not yet taken".
            if (wheelStyle == WheelStyle.RouletteWheel && BallOriginalSize == Vector2.zero)
            {
                BallOriginalSize = RouletteBall.GetComponent<RectTransform>().sizeDelta;
            }

            HideSelectorAll();
        }
        private void Update()
        {
            // Idle rotation after a roulette result. The ball and the wheel each turn by the same
            // -50 degrees per second about their own z axis, scaled by deltaTime.
            if (RouletteRotateAlways)
            {
                RouletteBall.transform.Rotate(0, 0, -50 * Time.deltaTime, Space.Self);
                transform.Rotate(0, 0, -50 * Time.deltaTime, Space.Self);
            }
        }
        /// <summary>
        /// Entry point for a spin. timer and Result must be reset before the coroutine starts,
        /// because both loops and the no-result check read them.
        /// </summary>
        public void StartSpin()
        {
            timer = 0;
            _IsSpin = true;
            Result = string.Empty;
            if (wheelStyle == WheelStyle.RouletteWheel)
            {
                if (RltPreviewBoard != null)
                {
                    RltPreviewBoard.HidePreview();
                }
                // Stops the idle rotation so that Update does not fight the coroutine for the ball
                // and wheel angles.
                RouletteRotateAlways = false;
                RouletteBall.SetActive(true);
                // Puts the ball back to full size at once. scaleOverTime also starts from that
                // size, but it exits early if an earlier shrink is still running.
                RouletteBall.GetComponent<RectTransform>().sizeDelta = BallOriginalSize;
                // Shrinks only the height, by HeightReduceRltBall, over the full spin length.
                StartCoroutine(scaleOverTime(RouletteBall, BallOriginalSize - new Vector2(0, HeightReduceRltBall), Time_Rotation));
            }

            if (wheelStyle == WheelStyle.SplitSlot || wheelStyle == WheelStyle.IndividualSlot)
            {
                if (RltPreviewBoard != null)
                {
                    RltPreviewBoard.HidePreview();
                }
            }

            HideSelectorAll();
            // The animation runs as a coroutine, so StartSpin returns at once.
            StartCoroutine(PreSpinWheel());
        }
        /// <summary>
        /// Acts only in the roulette style. It hides the ball and preview board and stops the idle
        /// rotation.
        /// </summary>
        public void HideRouletteBall()
        {
            if (wheelStyle == WheelStyle.RouletteWheel)
            {
                if (RltPreviewBoard != null)
                {
                    RltPreviewBoard.HidePreview();
                }
                RouletteRotateAlways = false;
                RouletteBall.SetActive(false);
            }
        }
        bool isScaling = false;
        /// <summary>
        /// Changes a RectTransform's sizeDelta from BallOriginalSize to toScale over duration
        /// seconds. A call made while one is already running ends at once.
        /// </summary>
        IEnumerator scaleOverTime(GameObject objectToScale, Vector2 toScale, float duration)
        {
            if (isScaling)
                yield break;

            isScaling = true;
            float counter = 0;

            while (counter < duration)
            {
                counter += Time.deltaTime;
                // Interpolates from BallOriginalSize, not from the object's current size. On the
                // last frame counter/duration can go slightly past 1.
                objectToScale.GetComponent<RectTransform>().sizeDelta = Vector2.Lerp(BallOriginalSize, toScale, RltBallAnimation.Evaluate(counter / duration));
                yield return null;
            }

            isScaling = false;
        }

        /// <summary>
        /// Two-phase spin. Phase one runs toward a provisional stop until Time_ResultGet. Phase two
        /// bends each stop toward the result target until Time_Rotation.
        /// </summary>
        IEnumerator PreSpinWheel()
        {
            // Starts the spin sound at the beginning of the first phase.
            audioSource.PlayOneShot(MainAudioClip);

            var startAngle = 0f;
            var stopAngle = 0f;
            var StartAngleSecondWheel = 0f;
            var StopAngleSecondWheel = 0f;
            var StartAngleThirdWheel = 0f;
            var StopAngleThirdWheel = 0f;
            var stopAngle_Temp = 0f;
            var StopAngleSecondWheel_Temp = 0f;
            var StopAngleThirdWheel_Temp = 0f;


            // Records each part's current angle and a provisional travel. Start plus travel gives
            // an end angle that depends only on RotateTotalAngle.
            switch (wheelStyle)
            {
                case WheelStyle.SingleWheel:
                    startAngle = transform.eulerAngles.z;
                    // Example: a wheel at 30 degrees with RotateTotalAngle 3600 gets a travel of
                    // 3570, so it would stop at 3600.
                    stopAngle = RotateTotalAngle - startAngle;
                    break;
                case WheelStyle.DoubleWheel:
                    startAngle = transform.eulerAngles.z;
                    stopAngle = RotateTotalAngle - startAngle;
                    StartAngleSecondWheel = SecondWheel.transform.eulerAngles.z;
                    // The negative travel turns the second wheel the opposite way from the first.
                    StopAngleSecondWheel = -(RotateTotalAngle - StartAngleSecondWheel);
                    break;
                case WheelStyle.TripleWheel:
                    startAngle = transform.eulerAngles.z;
                    stopAngle = RotateTotalAngle - startAngle;
                    StartAngleSecondWheel = SecondWheel.transform.eulerAngles.z;
                    StopAngleSecondWheel = -(RotateTotalAngle - StartAngleSecondWheel);
                    StartAngleThirdWheel = ThirdWheel.transform.eulerAngles.z;
                    StopAngleThirdWheel = RotateTotalAngle - StartAngleThirdWheel;
                    break;
                case WheelStyle.RouletteWheel:
                    // Here the ball is the first part and this object's transform is the
                    // counter-rotating second part.
                    startAngle = RouletteBall.transform.eulerAngles.z;
                    stopAngle = RotateTotalAngle - startAngle;
                    StartAngleSecondWheel = transform.eulerAngles.z;
                    StopAngleSecondWheel = -(RotateTotalAngle - StartAngleSecondWheel);
                    break;
                case WheelStyle.IndividualSlot:
                case WheelStyle.SplitSlot:
                    // Each reel starts half of its total travel below zero. With SlotImageLength
                    // 100 and 10 turns, that is -500, and it travels 1000.
                    startAngle = (SlotImageLength * NoOfRotation / 2) * -1;
                    // All three reels share the same start and travel; only their stop times
                    // differ.
                    stopAngle = SlotImageLength * NoOfRotation;
                    StartAngleSecondWheel = startAngle;
                    StopAngleSecondWheel = stopAngle;
                    StartAngleThirdWheel = startAngle;
                    StopAngleThirdWheel = stopAngle;
                    // The reels are jumped to their start offset before any motion, so each spin
                    // starts from the same place.
                    SlotRotate1.transform.localPosition = new Vector2(SlotRotate1.transform.localPosition.x, startAngle);
                    if (SlotRotate2 != null)
                    {
                        SlotRotate2.transform.localPosition = new Vector2(SlotRotate2.transform.localPosition.x, StartAngleSecondWheel);
                    }
                    if (SlotRotateX != null)
                    {
                        SlotRotateX.transform.localPosition = new Vector2(SlotRotateX.transform.localPosition.x, StartAngleThirdWheel);
                    }

                    break;
                default:
                    break;
            }


            // First phase. Each part uses its own duration, so with the default times a part due
            // to stop at 7 seconds is only partway along its curve when this phase ends at 5.
            while (_IsSpin & timer < Time_ResultGet)
            {
                timer += Time.deltaTime;
                switch (wheelStyle)
                {
                    case WheelStyle.SingleWheel:
                        // Example: at timer 3.5 with Time_Rotation 7 the curve is read at 0.5, and
                        // that value scales the travel.
                        var angle = stopAngle * WheelAnimationCurve.Evaluate(timer / Time_Rotation);
                        transform.eulerAngles = new Vector3(0, 0, startAngle + angle);
                        break;
                    case WheelStyle.DoubleWheel:
                        // The outer wheel is timed against the shorter Time_Rotation_2nd, so it
                        // finishes before the second wheel.
                        var firstAngle = stopAngle * WheelAnimationCurve.Evaluate(timer / Time_Rotation_2nd);
                        transform.eulerAngles = new Vector3(0, 0, startAngle + firstAngle);
                        var secondAngle = StopAngleSecondWheel * WheelAnimationCurve.Evaluate(timer / Time_Rotation);
                        SecondWheel.transform.eulerAngles = new Vector3(0, 0, StartAngleSecondWheel + secondAngle);
                        break;
                    case WheelStyle.TripleWheel:
                        // The three wheels are timed against 3rd, 2nd and full durations, so they
                        // stop one after another from outer to inner.
                        var firstAngle2 = stopAngle * WheelAnimationCurve.Evaluate(timer / Time_Rotation_3rd);
                        transform.eulerAngles = new Vector3(0, 0, startAngle + firstAngle2);
                        var secondAngle2 = StopAngleSecondWheel * WheelAnimationCurve.Evaluate(timer / Time_Rotation_2nd);
                        SecondWheel.transform.eulerAngles = new Vector3(0, 0, StartAngleSecondWheel + secondAngle2);
                        var thirdAngle2 = StopAngleThirdWheel * WheelAnimationCurve.Evaluate(timer / Time_Rotation);
                        ThirdWheel.transform.eulerAngles = new Vector3(0, 0, StartAngleThirdWheel + thirdAngle2);
                        break;
                    case WheelStyle.RouletteWheel:
                        var firstAngle3 = stopAngle * WheelAnimationCurve.Evaluate(timer / Time_Rotation_2nd);
                        RouletteBall.transform.eulerAngles = new Vector3(RouletteBall.transform.eulerAngles.x, RouletteBall.transform.eulerAngles.y, startAngle + firstAngle3);
                        var secondAngle3 = StopAngleSecondWheel * WheelAnimationCurve.Evaluate(timer / Time_Rotation);
                        transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, StartAngleSecondWheel + secondAngle3);
                        break;
                    case WheelStyle.IndividualSlot:
                    case WheelStyle.SplitSlot:
                        // Reel one uses the shortest duration, then reel two, and reel X stops
                        // last at Time_Rotation.
                        var firstAngle4 = stopAngle * WheelAnimationCurve.Evaluate(timer / Time_Rotation_3rd);
                        SlotRotate1.transform.localPosition = new Vector2(SlotRotate1.transform.localPosition.x, startAngle + firstAngle4);
                        var secondAngle4 = StopAngleSecondWheel * WheelAnimationCurve.Evaluate(timer / Time_Rotation_2nd);
                        if (SlotRotate2 != null)
                        {
                            SlotRotate2.transform.localPosition = new Vector2(SlotRotate2.transform.localPosition.x, StartAngleSecondWheel + secondAngle4);
                        }
                        var thirdAngle4 = StopAngleThirdWheel * WheelAnimationCurve.Evaluate(timer / Time_Rotation);
                        if (SlotRotateX != null)
                        {
                            SlotRotateX.transform.localPosition = new Vector2(SlotRotateX.transform.localPosition.x, StartAngleThirdWheel + thirdAngle4);
                        }
                        break;
                }
                // Yielding any ordinary value waits one frame, the same as yielding null.
                yield return 0;
            }


            // This event fires whether or not a result arrived.
            EventCompleteListener.Event_OnPreSpinCompleted();
            if (string.IsNullOrEmpty(Result))
            {
                // With _IsSpin false the second loop is skipped, so control goes straight to the
                // completion steps below.
                _IsSpin = false;
                EventCompleteListener.Event_OnNoResultFoundError();
            }
            else
            {
                // Splits Result into one text per part and looks up its target. A Result shorter
                // than a case's Substring range throws here.
                switch (wheelStyle)
                {
                    case WheelStyle.SingleWheel:
                        _resultAngle = Static_ResultList.GetWheelAngle(WheelType, Result, WheelPosition.Single);
                        break;
                    case WheelStyle.DoubleWheel:
                        // Example: "47" gives "4" for the outer wheel, looked up at the Double
                        // position, and "7" for the second wheel at the Single position.
                        _resultAngle = Static_ResultList.GetWheelAngle(WheelType, Result.Substring(0, Result.Length - 1), WheelPosition.Double);
                        _resultAngleSecond = Static_ResultList.GetWheelAngle(WheelType, Result.Substring(Result.Length - 1, 1), WheelPosition.Single);
                        break;
                    case WheelStyle.TripleWheel:
                        // Each of the first three characters maps to one wheel: outer (Triple),
                        // middle (Double) and inner (Single).
                        _resultAngle = Static_ResultList.GetWheelAngle(WheelType, Result.Substring(0, 1), WheelPosition.Triple);
                        _resultAngleSecond = Static_ResultList.GetWheelAngle(WheelType, Result.Substring(1, 1), WheelPosition.Double);
                        _resultAngleThird = Static_ResultList.GetWheelAngle(WheelType, Result.Substring(2, 1), WheelPosition.Single);
                        break;
                    case WheelStyle.RouletteWheel:
                        _resultAngle = Static_ResultList.GetWheelAngle(WheelType, Result, WheelPosition.Single);
                        // The wheel always ends at a full turn, so only the ball's angle carries
                        // the result.
                        _resultAngleSecond = 360;
                        break;
                    case WheelStyle.IndividualSlot:
                        // Both of the first two reels show the whole Result. The last reel shows
                        // Multiply.
                        _resultAngle = Static_ResultList.GetWheelAngle(WheelType, Result, WheelPosition.Single);
                        _resultAngleSecond = Static_ResultList.GetWheelAngle(WheelType, Result, WheelPosition.Single);
                        _resultAngleThird = Static_ResultList.GetWheelAngle(WheelType, Multiply, WheelPosition.Single);
                        break;
                    case WheelStyle.SplitSlot:
                        // Example: "1234" gives "12" for reel one and "34" for reel two; reel X
                        // uses Multiply.
                        _resultAngle = Static_ResultList.GetWheelAngle(WheelType, Result.Substring(0, 2), WheelPosition.Single);
                        _resultAngleSecond = Static_ResultList.GetWheelAngle(WheelType, Result.Substring(2, 2), WheelPosition.Single);
                        _resultAngleThird = Static_ResultList.GetWheelAngle(WheelType, Multiply, WheelPosition.Single);
                        break;
                    default:
                        break;
                }
            }
            // New travels that end on the result. If the result was not looked up, the last stored
            // targets are used.
            switch (wheelStyle)
            {
                case WheelStyle.SingleWheel:
                    // Example: start 30, RotateTotalAngle 3600 and result 90 give 3660. Start plus
                    // travel is 3690, which is 90 modulo 360.
                    stopAngle_Temp = RotateTotalAngle - startAngle + _resultAngle;
                    break;
                case WheelStyle.DoubleWheel:
                    stopAngle_Temp = RotateTotalAngle - startAngle + _resultAngle;
                    // Example: start 40, RotateTotalAngle 3600 and result 120 give -3680. Start
                    // plus travel is -3640, which is 320 modulo 360, the mirror of 120 for the
                    // reversed wheel.
                    StopAngleSecondWheel_Temp = -(RotateTotalAngle + StartAngleSecondWheel - _resultAngleSecond);
                    Debug.Log("==" + StopAngleSecondWheel_Temp);
                    break;
                case WheelStyle.TripleWheel:
                    stopAngle_Temp = RotateTotalAngle - startAngle + _resultAngle;
                    StopAngleSecondWheel_Temp = -(RotateTotalAngle + StartAngleSecondWheel - _resultAngleSecond);
                    StopAngleThirdWheel_Temp = RotateTotalAngle - StartAngleThirdWheel + _resultAngleThird;
                    break;
                case WheelStyle.RouletteWheel:
                    // With a second target of 360 and a wheel start of 40, the target is -3280.
                    // The wheel ends at -3240, a whole number of turns, back at 0.
                    stopAngle_Temp = RotateTotalAngle - startAngle + _resultAngle;
                    StopAngleSecondWheel_Temp = -(RotateTotalAngle + StartAngleSecondWheel - _resultAngleSecond);
                    break;
                case WheelStyle.IndividualSlot:
                case WheelStyle.SplitSlot:
                    // Example: SlotImageLength 100, NoOfRotation 10 and result r give 900 + r.
                    // From the start of -500 the reel ends at 400 + r, the same offset that
                    // SetLastResult uses.
                    stopAngle_Temp = (SlotImageLength * (NoOfRotation - 1)) + _resultAngle;
                    StopAngleSecondWheel_Temp = (SlotImageLength * (NoOfRotation - 1)) + _resultAngleSecond;
                    StopAngleThirdWheel_Temp = (SlotImageLength * (NoOfRotation - 1)) + _resultAngleThird;
                    break;
                default:
                    break;
            }
            // Counts from zero in this phase only and sets how fast the travel may change each
            // frame.
            var lerpTimer = 0f;
            // Second phase. It keeps the same timer, so the curve goes on from where the first
            // phase stopped.
            while (_IsSpin & timer < Time_Rotation)
            {
                timer += Time.deltaTime;
                lerpTimer += Time.deltaTime;

                switch (wheelStyle)
                {
                    case WheelStyle.SingleWheel:
                        // Because the angle is travel times curve, changing the travel at once
                        // would make the wheel jump. MoveTowards shifts it at most lerpTimer/2
                        // each frame, a step that grows as the phase goes on.
                        stopAngle = Mathf.MoveTowards(stopAngle, stopAngle_Temp, (lerpTimer) / 2);
                        var angle = stopAngle * WheelAnimationCurve.Evaluate(timer / Time_Rotation);
                        transform.eulerAngles = new Vector3(0, 0, startAngle + angle);
                        // timer is increased at the top of the loop, so the final pass already
                        // sees timer at or past Time_Rotation and the highlight shows before the
                        // loop ends.
                        if ((timer >= Time_Rotation) && !bool_ShowHighlighter_1)
                        {
                            ShowSelector_1(Result, wheelStyle);
                        }
                        break;
                    case WheelStyle.DoubleWheel:
                        stopAngle = Mathf.MoveTowards(stopAngle, stopAngle_Temp, (lerpTimer) / 2);
                        StopAngleSecondWheel = Mathf.MoveTowards(StopAngleSecondWheel, StopAngleSecondWheel_Temp, (lerpTimer) / 2);
                        Debug.Log(StopAngleSecondWheel + "<B>" + StopAngleSecondWheel_Temp + " LTimer :" + lerpTimer);
                        var firstAngle = stopAngle * WheelAnimationCurve.Evaluate(timer / Time_Rotation_2nd);
                        transform.eulerAngles = new Vector3(0, 0, startAngle + firstAngle);
                        var secondAngle = StopAngleSecondWheel * WheelAnimationCurve.Evaluate(timer / Time_Rotation);
                        SecondWheel.transform.eulerAngles = new Vector3(0, 0, StartAngleSecondWheel + secondAngle);
                        // The outer wheel stops at Time_Rotation_2nd, so its highlight (number 2)
                        // shows before the inner wheel's.
                        if ((timer >= Time_Rotation_2nd) && !bool_ShowHighlighter_2)
                        {
                            ShowSelector_2(Result, wheelStyle);
                        }
                        if ((timer >= Time_Rotation) && !bool_ShowHighlighter_1)
                        {
                            ShowSelector_1(Result, wheelStyle);
                        }
                        break;
                    case WheelStyle.TripleWheel:
                        // In this style and the ones below, the step is lerpTimer divided by
                        // (Time_Rotation_2nd - Time_ResultGet) instead of by 2, so those two
                        // settings set how fast the travel moves to its target.
                        stopAngle = Mathf.MoveTowards(stopAngle, stopAngle_Temp, (lerpTimer) / (Time_Rotation_2nd - Time_ResultGet));
                        StopAngleSecondWheel = Mathf.MoveTowards(StopAngleSecondWheel, StopAngleSecondWheel_Temp, (lerpTimer) / (Time_Rotation_2nd - Time_ResultGet));
                        StopAngleThirdWheel = Mathf.MoveTowards(StopAngleThirdWheel, StopAngleThirdWheel_Temp, (lerpTimer) / (Time_Rotation_2nd - Time_ResultGet));
                        var firstAngle2 = stopAngle * WheelAnimationCurve.Evaluate(timer / Time_Rotation_3rd);
                        transform.eulerAngles = new Vector3(0, 0, startAngle + firstAngle2);
                        var secondAngle2 = StopAngleSecondWheel * WheelAnimationCurve.Evaluate(timer / Time_Rotation_2nd);
                        SecondWheel.transform.eulerAngles = new Vector3(0, 0, StartAngleSecondWheel + secondAngle2);
                        var thirdAngle2 = StopAngleThirdWheel * WheelAnimationCurve.Evaluate(timer / Time_Rotation);
                        ThirdWheel.transform.eulerAngles = new Vector3(0, 0, StartAngleThirdWheel + thirdAngle2);
                        // Highlights go 3, 2, 1 as the outer, middle and inner wheels stop at the
                        // 3rd, 2nd and full times.
                        if ((timer >= Time_Rotation_3rd) && !bool_ShowHighlighter_3)
                        {
                            ShowSelector_3(Result, wheelStyle);
                        }
                        if ((timer >= Time_Rotation_2nd) && !bool_ShowHighlighter_2)
                        {
                            ShowSelector_2(Result, wheelStyle);
                        }
                        if ((timer >= Time_Rotation) && !bool_ShowHighlighter_1)
                        {
                            ShowSelector_1(Result, wheelStyle);
                        }
                        break;
                    case WheelStyle.RouletteWheel:
                        // Roulette sets no highlighters; the preview board shows the result after
                        // the loop.
                        stopAngle = Mathf.MoveTowards(stopAngle, stopAngle_Temp, (lerpTimer) / (Time_Rotation_2nd - Time_ResultGet));
                        StopAngleSecondWheel = Mathf.MoveTowards(StopAngleSecondWheel, StopAngleSecondWheel_Temp, (lerpTimer) / (Time_Rotation_2nd - Time_ResultGet));
                        var firstAngle3 = stopAngle * WheelAnimationCurve.Evaluate(timer / Time_Rotation_2nd);
                        RouletteBall.transform.eulerAngles = new Vector3(RouletteBall.transform.eulerAngles.x, RouletteBall.transform.eulerAngles.y, startAngle + firstAngle3);
                        var secondAngle3 = StopAngleSecondWheel * WheelAnimationCurve.Evaluate(timer / Time_Rotation);
                        transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, StartAngleSecondWheel + secondAngle3);
                        break;
                    case WheelStyle.IndividualSlot:
                    case WheelStyle.SplitSlot:
                        stopAngle = Mathf.MoveTowards(stopAngle, stopAngle_Temp, (lerpTimer) / (Time_Rotation_2nd - Time_ResultGet));
                        StopAngleSecondWheel = Mathf.MoveTowards(StopAngleSecondWheel, StopAngleSecondWheel_Temp, (lerpTimer) / (Time_Rotation_2nd - Time_ResultGet));
                        StopAngleThirdWheel = Mathf.MoveTowards(StopAngleThirdWheel, StopAngleThirdWheel_Temp, (lerpTimer) / (Time_Rotation_2nd - Time_ResultGet));
                        var firstAngle4 = stopAngle * WheelAnimationCurve.Evaluate(timer / Time_Rotation_3rd);
                        SlotRotate1.transform.localPosition = new Vector2(SlotRotate1.transform.localPosition.x, startAngle + firstAngle4);
                        var secondAngle4 = StopAngleSecondWheel * WheelAnimationCurve.Evaluate(timer / Time_Rotation_2nd);
                        if (SlotRotate2 != null)
                        {
                            SlotRotate2.transform.localPosition = new Vector2(SlotRotate2.transform.localPosition.x, StartAngleSecondWheel + secondAngle4);
                        }
                        var thirdAngle4 = StopAngleThirdWheel * WheelAnimationCurve.Evaluate(timer / Time_Rotation);
                        if (SlotRotateX != null)
                        {
                            SlotRotateX.transform.localPosition = new Vector2(SlotRotateX.transform.localPosition.x, StartAngleThirdWheel + thirdAngle4);
                        }
                        break;
                    default:
                        break;
                }
                yield return 0;
            }
            // Fires after the second phase, or right after the no-result event when that phase was
            // skipped.
            EventCompleteListener.Event_OnResultSpinCompleted();
            if (wheelStyle == WheelStyle.RouletteWheel)
            {
                // The preview shows right away. The idle rotation starts half a second later
                // through ExecuteAfterTime.
                StartCoroutine(ExecuteAfterTime(0.5f));
                if (RltPreviewBoard != null)
                {
                    RltPreviewBoard.PreviewResult(Result, Multiply, Drawtime);
                }
            }

            if (wheelStyle == WheelStyle.IndividualSlot || wheelStyle == WheelStyle.SplitSlot)
            {
                if (RltPreviewBoard != null)
                {
                    RltPreviewBoard.PreviewResult(Result, Multiply, Drawtime);
                }
            }
            // Stops the spin sound, so the ball-drop clip below is heard on its own.
            if (audioSource.isPlaying)
            {
                audioSource.Stop();
            }
            if (wheelStyle == WheelStyle.RouletteWheel)
            {
                audioSource.PlayOneShot(BallDropSound);
            }
        }
        /// <summary>
        /// Waits the given seconds, then turns on the idle rotation that Update performs.
        /// </summary>
        IEnumerator ExecuteAfterTime(float time)
        {
            yield return new WaitForSeconds(time);
            RouletteRotateAlways = true;
        }
        /// <summary>
        /// Places the parts directly at a known result with no animation, using the same lookups
        /// and end positions as a full spin.
        /// </summary>
        public void SetLastResult(string LastResult, string multiply)
        {
            // When the retailer data has ShowJackpot off, any value other than "N" is replaced
            // with "N" before lookup and preview.
            if (multiply != "N")
            {
                if (!Static_RuntimeVariable.Retailer_Data.ShowJackpot)
                {
                    multiply = "N";
                }
            }
            switch (wheelStyle)
            {
                case WheelStyle.SingleWheel:
                    _resultAngle = Static_ResultList.GetWheelAngle(WheelType, LastResult, WheelPosition.Single);
                    // For wheels the angle is set directly, which matches a spin's end modulo 360.
                    transform.eulerAngles = new Vector3(0, 0, _resultAngle);
                    break;
                case WheelStyle.DoubleWheel:
                    _resultAngle = Static_ResultList.GetWheelAngle(WheelType, LastResult.Substring(0, LastResult.Length - 1), WheelPosition.Double);
                    _resultAngleSecond = Static_ResultList.GetWheelAngle(WheelType, LastResult.Substring(LastResult.Length - 1, 1), WheelPosition.Single);
                    transform.eulerAngles = new Vector3(0, 0, _resultAngle);
                    SecondWheel.transform.eulerAngles = new Vector3(0, 0, _resultAngleSecond);
                    break;
                case WheelStyle.TripleWheel:
                    _resultAngle = Static_ResultList.GetWheelAngle(WheelType, LastResult.Substring(0, 1), WheelPosition.Triple);
                    _resultAngleSecond = Static_ResultList.GetWheelAngle(WheelType, LastResult.Substring(1, 1), WheelPosition.Double);
                    _resultAngleThird = Static_ResultList.GetWheelAngle(WheelType, LastResult.Substring(2, 1), WheelPosition.Single);
                    transform.eulerAngles = new Vector3(0, 0, _resultAngle);
                    SecondWheel.transform.eulerAngles = new Vector3(0, 0, _resultAngleSecond);
                    ThirdWheel.transform.eulerAngles = new Vector3(0, 0, _resultAngleThird);
                    break;
                case WheelStyle.RouletteWheel:
                    _resultAngle = Static_ResultList.GetWheelAngle(WheelType, LastResult, WheelPosition.Single);
                    RouletteBall.transform.eulerAngles = new Vector3(RouletteBall.transform.eulerAngles.x, RouletteBall.transform.eulerAngles.y, _resultAngle);
                    // The wheel is set to 0, the same place a roulette spin leaves it.
                    transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, 0);
                    break;
                case WheelStyle.IndividualSlot:
                    // Matches where a spin leaves a reel: with SlotImageLength 100 and
                    // NoOfRotation 10 this is 500 - 100 = 400, plus the result offset.
                    var DefaultAnglePoint = ((SlotImageLength * NoOfRotation) / 2) - SlotImageLength;
                    _resultAngle = Static_ResultList.GetWheelAngle(WheelType, LastResult, WheelPosition.Single);
                    _resultAngleSecond = Static_ResultList.GetWheelAngle(WheelType, multiply, WheelPosition.Single);
                    if (SlotRotate1 != null)
                    {
                        SlotRotate1.transform.localPosition = new Vector2(SlotRotate1.transform.localPosition.x, DefaultAnglePoint + _resultAngle);
                    }
                    if (SlotRotate2 != null)
                    {
                        // Reel two repeats LastResult in this style, as it does during a spin.
                        SlotRotate2.transform.localPosition = new Vector2(SlotRotate2.transform.localPosition.x, DefaultAnglePoint + _resultAngle);
                    }
                    if (SlotRotateX != null)
                    {
                        // In this style the multiply value is stored in _resultAngleSecond and
                        // drives the last reel.
                        SlotRotateX.transform.localPosition = new Vector2(SlotRotateX.transform.localPosition.x, DefaultAnglePoint + _resultAngleSecond);
                    }
                    break;
                case WheelStyle.SplitSlot:
                    var DefaultAnglePoint2 = ((SlotImageLength * NoOfRotation) / 2) - SlotImageLength;
                    _resultAngle = Static_ResultList.GetWheelAngle(WheelType, LastResult.Substring(0, 2), WheelPosition.Single);
                    _resultAngleSecond = Static_ResultList.GetWheelAngle(WheelType, LastResult.Substring(2, 2), WheelPosition.Single);
                    _resultAngleThird = Static_ResultList.GetWheelAngle(WheelType, multiply, WheelPosition.Single);
                    if (SlotRotate1 != null)
                    {
                        SlotRotate1.transform.localPosition = new Vector2(SlotRotate1.transform.localPosition.x, DefaultAnglePoint2 + _resultAngle);
                    }
                    if (SlotRotate2 != null)
                    {
                        SlotRotate2.transform.localPosition = new Vector2(SlotRotate2.transform.localPosition.x, DefaultAnglePoint2 + _resultAngleSecond);
                    }
                    if (SlotRotateX != null)
                    {
                        SlotRotateX.transform.localPosition = new Vector2(SlotRotateX.transform.localPosition.x, DefaultAnglePoint2 + _resultAngleThird);
                    }
                    break;
                default:
                    break;
            }
            if (wheelStyle == WheelStyle.RouletteWheel)
            {
                if (RltPreviewBoard != null)
                {
                    RltPreviewBoard.PreviewResult(LastResult, multiply, Drawtime);
                }

                // Sets the ball straight to the height a spin's shrink ends at. The idle rotation
                // then starts at once.
                RouletteBall.GetComponent<RectTransform>().sizeDelta = BallOriginalSize - new Vector2(0, HeightReduceRltBall);
                RouletteRotateAlways = true;
            }

            if (wheelStyle == WheelStyle.SplitSlot || wheelStyle == WheelStyle.IndividualSlot)
            {
                if (RltPreviewBoard != null)
                {
                    RltPreviewBoard.PreviewResult(LastResult, multiply, Drawtime);
                }
            }
        }

        /// <summary>
        /// Empties every highlight text and hides every background. Unassigned references are
        /// skipped.
        /// </summary>
        void HideSelectorAll()
        {
            if (ResultHighlight_T1 != null) ResultHighlight_T1.text = string.Empty;
            if (ResultHighlight_T2 != null) ResultHighlight_T2.text = string.Empty;
            if (ResultHighlight_T3 != null) ResultHighlight_T3.text = string.Empty;
            if (ResultHighlight_Bg1 != null) ResultHighlight_Bg1.enabled = false;
            if (ResultHighlight_Bg2 != null) ResultHighlight_Bg2.enabled = false;
            if (ResultHighlight_Bg3 != null) ResultHighlight_Bg3.enabled = false;

            // Resetting the flags lets the next spin's ShowSelector calls fill the highlights
            // again.
            bool_ShowHighlighter_1 = false; bool_ShowHighlighter_2 = false; bool_ShowHighlighter_3 = false;
        }

        /// <summary>
        /// Shows the highlight for the wheel that stops last, at Time_Rotation. Only the Single,
        /// Double and Triple styles set text. For Double and Triple, result must have enough
        /// characters for its Substring.
        /// </summary>
        void ShowSelector_1(string result, WheelStyle wheelStyle)
        {
            if (bool_ShowHighlighter_1)
                return;

            bool_ShowHighlighter_1 = true;

            if (wheelStyle == WheelStyle.SingleWheel && ResultHighlight_T1 != null)
                ResultHighlight_T1.text = result;

            if (wheelStyle == WheelStyle.DoubleWheel && ResultHighlight_T1 != null)
                ResultHighlight_T1.text = result.Substring(1, 1);

            if (wheelStyle == WheelStyle.TripleWheel && ResultHighlight_T1 != null)
                ResultHighlight_T1.text = result.Substring(2, 1);

            if (ResultHighlight_Bg1 != null)
                ResultHighlight_Bg1.enabled = true;
        }

        /// <summary>
        /// Shows the highlight for the part that stops second to last, at Time_Rotation_2nd. Double
        /// writes the first character and Triple the second.
        /// </summary>
        void ShowSelector_2(string result, WheelStyle wheelStyle)
        {
            if (bool_ShowHighlighter_2)
                return;

            bool_ShowHighlighter_2 = true;

            if (wheelStyle == WheelStyle.DoubleWheel && ResultHighlight_T2 != null)
                ResultHighlight_T2.text = result.Substring(0, 1);

            if (wheelStyle == WheelStyle.TripleWheel && ResultHighlight_T2 != null)
                ResultHighlight_T2.text = result.Substring(1, 1);

            if (ResultHighlight_Bg2 != null)
                ResultHighlight_Bg2.enabled = true;
        }

        /// <summary>
        /// Shows the highlight for the first wheel to stop in the Triple style, at
        /// Time_Rotation_3rd. Only Triple writes text, the first character of the result.
        /// </summary>
        void ShowSelector_3(string result, WheelStyle wheelStyle)
        {
            if (bool_ShowHighlighter_3)
                return;

            bool_ShowHighlighter_3 = true;

            if (wheelStyle == WheelStyle.TripleWheel && ResultHighlight_T3 != null)
                ResultHighlight_T3.text = result.Substring(0, 1);

            if (ResultHighlight_Bg3 != null)
                ResultHighlight_Bg3.enabled = true;
        }
        /// <summary>
        /// Set in OnEnable from NoOfRotation. Every wheel travel and target is built from it.
        /// </summary>
        float RotateTotalAngle;
        /// <summary>
        /// Stays zero until the first enable in the roulette style captures the ball's full size.
        /// Every shrink starts from this size.
        /// </summary>
        Vector2 BallOriginalSize;
    }
}
