using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using android.bluetooth;
using Assets.scripts.Print;
using com.tinyg.print_usb_otg_unity;
using Example;
using Models;
using Static;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Models.TicketPost_Request;

namespace Tests
{
    public class PrintTests : IDisposable
    {
        /// <summary>
        /// A new writer for each test instance, so one test's print-out never reaches another
        /// test's asserts.
        /// </summary>
        readonly StringWriter paper = new StringWriter();
        /// <summary>
        /// Saved before the constructor swaps writers so Dispose can restore it; Console.Out is
        /// process-wide, and without the restore later output would keep going into a finished
        /// test's writer.
        /// </summary>
        readonly TextWriter console = Console.Out;
        /// <summary>
        /// Set by Open through its out parameter; the tests read its text and color.
        /// </summary>
        Text popup;

        public PrintTests()
        {
            // These static stores outlive a test instance, so each is emptied or reset here; the
            // retailer turns on all three receipt kinds so no receipt is skipped by those flags
            // unless a test replaces the retailer.
            PlayerPrefs.DeleteAll();
            Scenes.Open<startpageScript>();
            Static_PrinterVariable.IsConnected = false;
            Static_PrinterVariable.HasError = false;
            Static_RuntimeVariable.Retailer_Data = new Retailer { Code = "RT1", IsPrintTicket = true, IsPrintCancel = true, IsPrintClaim = true };
            BluetoothAdapter.PairedPrinters.Clear();
            BluetoothAdapter.PairedPrinters["AA:BB"] = "BT-58";
            PrinterConnectorUSB.Attached.Clear();
            PrinterConnectorUSB.Attached.Add(new PrinterConnectorUSB.Device { Id = 7, Name = "USB-80", ProductName = "POS80", ManufactureName = "Maker" });
            // Redirected last, so only output from the test body lands in paper.
            Console.SetOut(paper);
        }

        public void Dispose() => Console.SetOut(console);

        /// <summary>
        /// A null mode leaves the key unset, so the handler uses its default, which
        /// Start_PicksTheSavedMode expects to be Bluetooth; the key is written before the scene
        /// opens because the test expects the mode to be read on opening.
        /// </summary>
        PrintHandler Open(string mode)
        {
            if (mode != null)
            {
                ZPlayerPrefs.SetString(Static_FixedVariable.key_PrinterMode, mode);
            }
            return Scenes.OpenPrinter(out popup);
        }

