/*
 * xUnit tests for the wheel component. Each test opens a scene for a wheel style and game type,
 * drives it, and checks the results. Tests either call Scenes.Spin, or call StartSpin and advance
 * time with EngineHost.Step. They check ring angles, reel positions, highlight and preview texts,
 * ball size, and the reported events. Static_RuntimeVariable.Retailer_Data is global state that
 * the wheel reads. The constructor resets it before each test, and one test overrides its jackpot
 * flag before opening a scene.
 */
using System.Linq;
using Assets.scripts.Wheel;
using Example;
using Models;
using Static;
using UnityEngine;
using Xunit;
using Style = Assets.scripts.Wheel.SpinWheel.WheelStyle;

namespace Tests
{
    public class WheelTests
    {
        public WheelTests()
        {
            // xUnit builds a new class instance for every test, so this runs before each one.
            // Without it, the test that sets ShowJackpot to false would leak that value into later
            // tests.
            Static_RuntimeVariable.Retailer_Data = new Retailer { ShowJackpot = true };
        }

        static float Angle(Component ring) => ring.transform.eulerAngles.z;
        static float Angle(GameObject ball) => ball.transform.eulerAngles.z;
        /// <summary>
        /// Wraps the reel's local y into 0 to 360 even when y is negative. For example, y = -108
        /// gives -108 % 360 = -108, then +360 = 252, then % 360 = 252.
        /// </summary>
        static float Reel(GameObject reel) => (reel.transform.localPosition.y % 360 + 360) % 360;

        /// <summary>
        /// Reads the rings in the order main wheel, second, third. The triple case shows highlight
        /// texts running in the opposite order to the result's digits.
        /// </summary>
        static float[] Rings(WheelScene scene) => new[] { Angle(scene.Wheel), Angle(scene.Wheel.SecondWheel), Angle(scene.Wheel.ThirdWheel) };

        static float[] Reels(WheelScene scene) => new[] { Reel(scene.Slot1), Reel(scene.Slot2), Reel(scene.SlotX) };

        /// <summary>
        /// Raw, unwrapped y values, so two scenes only match if their reels sit at exactly the same
        /// position, not merely at the same angle modulo 360.
        /// </summary>
        static float[] ReelPositions(WheelScene scene) => new[] { scene.Slot1, scene.Slot2, scene.SlotX }.Select(x => x.transform.localPosition.y).ToArray();

        // Single and Double wheels need seven seconds between the result and the stop to reach any angle.
        [Theory]
        [InlineData(Style.SingleWheel, GameType.GM_9, "7", new float[] { 252 }, "7", "", "")]
        [InlineData(Style.DoubleWheel, GameType.GM_DC, "37", new float[] { 108, 252 }, "7", "3", "")]
        [InlineData(Style.TripleWheel, GameType.GM_TCA, "123", new float[] { 36, 72, 108 }, "3", "2", "1")]
        public void Spin_RingsSettleOnTheirDigits(Style style, GameType game, string result, float[] angles, string t1, string t2, string t3)
        {
            // Only the triple style opens with OpenWheel's default arguments.
            var scene = style == Style.TripleWheel ? Scenes.OpenWheel(style, game) : Scenes.OpenWheel(style, game, 1, 8);
            Scenes.Spin(scene, result);

            // Rings always reads three rings, so only as many are compared as the style uses.
            Assert.Equal(angles, Rings(scene).Take(angles.Length));
            // Highlight slots that the style does not use are expected to hold an empty string.
            Assert.Equal(new[] { t1, t2, t3 }, scene.Highlights.Select(x => x.text));
            Assert.Equal(new[] { "pre-spin completed", "result spin completed" }, scene.Events);
        }

