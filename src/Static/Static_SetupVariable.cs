/*
 * Holds the app's fixed strings and small lookup helpers as static members that any scene script
 * can read without an instance. Static_BrandVariable keeps settable branding and file names.
 * Static_FixedVariable keeps the local version values, scene names, user-facing messages and key
 * strings, and SceneNameByGameTypeID turns a numeric game type into one of those scene names.
 * Static_Function supplies stateless helpers: string trimming, colour and name lookups for game
 * results, and an in-place list shift. No state is kept beyond the settable properties, so the
 * helpers can be called in any order.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;
using System;
using  Static;
namespace Static
{
    /// <summary>
    /// Branding values with public setters and defaults, so they can be replaced at runtime while
    /// every reader still goes through the same static property.
    /// </summary>
    public static class Static_BrandVariable
    {
        public static string BrandName { get; set; } = "PLAY GALREREL";
        public static string ApkName { get; set; } = "playgalrerel.apk";
        public static string InstallerName { get; set; } = "playgalrerel.msi";
        public static string UpdaterName { get; set; } = "updater.exe";

        public static string PrintLogoLocation { get; set; } ="" ;


    }
    public static class Static_FixedVariable
    {

        #region SystemVersioning 
          /// <summary>
          /// Has no initializer, so it reads 0 until assigned through its public setter, unlike
          /// AppVersionID and AppVersionForceRequired, which start at 8 and false.
          /// </summary>
          public static int AppVersionIDServer { get;set; } 
        public static int AppVersionID { get; set; } = 8;
        public static bool AppVersionForceRequired { get;set; } = false;
        /// <summary>
        /// Maps a numeric game type ID to the scene name for that game by returning one of the
        /// SceneName properties below. The IDs are not contiguous: 1 to 15 are followed by 18, 19
        /// and 26 to 32. For example, 26 yields SceneName_GM_LC10, while 16, 17, 20 to 25, 0,
        /// negatives and anything above 32 fall through to the empty string.
        /// </summary>
        public static string SceneNameByGameTypeID(int GameTypeID)
        {
            switch(GameTypeID)
            {
                case 1:
                    return SceneName_GM_9;
                case 2:
                    return SceneName_GM_DC;
                case 3:
                    return SceneName_GM_TCA;
                case 4:
                    return SceneName_GM_AR;
                case 5:
                    return SceneName_GM_ER;
                case 6:
                    return SceneName_GM_MR;
                case 7:
                    return SceneName_GM_12;
                case 8:
                    return SceneName_GM_16;
                case 9:
                    return SceneName_GM_24;
                case 10:
                    return SceneName_GM_12Twist;
                case 11:
                    return SceneName_GM_DCT;
                case 12:
                    return SceneName_GM_TCT;
                case 13:
                    return SceneName_GM_52;
                case 14:
                    return SceneName_GM_16T;
                case 15:
                    return SceneName_GM_9T;
                    
                case 26:
                    return SceneName_GM_LC10;
                case 27:
                    return SceneName_GM_LC12;
                case 18:
                    return SceneName_GM_LCHR;
                case 19:
                    return SceneName_GM_120;
                case 28:
                    return SceneName_GM_LCAB ;
                case 29:
                    return SceneName_GM_Rashi;
                case 30:
                    return SceneName_CA;
                case 31:
                    return SceneName_GM_20;
                case 32:
                    return SceneName_GM_LCCard;
            }



            // An unmapped ID yields an empty string instead of an exception, so a caller can
            // detect a miss by testing for it.
            return "";
        }


        #endregion
        #region SceneName

        /// <summary>
        /// Scene names, such as those the page scripts pass to SceneManager.LoadScene. Every one is
        /// get-only and returns a fixed string, whether it is written with an initializer or as a
        /// get body.
        /// </summary>
        public static string SceneName_Home { get; } = "sceneStartPage";
        public static string SceneName_Login { get; } = "sceneLogin";
        public static string SceneName_GM_9 { get; } =   "sceneGameNumb9";
        public static string SceneName_GM_12 { get; } =   "sceneGameCard12"; 
        public static string SceneName_GM_16 { get; } =   "sceneGameCard16";
        public static string SceneName_GM_52 { get; } =   "sceneGameCard52";
        public static string SceneName_GM_DC { get; } =   "sceneGameDC";
        public static string SceneTerms_Condition{ get; } =   "sceneTermsConditions";
        public static string SceneName_GameSelection { get; } =   "sceneGameSelectionnew";
        public static string SceneName_GM_9T { get; } =   "sceneGameNumb9Twist";
        public static string SceneName_GM_TCA { get; } =   "sceneGameNumbTC";
        public static string SceneName_GM_TCTwist { get; } =   "sceneGameNumbTCTwist";
        public static string SceneName_GM_16T { get; } =   "sceneGameCard16T";
        public static string SceneName_GM_12Twist { get; } =   "sceneGameCard12Twist";
        public static string SceneName_GM_24 { get; } =   "sceneGameCard24";
        public static string SceneName_GM_20 { get; } = "sceneGameCard20";
        public static string SceneName_CA { get; } =   "sceneGameCA";
        public static string SceneName_GM_DCT { get; } =   "sceneGameDCTwist";
        public static string SceneName_GM_TCT { get; } =   "sceneGameNumbTCTwist";
        public static string SceneName_GM_AR { get; } =   "sceneGameRltAR";
        public static string SceneName_GM_ER { get; } =   "sceneGameRltER";
        public static string SceneName_GM_MR { get; } =   "sceneGameRltMR";
        public static string SceneName_GM_120 { get { return "sceneGameCard120"; } }
        public static string SceneName_GM_LC10 { get { return "sceneGameLC10"; } }
        public static string SceneName_GM_LC12 { get { return "sceneGameLC12"; } }
        public static string SceneName_GM_LCHR { get { return "sceneGameHorseRace"; } }
        public static string SceneName_GM_LCCard { get { return "sceneGameLCard"; } }
        public static string SceneName_GM_LCAB { get { return "sceneGameAndarBahar"; } }
        public static string SceneName_GM_Rashi { get { return "sceneGameRashi"; } }
        
        public static string SceneName_ErrorDialog { get; } =   "sceneErrorDialog";
        public static string SceneName_TicketDetails { get; } =   "sceneTicketDetailsNew";
        public static string SceneName_Settings { get; } =   "sceneSettings";
        public static string SceneName_LogReport { get; } =   "sceneLogData";
        public static string SceneName_Updater { get; } =   "sceneUpdater";
        public static string SceneName_ChangePassword { get; } =   "scenePassword";
        public static string SceneName_Message { get; } =   "sceneMessage";
        public static string SceneName_MigrationWindow { get; } =   "SceneMigrationWindow";
        /// <summary>
        /// User-facing error and status texts, read by scripts such as the start and terms pages,
        /// which show Message_PleaseWait in a popup before changing scene.
        /// </summary>
        public static string Error_Code_NetworkIssue { get; } = "Network problem.";
        public static string Error_Code_LoginProblem { get; } = "Login error.";
        public static string Error_Code_InvalidCredential { get; } = "Invalid username.";
        public static string Error_Code_ServerDisconnected { get; } = "Network error.";
        public static string Error_Code_ServerError { get; } = "Server not responding.";
        public static string Error_Code_UnableToGetDrawDetails { get; } = "Error in fetching draw.";
        public static string Error_Code_InternalSystemError { get; } = "Internal error.";
        public static string Error_Code_System_Bug { get; } = "Unknown error. contact administrator.";
        public static string Error_Code_RequiredInput { get; } = "Invalid input";
        public static string Error_Code_UpdaterMissing { get; } = "Update pending.";
        public static string Message_NewVersion { get; }  =  "New version available.";
        public static string Message_BetTimeOver { get; }=   "Time over. Wait for next draw." ; 
        public static string Message_TicketPostSucceded { get; } =   "YOUR BET HAS BEEN ACCEPTED WITH ID:";
        public static string Message_TicketPostError { get; }  =  "Unable to post bet details." ; 
        public static string Message_PlaceYourBetPlz { get; }  =  "Place your bets please";
        public static string Message_NoMoreBet { get; }   =    "No more play" ;
        public static string Message_LastChance { get; }  =  "Last chance" ; 
        public static string Message_BoardCleared { get; } =  "Board cleared." ; 
        public static string Message_BoardMultiplied { get; }  =  "Item multiplied." ; 
        public static string Message_BoardRepeated { get; }  =   "Item Repeated.";
        public static string Message_PleaseWait { get; } =   "Please wait..." ;
            public static string Message_Saved { get; } =   "Successfully saved.";
        public static string Message_LimitExceeded { get; } =   "NOT ENOUGH POINTS AND TOP UP YOUR ACCOUNT";
            public static string Message_LimitExceededPopup { get; } =   "PLEASE TOP UP YOUR ACCOUNT";
        public static string Message_ClaimSuccedded { get; } =   "TICKET CLAIM SUCCESSFULL";
        public static string Message_ClaimNotFound { get; } = "INVALID CLAIM";
        public static string Message_TicketClaimError { get; } = "Action not allowed.";
        public static string Message_CancelSuccedded { get; } = "Ticket cancellled.";
        public static string Message_CancelNotAllowed { get; } = "Action not allowed.";
        public static string Message_TicketCancelError { get; } = "Action not allowed";
        public static string Message_TicketDetailsError { get; } =   "Ticket list fetching error.";
        public static string Message_TicketDataLoad{ get; } =   "Ticket list fetching error.";
        public static string Message_PasswordBlank { get; } = "Invalid Password.";
        public static string Message_PasswordNotMatch { get; } = "Invalid Password.";
        public static string Message_PasswordMinRequire { get; } = "Min. 5 character required.";
        public static string Message_UnableToCollectReport { get; } = "Retailer report not found.";
        public static string Message_UpdateToContinue { get; } = " Update required.";
        public static string Message_DownloadCompleted { get; } =   "Installing...";

        public static string Key_UserName { get; } = "UsernameSecured";
        public static string Key_Password { get; } = "PasswordSecured";
        public static string key_PrinterAddress { get; } = "PrinterAddress";
        public static string key_PrinterName { get; } = "PrinterName";
        public static string key_FavList { get; } = "favGameList";
        public static string key_TicketViewPrefab { get; } = "TicketViewPrefab";
        public static string Key_SystemID { get; } = "Key_SystemID";
        public static string key_PrinterMode { get; } = "key_PrinterMode";
        public static string Message_PointLogLoad { get; } = "Log data not found.";
        public static string Message_PrinterNotSelected { get; } = "Select printer first.";
        public static string Message_BluetoothNotReady { get; } = "Bluetooth not ready.";
        public static string Message_LimitLow { get; } = "Check minimum bet point.";
        public static string Message_LowBalance { get; } = "Low Limit.";
        public static string Message_InputBarcode { get; } = "Barcode missing.";
        public static string Message_Removed { get; } = "Removed.";
        public static string Message_BetInProgress { get; } = "Previous bet in progress.";
        public static string Message_BalanceUpdated { get; } = "Balance update.";
        public static string Message_SingleItemAllowed { get; } = "Only 1 position allowed.";
        public static string Message_Authentication { get; } = "Contact Back Office.";

        #endregion
    }
    public static class Static_Function
    {
        #region Function
        public enum PlayButtonVisibility
        {
            AllDisableWithDouble,
            AllDisableWithRepeat,
            AllEnableWithDouble,
            OnlyRepeatEnable
        }
        public enum MathAction
        {
            Add,
            Substract,
            Fixed
        }
        /// <summary>
        /// Returns at most maxLength leading characters. Null or empty input comes back unchanged,
        /// and Math.Min keeps Substring inside the string, so "ABCDEFG" with 4 gives "ABCD" while
        /// "ABC" with 4 gives "ABC". A negative maxLength makes Substring throw.
        /// </summary>
        public static string TruncateLongString(string str, int maxLength)
        {
            if (string.IsNullOrEmpty(str))
                return str;
            return str.Substring(0, Math.Min(str.Length, maxLength));
        }
        /// <summary>
        /// Chooses a display colour for a roulette result string. "0" and "00" are green and
        /// numbers in Red are red. Everything else, including unrecognised text, is black, or white
        /// when ReverBlack is set. With IsMini, the checks after the main choice override two
        /// numbers, so "11" becomes red and "12" becomes black, or white when ReverBlack is also
        /// set.
        /// </summary>
        public static Color RouletteColorByResult(string result, bool IsMini = false,bool ReverBlack=false)
        {
            string[] Red = { "1", "3", "5", "7", "9", "12", "14", "16", "18", "19", "21", "23", "25", "27", "30", "32", "34", "36" };
            Color resultcolor;
            if (new[] { "0", "00" }.Contains(result))
            {
                resultcolor = Color.green;
            }
            else if (Red.Contains(result))
            {
                resultcolor = Color.red;
            }
            else if (ReverBlack)
            {
                resultcolor = Color.white;
            }
            else
            {
                resultcolor = Color.black;
            }

            if (IsMini&&result=="11")
            {
                resultcolor = Color.red;
            }
            if (IsMini && result == "12")
            {
                resultcolor = Color.black;
            }
            // Runs after the IsMini "12" rule so that result "12" with IsMini and ReverBlack ends
            // as white instead of black; reversing these two checks would lose the white case.
            if (IsMini && result == "12" && ReverBlack)
            {
                resultcolor = Color.white;
            }
          
            return resultcolor;
        }
        /// <summary>
        /// Red for "1", "2", "5", "6", "9" and "10"; any other string, including one outside 1 to
        /// 12 or not a number, is black.
        /// </summary>
        public static Color LC12ColorByResult(string result)
        {
            string[] Red = { "1","2", "5", "6", "9","10" };
            Color resultcolor;
            if (Red.Contains(result))
            {
                resultcolor = Color.red;
            }
            else 
            {
                resultcolor = Color.black;
            }
           
            return resultcolor;
        }

        /// <summary>
        /// Red for the odd results "1" to "11" and black otherwise, so "12" or an unknown string
        /// gives black.
        /// </summary>
        public static Color LCHorseColorByResult(string result)
        {
            string[] Red = { "1", "3", "5", "7", "9", "11" };
            Color resultcolor;
            if (Red.Contains(result))
            {
                resultcolor = Color.red;
            }
            else
            {
                resultcolor = Color.black;
            }

            return resultcolor;
        }


        /// <summary>
        /// Maps results "1" to "12" to fixed horse names. Matching is exact on the string, so "01"
        /// or " 1" returns the empty string like any other unknown value.
        /// </summary>
        public static string GetHorseNameByResult(string result)
        {
            switch(result)
            {
                case "1":
                    return "CHETAK";
                case "2":
                    return "LUCKY";
                case "3":
                    return "BAAZIGAR";
                case "4":
                    return "JEET";
                case "5":
                    return "TIGER";
                case "6":
                    return "ROCKY";
                case "7":
                    return "TOOFAN";
                case "8":
                    return "RANGEELA";
                case "9":
                    return "ARJUN";
                case "10":
                    return "ROYAL";
                case "11":
                    return "TARZAN";
                case "12":
                    return "STAR";
                default:
                    return string.Empty;
            }
        }

        #endregion 
        #region Function
        /// <summary>
        /// Returns the image index 0 to 5 for a symbol name. Matching is case-sensitive, and an
        /// unknown name returns 0, the same as "Crown", so a miss cannot be told apart from that
        /// symbol.
        /// </summary>
        public static int GetImageIndexByName_CrownAnchor(string result)
        {
            switch(result)
            {
                case "Crown":
                    return 0;
                case "Anchor":
                    return 1;
                case "Diamond":
                    return 2;
                case "Spade":
                    return 3;
                case "Club":
                    return 4;
                case "Heart":
                    return 5;
                default:
                    return 0;
            }
        }
        /// <summary>
        /// Returns a board name prefix for a chance ID: 1 gives "A-" and 2 gives "B-". ID 3, like
        /// any other ID, gives an empty string, so the result can be prepended without a null
        /// check.
        /// </summary>
        public static string GetBoardNameByChance(int ChanceID)
        {
            switch (ChanceID)
            {
                case 1:
                    return "A-";
                case 2:
                    return "B-";
                case 3:
                    return "";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Returns a one-character string. The input must hold at least one character, since
        /// Substring(0, 1) throws on an empty string and calling it on null throws as well.
        /// </summary>
        public static string GetFirstCharacter(string myString)
        {
            return myString.Substring(0, 1);
        }

        /// <summary>
        /// Shifts list items towards the end in place, dropping the last shifts items and filling
        /// the first shifts slots with default(T); the list length does not change. The copy loop
        /// runs from the back so each item is read before its slot is overwritten: [a, b, c, d]
        /// with shifts 1 copies c, b, a into indexes 3, 2, 1, then resets index 0, giving [default,
        /// a, b, c]. shifts is expected to be between 0 and lst.Count.
        /// </summary>
        public static void ShiftRight<T>(List<T> lst, int shifts)
        {
            for (int i = lst.Count -shifts-1; i >= 0; i--)
            {
                lst[i + shifts] = lst[i];
            }
            for (int i = 0; i < shifts; i++)
            {
                lst[i] = default(T);
            }
        }
        #endregion
    }
}