        /// <summary>The callback proxy that a wrapper hands to the Java side.</summary>
        static AndroidJavaProxy Proxy(PrintHandler printer, string wrapperField, string proxyField)
        {
            // Reads two levels of private instance fields by name: the wrapper field on
            // PrintHandler, then the proxy field on that wrapper. If a field is renamed, GetField
            // returns null and the next GetValue throws, so these strings must follow the field
            // names.
            var wrapper = typeof(PrintHandler).GetField(wrapperField, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(printer);
            return (AndroidJavaProxy)wrapper.GetType().GetField(proxyField, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(wrapper);
        }

        static void PrintAll(PrintHandler printer, int items = 5, bool doubleRow = true)
        {
            // A fixed time keeps every receipt the same from run to run; items = 5 gives details
            // a/1 through e/5, which the asserts expect as a-1 to e-5.
            var time = new DateTime(2026, 12, 14, 18, 30, 0);
            var details = Enumerable.Range(1, items).Select(i => new TicketDetails { Item = ((char)('a' + i - 1)).ToString(), Point = i }).ToList();
            // One call per receipt kind in this order, so the test print comes last; the USB test
            // relies on that when it checks how the paper ends.
            printer.PrintTicket("D1", 4, time, time, 15, details, "BC123", false, doubleRow, GameType.GM_AR);
            printer.PrintCancel("D1", 11, 4, time, 15, time);
            printer.PrintClaim("D1", 12, 4, time, 15, 90, time);
            printer.PrintReport("Shop", time, time, 100, 90, 80, 7, 1, 12, time);
            printer.TestPrint();
        }

        /// <summary>
        /// null and "0" both give Bluetooth and only "1" gives USB; USB devices come through
        /// PrinterListCallback instead, as Usb_ListsConnectsAndPrints shows.
        /// </summary>
        [Theory]
        [InlineData(null, false)]
        [InlineData("0", false)]
        [InlineData("1", true)]
        public void Start_PicksTheSavedMode(string mode, bool usb)
        {
            var printer = Open(mode);
            // Only the Bluetooth mode lists printers at once.
            Assert.Equal(usb, printer.PrinterList() == null);
        }

        [Fact]
        public void Bluetooth_ListsChoosesAndConnects()
        {
            var printer = Open(null);
            // Connecting before any printer has been saved is expected only to prompt for a
            // choice.
            printer.ConnectPrinter();
            Assert.Equal("Select printer first.", popup.text);

            var paired = printer.PrinterList();
            Assert.Equal("BT-58", paired["AA:BB"]);
            printer.SavePrinterAddress("AA:BB", paired["AA:BB"]);
            Assert.Equal("Bluetooth printer connected.", popup.text);
            Assert.True(Static_PrinterVariable.IsConnected);

            // Clearing the popup first lets the empty check prove that a second connect while
            // already connected shows no message at all.
            popup.text = string.Empty;
            printer.ConnectPrinter();
            Assert.Equal(string.Empty, popup.text);
        }

        [Fact]
        public void Bluetooth_PrintsEveryReceipt()
        {
            var printer = Open(null);
            printer.SavePrinterAddress("AA:BB", "BT-58");
            // Two runs, five items in double rows and then two items one per line, so both layouts
            // end up on the same paper.
            PrintAll(printer);
            PrintAll(printer, 2, false);

            var text = paper.ToString();
            // Double rows pair items with four spaces and leave an odd last item alone on its
            // line, just before the ticket ID; the single-row check cannot match the first run,
            // where a-1 and b-2 share a line.
            Assert.Contains("a-1    b-2" + Environment.NewLine + "c-3    d-4" + Environment.NewLine + "e-5" + Environment.NewLine + "Ticket ID#BC123", text);
            Assert.Contains("a-1" + Environment.NewLine + "b-2" + Environment.NewLine, text);
            foreach (var title in new[] { "CANCEL RECEIPT", "CLAIM RECEIPT", "RETAILER SALE REPORT", "TEST PRINT" })
            {
                Assert.Contains(title, text);
            }
            Assert.Contains("Claim Point: 90", text);
        }

        [Fact]
        public void ReceiptsOffForTheRetailer_PrintNothing()
        {
            var printer = Open(null);
            printer.SavePrinterAddress("AA:BB", "BT-58");
            // A default Retailer leaves the three print flags unset; the report is expected to
            // print anyway, which shows that printing itself still works.
            Static_RuntimeVariable.Retailer_Data = new Retailer();
            PrintAll(printer);

            var text = paper.ToString();
            Assert.DoesNotContain("Ticket ID#", text);
            Assert.DoesNotContain("CANCEL RECEIPT", text);
            Assert.DoesNotContain("CLAIM RECEIPT", text);
            Assert.Contains("RETAILER SALE REPORT", text);
        }

        [Fact]
        public void Usb_ListsConnectsAndPrints()
        {
            var printer = Open("1");
            Dictionary<string, string> devices = null;
            printer.PrinterListCallback(list => devices = list);
            Assert.Equal(new[] { "USB-80#7" }, devices.Keys);

            // Connecting needs the Id after # to match an attached device, as the next test shows
            // with Id 9.
            printer.SavePrinterAddress("USB-80#7", "USB-80");
            Assert.Equal("USB-80 printer connected.", popup.text);
            PrintAll(printer);

            var text = paper.ToString();
            Assert.Contains("a-1    b-2" + Environment.NewLine + "c-3    d-4" + Environment.NewLine + "e-5" + Environment.NewLine, text);
            Assert.Contains("[QR BC123]", text);
            foreach (var title in new[] { "CANCEL RECEIPT", "CLAIM RECEIPT", "RETAILER SALE REPORT" })
            {
                Assert.Contains(title, text);
            }
            Assert.EndsWith("PLAY GALREREL" + Environment.NewLine + "- - - - - - - - cut - - - - - - - -" + Environment.NewLine, text);
        }

        [Fact]
        public void Usb_UnattachedIdCannotConnect_ThenTriesAgain()
        {
            var printer = Open("1");
            printer.SavePrinterAddress("Other#9", "Other");
            Assert.Equal("Cannot connect to printer.", popup.text);
            Assert.True(Static_PrinterVariable.HasError);

            // With nothing connected, Prepare is false, so the test print is expected to stop at a
            // popup and leave the paper empty.
            printer.TestPrint();
            Assert.Equal("USB not prepared.", popup.text);
            Assert.Equal(string.Empty, paper.ToString());

            // After the error, saving a printer again and reconnecting both try anew.
            printer.SavePrinterAddress("USB-80#7", "USB-80");
            Assert.Equal("USB-80 printer connected.", popup.text);
            // Saving Other#9 again fails while nothing with Id 9 is attached; once it is attached,
            // ConnectPrinter retries the saved address and succeeds.
            printer.SavePrinterAddress("Other#9", "Other");
            PrinterConnectorUSB.Attached.Add(new PrinterConnectorUSB.Device { Id = 9, Name = "Other" });
            printer.ConnectPrinter();
            Assert.Equal("Other printer connected.", popup.text);
        }

        [Fact]
        public void PrinterStateErrorAndEvent_SetFlagsAndShowPopups()
        {
            var printer = Open(null);
            // The handler's state and error callbacks are called directly, with no device behind
            // them.
            printer.onState(Static_PrinterVariable.USB_STATE_CONNECTED);
            Assert.True(Static_PrinterVariable.IsConnected);
            Assert.Equal("USB printer connected.", popup.text);

            printer.onError(3);
            Assert.True(Static_PrinterVariable.HasError);
            Assert.Equal("Printer error. code:3", popup.text);

            // The WIFI disconnected state clears both flags even though the earlier connect was
            // USB; HasError being false again is what lets the assert after the event show that
            // the event set it.
            printer.onState(Static_PrinterVariable.WIFI_STATE_DISCONNECTED);
            Assert.False(Static_PrinterVariable.IsConnected || Static_PrinterVariable.HasError);
            Assert.Equal(Color.red, popup.color);

            // The printer library fires its event through the proxy as a Java object.
            var javaEvent = new AndroidJavaObject("com.example.hoinprinterlib.module.PrinterEvent", Static_PrinterVariable.CONTEXT_ERROR, null);
            // Fired as the Java side would, through the proxy held in the handler's
            // androidPrintWrapper field.
            Proxy(printer, "androidPrintWrapper", "callback").Invoke("onEvent", new object[] { javaEvent });
            Assert.True(Static_PrinterVariable.HasError);
            Assert.Equal("Printer context error.", popup.text);
        }

        [Fact]
        public void UsbCallbacks_DetachedNotFoundAndPrintError()
        {
            var printer = Open("1");
            printer.SavePrinterAddress("USB-80#7", "USB-80");
            // The USB wrapper's proxy, taken after a real connect so that plugin callbacks act on
            // a connected printer.
            var java = Proxy(printer, "thermalUSBPrintWrapper", "pluginCallback");

            // A detach is expected only to show a popup and leave IsConnected true; the print
            // error that follows is what clears it.
            java.Invoke("OnUSBDettack", new object[0]);
            Assert.Equal("Printer detached.", popup.text);
            Assert.True(Static_PrinterVariable.IsConnected);

            java.Invoke("OnPrintError", new object[] { 5 });
            Assert.Equal("Printer error. code:5", popup.text);
            Assert.False(Static_PrinterVariable.IsConnected);
            Assert.True(Static_PrinterVariable.HasError);

            PrinterConnectorUSB.Attached.Clear();
            printer.PrinterListCallback(list => { });
            Assert.Equal("Printer not found.", popup.text);
            Assert.False(Static_PrinterVariable.HasError);
        }
    }
}
