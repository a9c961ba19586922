// The engine's part: builds the screens from the project's classes and sets their scene values,
// as Unity does when it loads a scene.
using System;
using System.Collections.Generic;
using Assets.scripts.Games;
using Assets.scripts.Print;
using Assets.scripts.Utility;
using Assets.scripts.Wheel;
using Static;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// Holds a built screen's script together with the error box and popup text wired into it, so
    /// the caller can read what the script showed.
    /// </summary>
    public class Screen<T> where T : MonoBehaviour
    {
        public T Script;
        public ErrorMessageBox ErrorBox;
        public Text PopupText;
    }

    /// <summary>
    /// Keeps every part handed to a SpinWheel so the caller can inspect it after a spin; Events
    /// collects the handler's events in the order they fire.
    /// </summary>
    public class WheelScene
    {
        public SpinWheel Wheel;
        public GameObject Ball, Slot1, Slot2, SlotX;
        public RoulettePreview Preview;
        public Text PreviewResult, PreviewMultiply, PreviewDrawTime;
        public Text[] Highlights;
        public readonly List<string> Events = new List<string>();
    }

    public static class Scenes
    {
        /// <summary>
        /// This is one frame at 60 frames a second, so Step(Frame, 30) is half a second and
        /// Step(Frame, 600) is ten seconds.
        /// </summary>
        public const float Frame = 1f / 60f;

        static Text NewText(string name) => new GameObject(name).AddComponent<Text>();

        /// <summary>
        /// The popup's text sits on the popup's own GameObject and is set into its MessageText
        /// field by name.
        /// </summary>
        static popupScript NewPopup(out Text text)
        {
            var popup = new GameObject("Popup").AddComponent<popupScript>();
            text = popup.gameObject.AddComponent<Text>();
            EngineHost.SetField(popup, "MessageText", text);
            return popup;
        }

        /// <summary>A screen with its error box and popup, as startpageScript and termsCondotionScript have.</summary>
        public static Screen<T> Open<T>() where T : MonoBehaviour
        {
            // The script is created on a GameObject named after its type.
            var screen = new Screen<T> { Script = new GameObject(typeof(T).Name).AddComponent<T>() };
            screen.ErrorBox = new GameObject("ErrorMsgBox").AddComponent<ErrorMessageBox>();
            // These names must match the script's own field names, because they are set by name;
            // the first frame is stepped only after both are in place.
            EngineHost.SetField(screen.Script, "ErrorMsgBox", screen.ErrorBox);
            EngineHost.SetField(screen.Script, "PopupDialog", NewPopup(out screen.PopupText));
            EngineHost.Step(Frame);
            return screen;
        }

        /// <summary>A game screen holding a PrintHandler and its popup.</summary>
        public static PrintHandler OpenPrinter(out Text popupText)
        {
            var printer = new GameObject("PrintHandler").AddComponent<PrintHandler>();
            // popupMsg is set directly rather than by name, and it is in place before the first
            // frame is stepped.
            printer.popupMsg = NewPopup(out popupText);
            EngineHost.Step(Frame);
            return printer;
        }

        /// <summary>
        /// A game screen's wheel with every part a style may use: rings, ball, reels, highlights,
        /// preview board and event handler. Slot reels are 360 long, so a reel's position is its
        /// symbol's angle.
        /// </summary>
        public static WheelScene OpenWheel(SpinWheel.WheelStyle style, GameType game, float timeResultGet = 5, float timeRotation = 7)
        {
            var scene = new WheelScene();
            var wheelObject = new GameObject("Wheel");
            // The wheel object stays inactive while its fields are set and is activated only at
            // the end, once every part below is in place.
            wheelObject.SetActive(false);
            var wheel = scene.Wheel = wheelObject.AddComponent<SpinWheel>();
            wheel.wheelStyle = style;
            wheel.WheelType = game;
            wheel.Drawtime = new DateTime(2026, 12, 14, 18, 30, 0);
            wheel.GetComponent<AudioSource>().clip = new AudioClip();
            wheel.SecondWheel = new GameObject("SecondWheel").AddComponent<Image>();
            wheel.ThirdWheel = new GameObject("ThirdWheel").AddComponent<Image>();
            // Highlights holds the same Text objects given to the wheel, so reading it afterwards
            // shows what the wheel wrote into them.
            scene.Highlights = new[] { wheel.ResultHighlight_T1 = NewText("T1"), wheel.ResultHighlight_T2 = NewText("T2"), wheel.ResultHighlight_T3 = NewText("T3") };
            wheel.ResultHighlight_Bg1 = new GameObject("Bg1").AddComponent<Image>();
            wheel.ResultHighlight_Bg2 = new GameObject("Bg2").AddComponent<Image>();
            wheel.ResultHighlight_Bg3 = new GameObject("Bg3").AddComponent<Image>();

            // Each listener writes to both scene.Events and the console, so the caller can check
            // which events fired and in what order.
            var events = wheel.EventCompleteListener = new GameObject("GameEventHandler").AddComponent<GameEventHandler>();
            events.OnPreSpinCompleted.AddListener(() => Log(scene, "pre-spin completed"));
            events.OnNoResultFoundError.AddListener(() => Log(scene, "no result found"));
            events.OnResultSpinCompleted.AddListener(() => Log(scene, "result spin completed"));

            var preview = scene.Preview = new GameObject("RltPreviewBoard").AddComponent<RoulettePreview>();
            EngineHost.SetField(preview, "ResultText", scene.PreviewResult = NewText("Result"));
            EngineHost.SetField(preview, "MultiplyText", scene.PreviewMultiply = NewText("Multiply"));
            EngineHost.SetField(preview, "DrawTimeText", scene.PreviewDrawTime = NewText("DrawTime"));

            scene.Ball = new GameObject("RouletteBall");
            scene.Ball.GetComponent<RectTransform>().sizeDelta = new Vector2(40, 40);
            // Each key must match a SpinWheel field name. Both curves run linearly from 0 to 1,
            // and SlotImageLength 360 makes a reel position equal to its angle.
            var fields = new Dictionary<string, object>
            {
                { "Time_ResultGet", timeResultGet },
                { "Time_Rotation", timeRotation },
                { "WheelAnimationCurve", AnimationCurve.Linear(0, 0, 1, 1) },
                { "RltBallAnimation", AnimationCurve.Linear(0, 0, 1, 1) },
                { "RltPreviewBoard", preview },
                { "RouletteBall", scene.Ball },
                { "HeightReduceRltBall", 10f },
                { "SlotRotate1", scene.Slot1 = new GameObject("Slot1") },
                { "SlotRotate2", scene.Slot2 = new GameObject("Slot2") },
                { "SlotRotateX", scene.SlotX = new GameObject("SlotX") },
                { "SlotImageLength", 360 },
                { "BallDropSound", new AudioClip() },
            };
            foreach (var field in fields)
            {
                EngineHost.SetField(wheel, field.Key, field.Value);
            }
            // Activating last lets the wheel come alive with all the fields above already set.
            wheelObject.SetActive(true);
            return scene;
        }

        static void Log(WheelScene scene, string message)
        {
            scene.Events.Add(message);
            Console.WriteLine("  [wheel] " + message);
        }

        /// <summary>
        /// Starts a spin, hands the result over half a second into the free spin, as the game does
        /// when the draw arrives, and steps ten seconds more.
        /// </summary>
        public static void Spin(WheelScene scene, string result, string multiply = "N")
        {
            // The result and multiplier are set only after 30 frames, so for half a second the
            // wheel spins with no result. The 600 frames after that give ten seconds, more than
            // the default 5 and 7 of Time_ResultGet and Time_Rotation. The default multiply "N" is
            // what RoulettePreview shows as an empty multiplier.
            scene.Wheel.StartSpin();
            EngineHost.Step(Frame, 30);
            scene.Wheel.Result = result;
            scene.Wheel.Multiply = multiply;
            EngineHost.Step(Frame, 600);
        }
    }
}