        [Fact]
        public void Spin_RouletteBallLandsShrunkAndTurnsWithTheWheel()
        {
            var scene = Scenes.OpenWheel(Style.RouletteWheel, GameType.GM_AR);
            scene.Wheel.StartSpin();
            EngineHost.Step(Scenes.Frame, 30);
            // The result is assigned 30 frames after the spin starts, so the wheel must pick it up
            // mid-spin.
            scene.Wheel.Result = "00";
            EngineHost.Step(Scenes.Frame, 60 * 7);

            // For "00" the ball settles at 9 while the wheel rests at 0.
            Assert.Equal(9, Angle(scene.Ball));
            Assert.Equal(0, Angle(scene.Wheel));
            Assert.Equal(new Vector2(40, 30), scene.Ball.GetComponent<RectTransform>().sizeDelta);
            Assert.Equal("00", scene.PreviewResult.text);
            Assert.Equal(Color.green, scene.PreviewResult.color);
            Assert.Equal("06:30 PM", scene.PreviewDrawTime.text);

            // After landing, the wheel keeps turning and carries the ball with it. The
            // ball-minus-wheel angle is wrapped into 0 to 360. For example, ball 5 and wheel 356
            // give (5 - 356 + 360) % 360 = 9.
            EngineHost.Step(Scenes.Frame, 120);
            Assert.NotEqual(0, Angle(scene.Wheel));
            Assert.Equal(9, (Angle(scene.Ball) - Angle(scene.Wheel) + 360) % 360, 2);
        }

        [Fact]
        public void Spin_RouletteBallShrinksTheSameAfterTheWheelIsReEnabled()
        {
            var scene = Scenes.OpenWheel(Style.RouletteWheel, GameType.GM_AR);
            // The wheel's screen is left and opened again, once after a spin and once during one.
            Scenes.Spin(scene, "00");
            // Disabling and re-enabling, once after a finished spin and once 60 frames into a new
            // one, must not change how far the ball shrinks on the next landing.
            scene.Wheel.gameObject.SetActive(false);
            scene.Wheel.gameObject.SetActive(true);
            scene.Wheel.StartSpin();
            EngineHost.Step(Scenes.Frame, 60);
            scene.Wheel.gameObject.SetActive(false);
            scene.Wheel.gameObject.SetActive(true);
            Scenes.Spin(scene, "00");

            Assert.Equal(new Vector2(40, 30), scene.Ball.GetComponent<RectTransform>().sizeDelta);
        }

        [Theory]
        [InlineData(Style.IndividualSlot, GameType.GM_9, "7", "3X", new float[] { 252, 252, 72 })]
        [InlineData(Style.SplitSlot, GameType.GM_ER, "1025", "10X", new float[] { 97, 243, 324 })]
        public void Spin_SlotReelsStopOnTheirSymbols(Style style, GameType game, string result, string multiply, float[] reels)
        {
            var scene = Scenes.OpenWheel(style, game);
            Scenes.Spin(scene, result, multiply);

            Assert.Equal(reels, Reels(scene));
            Assert.Equal(result, scene.PreviewResult.text);
            Assert.Equal(multiply, scene.PreviewMultiply.text);

            // The reels rest where the last result puts them.
            var last = Scenes.OpenWheel(style, game);
            // A fresh scene placed by SetLastResult must end on the same raw reel positions that a
            // full spin reached.
            last.Wheel.SetLastResult(result, multiply);
            Assert.Equal(ReelPositions(last), ReelPositions(scene));
        }

        [Fact]
        public void Spin_WithNoResultReportsAndDoesNotSettle()
        {
            var scene = Scenes.OpenWheel(Style.SingleWheel, GameType.GM_9);
            scene.Wheel.StartSpin();
            // No result is ever assigned. The angle taken at six seconds must not change over the
            // next three, and "no result found" is reported between the two completion events.
            EngineHost.Step(Scenes.Frame, 60 * 6);
            var angle = Angle(scene.Wheel);
            EngineHost.Step(Scenes.Frame, 60 * 3);

            Assert.Equal(new[] { "pre-spin completed", "no result found", "result spin completed" }, scene.Events);
            Assert.Equal(angle, Angle(scene.Wheel));
            Assert.Equal("", scene.Highlights[0].text);
        }

