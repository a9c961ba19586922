using System.Collections.Generic;
using System.Reflection;
using Assets.scripts.Utility;
using Example;
using Static;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in's state is shared, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public class ScreenTests
    {
        /// <summary>
        /// Each test starts with QuitRequested false and the home scene active, not whatever an
        /// earlier test loaded.
        /// </summary>
        public ScreenTests()
        {
            Application.QuitRequested = false;
            SceneManager.LoadScene(Static_FixedVariable.SceneName_Home);
        }

        [Fact]
        public void StartPage_SetsUpTheSecuredStore()
        {
            // Stores a value after Initialize with other arguments, so the test can show that the
            // value is no longer found once the start page has opened.
            ZPlayerPrefs.Initialize("another pass", "another salt");
            ZPlayerPrefs.SetString("Key_Secret", "stored before");

            Scenes.Open<startpageScript>();
            Assert.False(ZPlayerPrefs.HasKey("Key_Secret"));
            ZPlayerPrefs.SetString("Key_Secret", "plain words");

            Assert.Equal("plain words", ZPlayerPrefs.GetString("Key_Secret"));
            var stored = (Dictionary<string, string>)typeof(PlayerPrefs).GetField("values", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            Assert.DoesNotContain(stored, x => x.Key.Contains("Key_Secret") || x.Value.Contains("plain words"));
        }

        [Fact]
        public void Play_ShowsPleaseWaitAndLoadsTerms()
        {
            var start = Scenes.Open<startpageScript>();
            start.Script.PlayButtonClick();

            // Play is expected to show a green please-wait popup and move straight on to the terms
            // scene.
            Assert.Equal("Please wait...", start.PopupText.text);
            Assert.Equal(Color.green, start.PopupText.color);
            Assert.Equal("sceneTermsConditions", SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void CloseOnUpdateBox_LoadsTermsAndHidesTheBox()
        {
            var start = Scenes.Open<startpageScript>();
            start.Script.BtnClick_OnCloseUpdate();

            Assert.Equal("sceneTermsConditions", SceneManager.GetActiveScene().name);
            // Closing the update box both leaves the start page and deactivates the box.
            Assert.False(start.ErrorBox.gameObject.activeSelf);
        }

        /// <summary>
        /// Every category but Update quits the app and stays on the start page; Update does not
        /// quit and loads the updater scene; all five hide the error box.
        /// </summary>
        [Theory]
        [InlineData(ErrorCategory.Ethernet, true, "sceneStartPage")]
        [InlineData(ErrorCategory.Server, true, "sceneStartPage")]
        [InlineData(ErrorCategory.Danger, true, "sceneStartPage")]
        [InlineData(ErrorCategory.Bug, true, "sceneStartPage")]
        [InlineData(ErrorCategory.Update, false, "sceneUpdater")]
        public void StartPageSystemError_QuitsOrUpdatesAndHidesTheBox(ErrorCategory category, bool quits, string scene)
        {
            var start = Scenes.Open<startpageScript>();
            start.Script.OnSystemError_Handler(category);

            Assert.Equal(quits, Application.QuitRequested);
            Assert.Equal(scene, SceneManager.GetActiveScene().name);
            Assert.False(start.ErrorBox.gameObject.activeSelf);
        }

        [Fact]
        public void Agree_ShowsPleaseWaitAndLoadsLogin()
        {
            var terms = Scenes.Open<termsCondotionScript>();
            // Agreeing works like Play on the start page: a please-wait popup, then the login
            // scene.
            terms.Script.AgreeButtonClick();

            Assert.Equal("Please wait...", terms.PopupText.text);
            Assert.Equal("sceneLogin", SceneManager.GetActiveScene().name);
        }

        /// <summary>
        /// Unlike on the start page, Update here neither quits nor loads another scene;
        /// sceneStartPage is expected to be active in every case.
        /// </summary>
        [Theory]
        [InlineData(ErrorCategory.Ethernet, true)]
        [InlineData(ErrorCategory.Server, true)]
        [InlineData(ErrorCategory.Danger, true)]
        [InlineData(ErrorCategory.Bug, true)]
        [InlineData(ErrorCategory.Update, false)]
        public void TermsSystemError_QuitsOrOnlyHidesTheBox(ErrorCategory category, bool quits)
        {
            var terms = Scenes.Open<termsCondotionScript>();
            terms.Script.OnSystemError_Handler(category);

            Assert.Equal(quits, Application.QuitRequested);
            Assert.Equal("sceneStartPage", SceneManager.GetActiveScene().name);
            Assert.False(terms.ErrorBox.gameObject.activeSelf);
        }

        [Fact]
        public void SceneNameByGameTypeID_ListedAndUnlisted()
        {
            // Game type 18 maps to the horse-race scene; an id not in the list gives an empty
            // string, not null.
            Assert.Equal("sceneGameHorseRace", Static_FixedVariable.SceneNameByGameTypeID(18));
            Assert.Equal("", Static_FixedVariable.SceneNameByGameTypeID(16));
        }

        [Fact]
        public void ColorsByResult()
        {
            Assert.Equal(Color.green, Static_Function.RouletteColorByResult("00"));
            Assert.Equal(Color.red, Static_Function.RouletteColorByResult("7"));
            Assert.Equal(Color.black, Static_Function.RouletteColorByResult("8"));
            Assert.Equal(Color.white, Static_Function.RouletteColorByResult("8", ReverBlack: true));
            // IsMini gives 11 red and 12 black; with both flags passed positionally as true, the
            // mini black 12 turns white.
            Assert.Equal(Color.red, Static_Function.RouletteColorByResult("11", IsMini: true));
            Assert.Equal(Color.black, Static_Function.RouletteColorByResult("12", IsMini: true));
            Assert.Equal(Color.white, Static_Function.RouletteColorByResult("12", true, true));
            Assert.Equal(Color.red, Static_Function.LC12ColorByResult("10"));
            Assert.Equal(Color.black, Static_Function.LC12ColorByResult("3"));
            Assert.Equal(Color.red, Static_Function.LCHorseColorByResult("11"));
            Assert.Equal(Color.black, Static_Function.LCHorseColorByResult("12"));
        }

        [Fact]
        public void NamesAndIndexesByResult()
        {
            // Inputs outside the tables, such as horse result 13 and board chance 9, give an empty
            // string rather than null.
            Assert.Equal("STAR", Static_Function.GetHorseNameByResult("12"));
            Assert.Equal("", Static_Function.GetHorseNameByResult("13"));
            Assert.Equal(5, Static_Function.GetImageIndexByName_CrownAnchor("Heart"));
            Assert.Equal(0, Static_Function.GetImageIndexByName_CrownAnchor("Moon"));
            Assert.Equal("B-", Static_Function.GetBoardNameByChance(2));
            Assert.Equal("", Static_Function.GetBoardNameByChance(9));
        }

        [Fact]
        public void StringAndListHelpers()
        {
            // TruncateLongString keeps the first n characters, returns shorter strings unchanged
            // and passes null through.
            Assert.Equal("ABCD", Static_Function.TruncateLongString("ABCDEF", 4));
            Assert.Equal("AB", Static_Function.TruncateLongString("AB", 4));
            Assert.Null(Static_Function.TruncateLongString(null, 4));
            Assert.Equal("H", Static_Function.GetFirstCharacter("Hello"));

            var list = new List<string> { "a", "b", "c", "d" };
            // Shifting by 2 keeps the count at four: items move two places right, the last two
            // fall off, and the freed front slots become null.
            Static_Function.ShiftRight(list, 2);
            Assert.Equal(new[] { null, null, "a", "b" }, list);
        }
    }
}
