// The example: plays the engine's part for the start page, the terms screen, a game screen's
// printer and its result wheel, and prints what each shows.
using System;
using System.Collections.Generic;
using System.Linq;
using android.bluetooth;
using Assets.scripts.Print;
using Assets.scripts.Utility;
using Assets.scripts.Wheel;
using com.tinyg.print_usb_otg_unity;
using Models;
using Static;
using UnityEngine;
using UnityEngine.SceneManagement;
using static Models.TicketPost_Request;

namespace Example
{
    /// <summary>
    /// Main runs its steps on shared static state: the active scene,
    /// Static_RuntimeVariable.Retailer_Data, ZPlayerPrefs and Static_PrinterVariable all carry over
    /// from one step to the next, so the order of the calls matters.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Prints the popup's text and colour with whatever scene is active at that moment, so a
        /// scene change caused by the preceding click shows up in the same line.
        /// </summary>
        static void Show(string what, UnityEngine.UI.Text popup)
        {
            Console.WriteLine($"{what}: popup \"{popup.text}\" {popup.color}, scene {SceneManager.GetActiveScene().name}");
        }

        public static void Main()
        {
            SceneManager.LoadScene(Static_FixedVariable.SceneName_Home);
            var start = Scenes.Open<startpageScript>();
            Console.WriteLine("Start page open: the secured store is set up");
            // Raises an update error on the start page; the next line reports which scene is
            // active afterwards and whether the error box is still shown.
            start.Script.OnSystemError_Handler(ErrorCategory.Update);
            Console.WriteLine($"Update error: scene {SceneManager.GetActiveScene().name}, error box shown: {start.ErrorBox.gameObject.activeSelf}");

            // A fresh start page is built, so the Close step starts from a new screen and not from
            // the one the update error acted on.
            SceneManager.LoadScene(Static_FixedVariable.SceneName_Home);
            start = Scenes.Open<startpageScript>();
            start.Script.BtnClick_OnCloseUpdate();
            Show("Close on the update box", start.PopupText);
            Console.WriteLine("  error box shown: " + start.ErrorBox.gameObject.activeSelf);

            start.Script.PlayButtonClick();
            Show("Play", start.PopupText);
            // Play may leave the home scene; the terms screen is built and Agree pressed only when
            // Play has made the terms scene active.
            if (SceneManager.GetActiveScene().name == Static_FixedVariable.SceneTerms_Condition)
            {
                var terms = Scenes.Open<termsCondotionScript>();
                terms.Script.AgreeButtonClick();
                Show("Agree", terms.PopupText);
            }

            // The login fills the retailer.
            Static_RuntimeVariable.Retailer_Data = new Retailer { Code = "RT1001", IsPrintTicket = true, IsPrintCancel = true, IsPrintClaim = true, ShowJackpot = true };
            // SceneNameByGameTypeID takes the numeric game type ID, so the enum is cast: GM_AR
            // passes 4.
            SceneManager.LoadScene(Static_FixedVariable.SceneNameByGameTypeID((int)GameType.GM_AR));
            Printing();
            Wheel();
        }

        static void Receipts(PrintHandler printer, GameType game)
        {
            var now = new DateTime(2026, 12, 14, 18, 25, 0);
            // Each item's points are ten times its position: 7 gets 10, 12 gets 20, 00 gets 30, 25
            // gets 40 and 36 gets 50, so the total passed on is 150.
            var items = new[] { "7", "12", "00", "25", "36" }.Select((x, i) => new TicketDetails { Item = x, Point = 10 * (i + 1) }).ToList();
            // The draw time is now plus five minutes, 18:30, which matches the draw name; the
            // ticket time is 18:25.
            printer.PrintTicket("18:30", (int)game, now.AddMinutes(5), now, items.Sum(x => x.Point), items, "4711000123", false, true, game);
            // The play point of 150 equals the ticket's total above, and the cancel time is 18:26.
            printer.PrintCancel("18:30", 123, (int)game, now.AddMinutes(5), 150, now.AddMinutes(1));
            // The claim belongs to the earlier draw: now minus ten minutes is 18:15, which matches
            // its draw name.
            printer.PrintClaim("18:15", 118, (int)game, now.AddMinutes(-10), 20, 720, now);
            printer.PrintReport("Corner Shop", now.Date, now.Date, 1500, 800, 720, 75, 0, 705, now);
            printer.TestPrint();
        }