        [Theory]
        [InlineData(Style.SingleWheel, GameType.GM_9, "7", new float[] { 252 })]
        [InlineData(Style.DoubleWheel, GameType.GM_DC, "37", new float[] { 108, 252 })]
        [InlineData(Style.TripleWheel, GameType.GM_TCA, "123", new float[] { 36, 72, 108 })]
        public void SetLastResult_PutsTheRingsAtOnce(Style style, GameType game, string result, float[] angles)
        {
            var scene = Scenes.OpenWheel(style, game);
            // "N" is passed as the multiply value.
            scene.Wheel.SetLastResult(result, "N");

            Assert.Equal(angles, Rings(scene).Take(angles.Length));
        }

        [Fact]
        public void SetLastResult_RouletteBallLandedAndPreviewed()
        {
            var scene = Scenes.OpenWheel(Style.RouletteWheel, GameType.GM_AR);
            scene.Wheel.SetLastResult("7", "N");

            // 75 is the same angle that GetWheelAngle gives for GM_AR and "7", and this result
            // previews in red, whereas "00" previews in green.
            Assert.Equal(75, Angle(scene.Ball));
            Assert.Equal(0, Angle(scene.Wheel));
            Assert.Equal(new Vector2(40, 30), scene.Ball.GetComponent<RectTransform>().sizeDelta);
            Assert.Equal(Color.red, scene.PreviewResult.color);
        }

        [Theory]
        [InlineData(true, Style.IndividualSlot, GameType.GM_9, "7", new float[] { 252, 252, 72 }, "3X")]
        [InlineData(false, Style.IndividualSlot, GameType.GM_9, "7", new float[] { 252, 252, 0 }, "")]
        [InlineData(true, Style.SplitSlot, GameType.GM_ER, "1025", new float[] { 97, 243, 72 }, "3X")]
        public void SetLastResult_SlotsShowTheJackpotOnlyWhenTheRetailerDoes(bool showJackpot, Style style, GameType game, string result, float[] reels, string multiply)
        {
            // Set before OpenWheel so the scene is built with this flag.
            Static_RuntimeVariable.Retailer_Data.ShowJackpot = showJackpot;
            var scene = Scenes.OpenWheel(style, game);
            // "3X" is always passed, but with the flag off the third reel stays at 0 and the
            // multiply preview is empty.
            scene.Wheel.SetLastResult(result, "3X");

            Assert.Equal(reels, Reels(scene));
            Assert.Equal(multiply, scene.PreviewMultiply.text);
        }

        [Fact]
        public void HideRouletteBall_HidesBallAndPreview()
        {
            var scene = Scenes.OpenWheel(Style.RouletteWheel, GameType.GM_AR);
            scene.Wheel.SetLastResult("7", "N");
            // Hides both the ball and the preview panel, not just the ball.
            scene.Wheel.HideRouletteBall();

            Assert.False(scene.Ball.activeSelf);
            Assert.False(scene.Preview.gameObject.activeSelf);
        }

        [Fact]
        public void GetWheelAngle_ListsPerGame()
        {
            // The angle lookup depends on the game type as well as the label: "12" gives 332 under
            // GM_MR but 330 under GM_LC12. Multiplier labels such as "10X" are looked up too.
            Assert.Equal(75, Static_ResultList.GetWheelAngle(GameType.GM_AR, "7", WheelPosition.Single));
            Assert.Equal(175, Static_ResultList.GetWheelAngle(GameType.GM_ER, "18", WheelPosition.Single));
            Assert.Equal(332, Static_ResultList.GetWheelAngle(GameType.GM_MR, "12", WheelPosition.Single));
            Assert.Equal(330, Static_ResultList.GetWheelAngle(GameType.GM_LC12, "12", WheelPosition.Single));
            Assert.Equal(144, Static_ResultList.GetWheelAngle(GameType.GM_TCT, "4", WheelPosition.Triple));
            Assert.Equal(324, Static_ResultList.GetWheelAngle(GameType.GM_LC12, "10X", WheelPosition.Single));
        }
    }
}