        static void Printing()
        {
            Console.WriteLine("--- Bluetooth printer");
            // Pairs one printer, keyed by address with its name as the value, before the printer
            // screen opens.
            BluetoothAdapter.PairedPrinters["00:11:22:33:44:55"] = "BT-58";
            var printer = Scenes.OpenPrinter(out var popup);
            printer.ConnectPrinter();
            Show("Connect with no printer saved", popup);
            // Each paired printer is saved in turn, so with several the last one saved wins; here
            // there is only 00:11:22:33:44:55.
            foreach (var paired in printer.PrinterList())
            {
                Console.WriteLine($"Paired: {paired.Key} {paired.Value}");
                printer.SavePrinterAddress(paired.Key, paired.Value);
            }
            Show("Printer chosen", popup);
            Receipts(printer, GameType.GM_AR);

            Console.WriteLine("--- USB printer, chosen on the settings screen; the app starts again");
            // The mode is written before the second printer screen is built, so that screen starts
            // with it already stored.
            ZPlayerPrefs.SetString(Static_FixedVariable.key_PrinterMode, "1");
            // IsConnected is static and outlives the first printer screen, so it is cleared here;
            // otherwise the USB run would start with whatever the Bluetooth run left in it.
            Static_PrinterVariable.IsConnected = false;
            PrinterConnectorUSB.Attached.Add(new PrinterConnectorUSB.Device { Id = 7, Name = "USB-80", ProductName = "POS80", ManufactureName = "Thermal Co", Protocol = 0 });
            printer = Scenes.OpenPrinter(out popup);
            var devices = new Dictionary<string, string>();
            // The loop below reads devices only after this call returns, so it sees the list only
            // if the callback runs during the call.
            printer.PrinterListCallback(list => devices = list);
            foreach (var device in devices.Keys)
            {
                Console.WriteLine("Attached: " + device);
                // The key is split at '#', and the part before the first '#' is saved as the name.
                printer.SavePrinterAddress(device, device.Split('#')[0]);
            }
            Show("Printer chosen", popup);
            Receipts(printer, GameType.GM_AR);
        }

        static void Wheel()
        {
            Console.WriteLine("--- Result wheel");
            var roulette = Scenes.OpenWheel(SpinWheel.WheelStyle.RouletteWheel, GameType.GM_AR);
            Scenes.Spin(roulette, "00");
            // Unity keeps each z angle in 0 to 360, so their difference lies between -360 and 360,
            // and adding 360 before the modulo puts it in 0 to 360. For example, ball 30 and wheel
            // 350 give (30 - 350 + 360) % 360 = 40.
            Console.WriteLine($"Roulette: ball at {(roulette.Ball.transform.eulerAngles.z - roulette.Wheel.transform.eulerAngles.z + 360) % 360:0}° to the wheel, ball size {roulette.Ball.GetComponent<RectTransform>().sizeDelta}, preview {roulette.PreviewResult.text} {roulette.PreviewResult.color} {roulette.PreviewDrawTime.text}");

            var triple = Scenes.OpenWheel(SpinWheel.WheelStyle.TripleWheel, GameType.GM_TCA);
            Scenes.Spin(triple, "123");
            Console.WriteLine("Triple wheel highlights: " + string.Join(" ", triple.Highlights.Select(x => x.text)));

            var slots = Scenes.OpenWheel(SpinWheel.WheelStyle.SplitSlot, GameType.GM_ER);
            // For "3X", GetWheelAngle falls back to the multipliers "N", "2X" to "10X": index 2 of
            // 10 gives 2 * 360 / 10 = 72.
            Scenes.Spin(slots, "1025", "3X");
            // A reel's position can be negative or beyond -360, so the modulo is taken twice: -100
            // gives (-100 + 360) % 360 = 260.
            var reels = new[] { slots.Slot1, slots.Slot2, slots.SlotX }.Select(x => (x.transform.localPosition.y % 360 + 360) % 360);
            Console.WriteLine($"Split slot reels at {string.Join(", ", reels)}; preview {slots.PreviewResult.text} {slots.PreviewMultiply.text}");
        }
    }
}
