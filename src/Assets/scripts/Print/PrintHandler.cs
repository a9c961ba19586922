/*
 * Routes ticket, cancel, claim and sale-report printing, plus printer selection and connection, to
 * one of two Android printer back ends chosen once in Start from a saved mode value. PrintHandler
 * applies the retailer's print switches, calls the chosen back end, and turns its callbacks into
 * popups and into the shared Static_PrinterVariable.IsConnected and HasError flags.
 * USBThermalPrintWrapper drives a Java USB printer object through AndroidJavaObject calls and
 * builds each receipt as a series of centering, image, text, QR and cut commands.
 * AndroidPluginUSBCallback takes the Java side's events, parses their delimited strings and hands
 * the results to the delegates that PrintHandler passes to Init. The USB print methods return
 * without printing unless IsConnected is already set, so a connect must report success first.
 */
using Models;
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Text;
using static Assets.scripts.Print.Static_PrinterVariable;
using System.Linq;
using TinyG.PrintBlueToothPlugin;
using static Models.TicketPost_Request;
using Static;

namespace Assets.scripts.Print
{

    /// <summary>
    /// Front end for all printing in the scene; exactly one of the two wrapper fields is created in
    /// Start and every public method branches on printerMode to reach it.
    /// </summary>
    public class PrintHandler : MonoBehaviour
    {
        [SerializeField]
        public popupScript popupMsg;

        /// <summary>
        /// Set by PrinterListCallback and read only by the USB device-list handler, so in mode 0 it
        /// is stored but never invoked here.
        /// </summary>
        private Action<Dictionary<string, string>> _PrinterListCallback;
        private AndroidPrintWrapper androidPrintWrapper;
        private USBThermalPrintWrapper thermalUSBPrintWrapper;
        /// <summary>
        /// 0 selects AndroidPrintWrapper and any other value selects the USB wrapper; only Start
        /// assigns it, and the wrapper of the other mode stays null.
        /// </summary>
        private int printerMode = 0;

        private void Start()
        {
            // With no saved key the mode stays 0; the value is stored as a string, so
            // Convert.ToInt32 throws FormatException on non-numeric text.
            if (ZPlayerPrefs.HasKey(Static_FixedVariable.key_PrinterMode))
            {
                printerMode = Convert.ToInt32(ZPlayerPrefs.GetString(Static_FixedVariable.key_PrinterMode));
            }
            if (printerMode == 0)
            {
                androidPrintWrapper = new AndroidPrintWrapper();
                // These three handlers become the targets of the mode-0 printer's state, error and
                // event reports.
                androidPrintWrapper.Init(onState, onError, onEvent);
            }
            else
            {
                thermalUSBPrintWrapper = new USBThermalPrintWrapper();
                // The seven handlers map one to one onto Init's parameters by position, so their
                // order must match Init's signature.
                thermalUSBPrintWrapper.Init(OnConnectedUSB, OnGetListDeviceSuccessUSB, OnNotFoundAnyDeviceUSB, OnCanNotConnectDeviceUSB, OnPrintErrorUSB, OnDetachedUSB, USBNotPrepare);
            }
        }

        public void PrintTicket(string drawName, int gameID, DateTime drawTime, DateTime TicketTime, decimal totalPoint, List<TicketDetails> Details, string barcode, bool Duplicate, bool DoubleRow, GameType gameType)
        {
            // The retailer's IsPrintTicket switch turns ticket printing off entirely; the call
            // then does nothing and reports nothing.
            if (!Static_RuntimeVariable.Retailer_Data.IsPrintTicket)
            {
                return;
            }

            // Converts each ticket detail into the print model, turning Point into its default
            // ToString text; an empty Details list gives an empty item list.
            List<PrintItems> printitems = Details.Select(x => new PrintItems
            {
                Item = x.Item,
                Point = x.Point.ToString()
            }).ToList();

            if (printerMode == 0)
            {
                androidPrintWrapper.PrintTicket(Static_BrandVariable.BrandName, Static_RuntimeVariable.Retailer_Data.Code, drawName, gameID, drawTime, TicketTime, totalPoint, printitems, barcode, Static_BrandVariable.PrintLogoLocation, Duplicate, DoubleRow);
            }
            else
            {
                thermalUSBPrintWrapper.PrintTicket(Static_BrandVariable.BrandName, Static_RuntimeVariable.Retailer_Data.Code, drawName, gameID, drawTime, TicketTime, totalPoint, printitems, barcode, Static_BrandVariable.PrintLogoLocation, Duplicate, DoubleRow);
            }
        }

        /// <summary>
        /// Same pattern as PrintTicket, gated by IsPrintCancel instead.
        /// </summary>
        public void PrintCancel(string drawName, int ticketID, int gameID, DateTime drawtime, decimal playPoint, DateTime cancelTime)
        {
            if (!Static_RuntimeVariable.Retailer_Data.IsPrintCancel)
            {
                return;
            }

            if (printerMode == 0)
            {
                androidPrintWrapper.PrintCancel(Static_BrandVariable.BrandName, Static_RuntimeVariable.Retailer_Data.Code, drawName, ticketID, gameID, drawtime, playPoint, cancelTime, Static_BrandVariable.PrintLogoLocation);
            }
            else
            {
                thermalUSBPrintWrapper.PrintCancel(Static_BrandVariable.BrandName, Static_RuntimeVariable.Retailer_Data.Code, drawName, ticketID, gameID, drawtime, playPoint, cancelTime, Static_BrandVariable.PrintLogoLocation);
            }
        }

        /// <summary>
        /// Same pattern as PrintTicket, gated by IsPrintClaim instead.
        /// </summary>
        public void PrintClaim(string drawName, int ticketID, int gameID, DateTime drawtime, decimal playPoint, decimal claimPoint, DateTime ClaimTime)
        {
            if (!Static_RuntimeVariable.Retailer_Data.IsPrintClaim)
            {
                return;
            }

            if (printerMode == 0)
            {
                androidPrintWrapper.PrintClaim(Static_BrandVariable.BrandName, Static_RuntimeVariable.Retailer_Data.Code, drawName, ticketID, gameID, drawtime, playPoint, claimPoint, ClaimTime, Static_BrandVariable.PrintLogoLocation);
            }
            else
            {
                thermalUSBPrintWrapper.PrintClaim(Static_BrandVariable.BrandName, Static_RuntimeVariable.Retailer_Data.Code, drawName, ticketID, gameID, drawtime, playPoint, claimPoint, ClaimTime, Static_BrandVariable.PrintLogoLocation);
            }
        }

        /// <summary>
        /// Unlike the other print methods, the report has no retailer switch and is always passed
        /// on to the active wrapper.
        /// </summary>
        public void PrintReport(string retailerName, DateTime reportDateFrom, DateTime reportDateTo, decimal totalSalePoint, decimal totalWinPoint,
            decimal totalClaimPoint, decimal totalCommiPoint, decimal totalBonusPoint, decimal totalNTP, DateTime reportTime)
        {
            if (printerMode == 0)
            {
                androidPrintWrapper.PrintSaleReport(Static_BrandVariable.BrandName, Static_RuntimeVariable.Retailer_Data.Code, retailerName, reportDateFrom, reportDateTo, totalSalePoint, totalClaimPoint, totalCommiPoint, totalBonusPoint, totalNTP, reportTime, Static_BrandVariable.PrintLogoLocation);
            }
            else
            {
                thermalUSBPrintWrapper.PrintSaleReport(Static_BrandVariable.BrandName, Static_RuntimeVariable.Retailer_Data.Code, retailerName, reportDateFrom, reportDateTo, totalSalePoint, totalClaimPoint, totalCommiPoint, totalBonusPoint, totalNTP, reportTime, Static_BrandVariable.PrintLogoLocation);
            }
        }

        /// <summary>
        /// Only mode 0 can return printers synchronously; in USB mode the result is null and the
        /// list arrives later through PrinterListCallback.
        /// </summary>
        public Dictionary<string, string> PrinterList()
        {
            if (printerMode == 0)
            {
                return androidPrintWrapper.PrinterList();
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Registers where an asynchronously delivered printer list goes; in USB mode it also
        /// starts the device scan, whose result comes back through OnGetListDeviceSuccessUSB.
        /// </summary>
        public void PrinterListCallback(Action<Dictionary<string, string>> PrinterListCallback)
        {
            // Stored before the scan starts so the list callback has a target if the Java side
            // answers immediately.
            _PrinterListCallback = PrinterListCallback;

            if (printerMode != 0)
            {
                thermalUSBPrintWrapper.CallPrinterList();
            }
        }

        /// <summary>
        /// In network mode the wrapper is destroyed and re-initialised before connecting so the new
        /// saved address is picked up; the USB wrapper reads the address from prefs at connect
        /// time, and its wrapper is destroyed first to clear an earlier error, which would block
        /// the connect.
        /// </summary>
        public void SavePrinterAddress(string printerAddress, string printerName)
        {
            if (printerMode == 0)
            {
                // The address and name are saved before the reconnect so the connect below works
                // with the new selection.
                androidPrintWrapper.SavePrinterAddress(printerAddress, printerName);

                // Destroy and Init must run in this order; connecting without the fresh Init would
                // keep the previously loaded address.
                androidPrintWrapper.Destroy();

                androidPrintWrapper.Init(onState, onError, onEvent);

                androidPrintWrapper.ConnectPrinter();
            }
            else
            {
                // Saving first matters because the USB ConnectPrinter reads the address back from
                // prefs.
                thermalUSBPrintWrapper.SavePrinterAddress(printerAddress, printerName);
                thermalUSBPrintWrapper.Destroy();
                thermalUSBPrintWrapper.ConnectPrinter();
            }
        }

        public void TestPrint()
        {
            if (printerMode == 0)
            {
                androidPrintWrapper.TestPrint(Static_BrandVariable.BrandName);
            }
            else
            {
                thermalUSBPrintWrapper.TestPrint(Static_BrandVariable.BrandName);
            }
        }

        /// <summary>
        /// Connects to the saved printer unless the shared flag says a connection already exists,
        /// warning the user when no printer has been chosen.
        /// </summary>
        public void ConnectPrinter()
        {
            // IsConnected is only cleared by disconnect, not-found, cannot-connect and print-error
            // callbacks or by the USB Destroy, so an existing connection is never reopened here.
            if (Static_PrinterVariable.IsConnected)
            {
                return;
            }

            // Starts empty so a missing key behaves like an unselected printer.
            string PrinterAddress = string.Empty;
            if (ZPlayerPrefs.HasKey(Static_FixedVariable.key_PrinterAddress))
            {
                PrinterAddress = ZPlayerPrefs.GetString(Static_FixedVariable.key_PrinterAddress);
            }

            if (printerMode == 0)
            {
                // In mode 0 only Bluetooth needs a saved address; other communication modes go on
                // to connect even when it is empty.
                if (string.IsNullOrEmpty(PrinterAddress) && Static_PrinterVariable.CommunicationMode == PrinterCommunicationMode.Bluetooth)
                {
                    popupMsg.ShowPopup(Static_FixedVariable.Message_PrinterNotSelected, Utility.ErrorSeverity.Warning);
                    return;
                }

                androidPrintWrapper.ConnectPrinter();
            }
            else
            {
                // The USB wrapper needs the saved address to get a device ID, so an empty one
                // always stops here with a warning.
                if (string.IsNullOrEmpty(PrinterAddress))
                {
                    popupMsg.ShowPopup(Static_FixedVariable.Message_PrinterNotSelected, Utility.ErrorSeverity.Warning);
                    return;
                }

                // Clears an earlier error, which would block the attempt.
                thermalUSBPrintWrapper.Destroy();
                // Destroy has just cleared HasError, so the wrapper's own HasError check will let
                // this attempt through.
                thermalUSBPrintWrapper.ConnectPrinter();
            }
        }

        /// <summary>
        /// Only the three connected and three disconnected codes change the flags; any other state
        /// code is ignored and shows no popup.
        /// </summary>
        public void onState(int state)
        {
            // A successful connect clears HasError as well, so an earlier error no longer blocks
            // later connects.
            if (state == BT_STATE_CONNECTED || state == USB_STATE_CONNECTED || state == WIFI_STATE_CONNECTED)
            {
                Static_PrinterVariable.IsConnected = true;
                Static_PrinterVariable.HasError = false;
                popupMsg.ShowPopup(Static_PrinterVariable.StatusByCode(state), Utility.ErrorSeverity.Success);
            }
            // A disconnect also clears HasError, treating the link as cleanly closed rather than
            // failed.
            if (state == BT_STATE_DISCONNECTED || state == USB_STATE_DISCONNECTED || state == WIFI_STATE_DISCONNECTED)
            {
                Static_PrinterVariable.IsConnected = false;
                Static_PrinterVariable.HasError = false;
                popupMsg.ShowPopup(Static_PrinterVariable.StatusByCode(state), Utility.ErrorSeverity.Danger);
            }
        }
        /// <summary>
        /// Sets HasError without touching IsConnected; the flag stays set until a connect or
        /// disconnect state, or a USB Destroy, clears it.
        /// </summary>
        public void onError(int errorCode)
        {
            Static_PrinterVariable.HasError = true;
            popupMsg.ShowPopup(Static_PrinterVariable.ErrorByCode(errorCode), Utility.ErrorSeverity.Danger);
        }
        /// <summary>
        /// The event is identified by its Event code; only CONTEXT_ERROR is shown.
        /// </summary>
        public void onEvent(PrinterEvent printerEvent)
        {
            // The event code is reused directly as the key for ErrorByCode, so it must share the
            // error-code numbering.
            int errorCode = printerEvent.Event;
            if (errorCode == CONTEXT_ERROR)
            {
                Static_PrinterVariable.HasError = true;
                popupMsg.ShowPopup(Static_PrinterVariable.ErrorByCode(errorCode), Utility.ErrorSeverity.Danger);
            }
        }

        /// <summary>
        /// info comes from the parsed OnUSBConnected string, so the popup shows the fourth
        /// '+'-separated field.
        /// </summary>
        private void OnConnectedUSB(InfoDeviceUsb info)
        {
            Static_PrinterVariable.IsConnected = true;
            Static_PrinterVariable.HasError = false;
            popupMsg.ShowPopup(info.deviceName + " printer connected.", Utility.ErrorSeverity.Success);
        }

        /// <summary>
        /// Only informs the user; the connection flags are left for the other USB callbacks to
        /// change.
        /// </summary>
        private void OnDetachedUSB()
        {
            popupMsg.ShowPopup("Printer detached.", Utility.ErrorSeverity.Warning);
        }

        /// <summary>
        /// Each device string becomes both key and value, so PrintHandler's list consumers see the
        /// same shape as the mode-0 dictionary; a repeated device string makes ToDictionary throw
        /// ArgumentException.
        /// </summary>
        private void OnGetListDeviceSuccessUSB(List<string> listDevice)
        {
            // A list that arrives before any PrinterListCallback registration is dropped.
            if (_PrinterListCallback != null)
            {
                _PrinterListCallback(listDevice.ToDictionary(x => x, x => x));
            }
        }

        /// <summary>
        /// Leaves HasError false, so a later ConnectPrinter call is not blocked by this outcome.
        /// </summary>
        private void OnNotFoundAnyDeviceUSB()
        {
            Static_PrinterVariable.IsConnected = false;
            Static_PrinterVariable.HasError = false;
            popupMsg.ShowPopup("Printer not found.", Utility.ErrorSeverity.Danger);
        }

        /// <summary>
        /// HasError true makes the wrapper's ConnectPrinter skip the connect;
        /// PrintHandler.ConnectPrinter gets past it because it calls Destroy first.
        /// </summary>
        void OnCanNotConnectDeviceUSB()
        {
            Static_PrinterVariable.HasError = true;
            Static_PrinterVariable.IsConnected = false;
            popupMsg.ShowPopup("Cannot connect to printer.", Utility.ErrorSeverity.Danger);
        }

        /// <summary>
        /// The error code is shown as a number in the popup; the printer is also marked
        /// disconnected, so later USB prints return early until reconnected.
        /// </summary>
        private void OnPrintErrorUSB(int typeError)
        {
            Static_PrinterVariable.HasError = true;
            Static_PrinterVariable.IsConnected = false;
            popupMsg.ShowPopup("Printer error. code:" + typeError.ToString(), Utility.ErrorSeverity.Danger);
        }

        /// <summary>
        /// Invoked by the wrapper's Prepare when the Java side reports it is not ready.
        /// </summary>
        private void USBNotPrepare()
        {
            popupMsg.ShowPopup("USB not prepared.", Utility.ErrorSeverity.Danger);
        }
    }


    /// <summary>
    /// Wraps the Java USB printer connector: Init starts it with the callback proxy, ConnectPrinter
    /// connects by the saved device ID, and the print methods send command sequences through the
    /// lazily created Java object.
    /// </summary>
    public class USBThermalPrintWrapper : MonoBehaviour
    {
        /// <summary>
        /// Created on the first Init only, so handlers passed to later Init calls are ignored.
        /// </summary>
        private AndroidPluginUSBCallback pluginCallback;
        /// <summary>
        /// Kept separately from the proxy because Prepare, not the Java side, raises this
        /// notification.
        /// </summary>
        private Action _USBNotPrepare;
        private AndroidJavaObject _mAndroidJavaObject;

        public void Init(Action<InfoDeviceUsb> OnConnectedCallback, Action<List<string>> OnGetListDeviceSuccessCallback, Action OnNotFoundAnyDeviceCallback = null, Action OnCanNotConnectDeviceCallback = null, Action<int> OnPrintErrorCallback = null, Action OnDettackCallback = null, Action USBNotPrepare = null)
        {
            _USBNotPrepare = USBNotPrepare;

            // The Java side needs the current Unity Android activity, taken from UnityPlayer's
            // static currentActivity.
            AndroidJavaObject activity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
            if (pluginCallback == null)
            {
                pluginCallback = new AndroidPluginUSBCallback(OnConnectedCallback, OnGetListDeviceSuccessCallback, OnNotFoundAnyDeviceCallback, OnCanNotConnectDeviceCallback, OnPrintErrorCallback, OnDettackCallback);
            }
            // Reading the property creates the Java object if it does not exist yet; the field
            // then holds it.
            if (_mAndroidJavaObject == null)
                _mAndroidJavaObject = MAndroidJavaObject;

            // StartPrinter hands the proxy to Java, after which the AndroidPluginUSBCallback
            // methods can be called from the Java side.
            MAndroidJavaObject.Call("StartPrinter", pluginCallback, activity);
        }

        /// <summary>
        /// Returns nothing; the device list is delivered later to the list callback given to Init.
        /// </summary>
        public void CallPrinterList()
        {
            MAndroidJavaObject.Call("GetListDevice");
        }

        /// <summary>
        /// Writes the same prefs keys that ConnectPrinter and PrintHandler.ConnectPrinter read, so
        /// the selection survives restarts.
        /// </summary>
        public void SavePrinterAddress(string printerAddress, string printerName)
        {
            ZPlayerPrefs.SetString(Static_FixedVariable.key_PrinterAddress, printerAddress);
            ZPlayerPrefs.SetString(Static_FixedVariable.key_PrinterName, printerName);
        }

        /// <summary>
        /// Unlike the receipt methods this checks Prepare rather than IsConnected, so a not-ready
        /// device raises the USBNotPrepare notification instead of silently skipping.
        /// </summary>
        public void TestPrint(string printBrandName)
        {
            if (!Prepare())
            {
                return;
            }

            MAndroidJavaObject.Call("SetAlign", AlignType.CENTER);
            MAndroidJavaObject.Call("SetFormatText", FormatTextType.TEXT_FORMAT_HEADER_BOLD);
            MAndroidJavaObject.Call("PrintText", printBrandName);
            MAndroidJavaObject.Call("CutPage");
        }

        /// <summary>
        /// Besides disconnecting, resets both shared flags; PrintHandler relies on this to clear
        /// HasError before each connect.
        /// </summary>
        public void Destroy()
        {
            MAndroidJavaObject.Call("Disconnect");
            Static_PrinterVariable.HasError = false;
            Static_PrinterVariable.IsConnected = false;
        }

        public bool Prepare()
        {
            // Asks the Java object whether it is ready; on false the optional notification fires
            // before false is returned.
            bool prepared = MAndroidJavaObject.Call<bool>("Prepare");
            if (!prepared)
            {
                if (_USBNotPrepare != null)
                {
                    _USBNotPrepare();
                }
            }
            return prepared;
        }

        /// <summary>
        /// Builds a ticket as separate Java calls in a fixed order: header, field block, item list,
        /// optional QR code, ticket ID line, optional duplicate mark and cut.
        /// </summary>
        public void PrintTicket(string printBrandName, string terminalName, string drawName, int gameID, DateTime drawTime, DateTime TicketTime, decimal totalPoint, List<PrintItems> Details, string barcode, string logo, bool Duplicate, bool DoubleRow = true)
        {
            // Returns silently while disconnected, so a ticket requested before a successful
            // connect is not printed or queued.
            if (!Static_PrinterVariable.IsConnected || MAndroidJavaObject == null)
            {
                return;
            }

            MAndroidJavaObject.Call("setCenter", true);

            // An empty or null logo path skips the image but still prints the rest of the ticket.
            if (!string.IsNullOrEmpty(logo))
            {
                MAndroidJavaObject.Call("printImage", logo, true);
            }

            MAndroidJavaObject.Call("printText", "FOR AMUSEMENT ONLY", false, false, false, true);
            MAndroidJavaObject.Call("printText", printBrandName, false, false, true, true);
            MAndroidJavaObject.Call("printText", drawName, false, false, true, true);

            // Both dates use a two-digit year and a 12-hour clock with a culture-dependent AM/PM
            // designator from tt.
            var PrintText = "Draw Name:   " + drawName + Environment.NewLine +
                             "Terminal Name:   " + terminalName + Environment.NewLine +
                             "Game ID:   " + gameID.ToString() + Environment.NewLine +
                             "Draw Time:   " + drawTime.ToString("dd-MM-yy hh:mm tt") + Environment.NewLine +
                             "Ticket Time:   " + TicketTime.ToString("dd-MM-yy hh:mm tt") + Environment.NewLine +
                             "Total Point:   " + totalPoint.ToString();

            MAndroidJavaObject.Call("printText", PrintText, false, false, false, false);

            string DetailsText = "---------------------" + Environment.NewLine;

            var count = Details.Count;
            // With DoubleRow two items share a line separated by four spaces; e.g. items A-1, B-2,
            // C-3 give "A-1    B-2", a newline, then "C-3" with no newline after an unpaired last
            // item.
            if (DoubleRow)
            {
                for (int i = 0; i < count; i = i + 2)
                {
                    DetailsText = DetailsText + Details[i].Item + "-" + Details[i].Point;

                    // Guards against reading past the end when the count is odd; for an even count
                    // every line ends with a newline.
                    if (i < count - 1)
                    {
                        DetailsText = DetailsText + "    " + Details[i + 1].Item + "-" + Details[i + 1].Point + Environment.NewLine;
                    }
                }
            }
            else
            {
                // Single-row layout puts every item on its own line; with no items only the dashed
                // separator line is printed.
                for (int i = 0; i < count; i++)
                {
                    DetailsText = DetailsText + Details[i].Item + "-" + Details[i].Point + Environment.NewLine;
                }
            }

            MAndroidJavaObject.Call("printText", DetailsText, false, false, false, false);

            // Centering is set again before the QR code and footer, after the left-style body
            // text.
            MAndroidJavaObject.Call("setCenter", true);
            // An empty barcode skips the QR code, but the following line still prints "Ticket ID#"
            // with nothing after it.
            if (!string.IsNullOrEmpty(barcode))
            {
                MAndroidJavaObject.Call("printQRCode", barcode);
            }

            MAndroidJavaObject.Call("printText", "Ticket ID#" + barcode + Environment.NewLine + "**Ticket not for sale**", false, false, false, true);

            if (Duplicate)
            {
                MAndroidJavaObject.Call("printText", "**Duplicate**", false, false, false, true);
            }

            MAndroidJavaObject.Call("testCutting");
        }

        /// <summary>
        /// Same header and cut sequence as PrintTicket, with a CANCEL RECEIPT title and all fields
        /// in one text block.
        /// </summary>
        public void PrintCancel(string printBrandName, string terminalName, string drawName, int ticketID, int gameID, DateTime drawtime, decimal playPoint, DateTime cancelTime, string logo)
        {
            if (!Static_PrinterVariable.IsConnected || MAndroidJavaObject == null)
            {
                return;
            }

            MAndroidJavaObject.Call("setCenter", true);

            if (!string.IsNullOrEmpty(logo))
            {
                MAndroidJavaObject.Call("printImage", logo, true);
            }

            MAndroidJavaObject.Call("printText", "FOR AMUSEMENT ONLY", false, false, false, true);
            MAndroidJavaObject.Call("printText", printBrandName, false, false, true, true);
            MAndroidJavaObject.Call("printText", "CANCEL RECEIPT", false, false, true, true);
            MAndroidJavaObject.Call("printText",
                 "Terminal Name:   " + terminalName + Environment.NewLine +
                        "Draw Name:   " + drawName + Environment.NewLine +
                        "Ticket ID:   " + ticketID.ToString() + Environment.NewLine +
                        "Game ID:   " + gameID.ToString() + Environment.NewLine +
                        "Draw Time:   " + drawtime.ToString("dd-MM-yy hh:mm tt") + Environment.NewLine +
                        "Play Point:   " + playPoint.ToString() + Environment.NewLine +
                        "Cancel Time:   " + cancelTime.ToString("dd-MM-yy hh:mm tt"), false, false, false, false);
            MAndroidJavaObject.Call("testCutting");
        }

        /// <summary>
        /// Same structure as PrintCancel, with a CLAIM RECEIPT title and the extra claim point
        /// line.
        /// </summary>
        public void PrintClaim(string printBrandName, string terminalName, string drawName, int ticketID, int gameID, DateTime drawtime, decimal playPoint, decimal claimPoint, DateTime ClaimTime, string logo)
        {
            if (!Static_PrinterVariable.IsConnected || MAndroidJavaObject == null)
            {
                return;
            }

            MAndroidJavaObject.Call("setCenter", true);

            if (!string.IsNullOrEmpty(logo))
            {
                MAndroidJavaObject.Call("printImage", logo, true);
            }

            MAndroidJavaObject.Call("printText", "FOR AMUSEMENT ONLY", false, false, false, true);
            MAndroidJavaObject.Call("printText", printBrandName, false, false, true, true);
            MAndroidJavaObject.Call("printText", "CLAIM RECEIPT", false, false, true, true);

            MAndroidJavaObject.Call("printText",
                "Terminal Name:   " + terminalName + Environment.NewLine +
                        "Draw Name:   " + drawName + Environment.NewLine +
                        "Ticket ID:   " + ticketID.ToString() + Environment.NewLine +
                        "Game ID:   " + gameID.ToString() + Environment.NewLine +
                        "Draw Time:   " + drawtime.ToString("dd-MM-yy hh:mm tt") + Environment.NewLine +
                        "Play Point:   " + playPoint.ToString() + Environment.NewLine +
                        "Claim Point:   " + claimPoint.ToString() + Environment.NewLine +
                        "Claim Time:   " + ClaimTime.ToString("dd-MM-yy hh:mm tt"), false, false, false, false);
            MAndroidJavaObject.Call("testCutting");
        }

        /// <summary>
        /// Report range dates use a four-digit year with no time, while the report time keeps the
        /// two-digit year and 12-hour clock used elsewhere.
        /// </summary>
        public void PrintSaleReport(string printBrandName, string retailerCode, string retailerName, DateTime reportDateFrom, DateTime reportDateTo,
            decimal totalSalePoint, decimal totalClaimPoint, decimal totalCommiPoint, decimal totalBonusPoint, decimal totalNTP, DateTime reportTime, string logo)
        {
            if (!Static_PrinterVariable.IsConnected || MAndroidJavaObject == null)
            {
                return;
            }

            MAndroidJavaObject.Call("setCenter", true);

            if (!string.IsNullOrEmpty(logo))
            {
                MAndroidJavaObject.Call("printImage", logo, true);
            }
            MAndroidJavaObject.Call("printText", "FOR AMUSEMENT ONLY", false, false, false, true);
            MAndroidJavaObject.Call("printText", printBrandName, false, false, true, true);
            MAndroidJavaObject.Call("printText", "RETAILER SALE REPORT", false, false, true, true);

            MAndroidJavaObject.Call("printText",
                           "Retailer Code:   " + retailerCode + Environment.NewLine +
                           "Retailer Name:   " + retailerName + Environment.NewLine +
                           "Date from :   " + reportDateFrom.ToString("dd-MM-yyyy") + Environment.NewLine +
                           "Date To:   " + reportDateTo.ToString("dd-MM-yyyy") + Environment.NewLine +
                           "Total Sale Point:   " + totalSalePoint.ToString() + Environment.NewLine +
                           "Total Claim Point:   " + totalClaimPoint.ToString() + Environment.NewLine +
                           "Total Commi Point:   " + totalCommiPoint.ToString() + Environment.NewLine +
                           "Total Bonus Point:   " + totalBonusPoint.ToString() + Environment.NewLine +
                           "Total NTP:   " + totalNTP.ToString() + Environment.NewLine +
                           "Report Time:   " + reportTime.ToString("dd-MM-yy hh:mm tt"), false, false, false, false);
            MAndroidJavaObject.Call("testCutting");
        }

        /// <summary>
        /// Connects by the device ID stored inside the saved address; it does nothing when no
        /// address is saved or an earlier error is still flagged.
        /// </summary>
        public void ConnectPrinter()
        {
            var mac = ZPlayerPrefs.GetString(Static_FixedVariable.key_PrinterAddress);

            if (string.IsNullOrEmpty(mac))
            {
                return;
            }

            // HasError is cleared by Destroy, a successful connect or a not-found report, so
            // callers that want a retry call Destroy first.
            if (!Static_PrinterVariable.HasError)
            {
                int deviceID = 0;
                // The saved address must contain '#'; the text between the first '#' and any next
                // '#' is the device ID, e.g. "Printer#1002" gives 1002, and non-numeric text
                // leaves 0.
                Int32.TryParse(mac.Split('#')[1], out deviceID);
                MAndroidJavaObject?.Call("Connect", deviceID);
            }
        }

        /// <summary>
        /// Creates the Java PrinterConnectorUSB on first access and reuses it afterwards, so all
        /// calls go to one Java instance.
        /// </summary>
        public AndroidJavaObject MAndroidJavaObject
        {
            get
            {
                if (_mAndroidJavaObject == null)
                {
                    _mAndroidJavaObject = new AndroidJavaObject("com.tinyg.print_usb_otg_unity.PrinterConnectorUSB");
                }
                return _mAndroidJavaObject;
            }
        }
    }

    /// <summary>
    /// Implements the Java PluginCallbackUSB interface; the Java side calls these methods by name,
    /// so their names and parameter types must stay as they are.
    /// </summary>
    public class AndroidPluginUSBCallback : AndroidJavaProxy
    {
        private Action OnDettackCallback;
        private Action OnNotFoundAnyDeviceCallback;
        private Action OnCanNotConnectDeviceCallback;

        private Action<InfoDeviceUsb> OnConnectedCallback;
        private Action<List<string>> OnGetListDeviceSuccessCallback;
        private Action<int> OnPrintErrorCallback;

        /// <summary>
        /// Leaves every delegate null, so each callback only writes its log line.
        /// </summary>
        public AndroidPluginUSBCallback() : base("com.tinyg.print_usb_otg_unity.PluginCallbackUSB")
        {

        }

        public AndroidPluginUSBCallback(Action<InfoDeviceUsb> OnConnectedCallback, Action<List<string>> OnGetListDeviceSuccessCallback, Action OnNotFoundAnyDeviceCallback = null, Action OnCanNotConnectDeviceCallback = null, Action<int> OnPrintErrorCallback = null, Action OnDettackCallback = null) : base("com.tinyg.print_usb_otg_unity.PluginCallbackUSB")
        {
            this.OnConnectedCallback = OnConnectedCallback;
            this.OnGetListDeviceSuccessCallback = OnGetListDeviceSuccessCallback;
            this.OnNotFoundAnyDeviceCallback = OnNotFoundAnyDeviceCallback;
            this.OnCanNotConnectDeviceCallback = OnCanNotConnectDeviceCallback;
            this.OnPrintErrorCallback = OnPrintErrorCallback;
            this.OnDettackCallback = OnDettackCallback;
        }

        /// <summary>
        /// Each handler below invokes its delegate only when one was supplied, then logs the event.
        /// </summary>
        void OnPrintError(int errorCode)
        {
            if (OnPrintErrorCallback != null)
            {
                OnPrintErrorCallback(errorCode);
            }
            Debug.Log("AndroidPluginCallback callback OnPrintError ");

        }

        void OnUSBDettack()
        {
            if (OnDettackCallback != null)
            {
                OnDettackCallback();
            }
            Debug.Log("AndroidPluginCallback callback OnUSBDettack ");

        }

        /// <summary>
        /// Expects five '+'-separated fields: product name, device ID, protocol, device name and
        /// manufacturer; e.g. "P+12+0+Dev+Maker+" is trimmed and yields ID 12 and protocol 0.
        /// </summary>
        void OnUSBConnected(string infoDevice)
        {
            // Drops one trailing '+' so it does not add an empty field; an empty string would fail
            // here on index -1.
            if (infoDevice[infoDevice.Length - 1] == '+')
            {
                infoDevice = infoDevice.Substring(0, infoDevice.Length - 1);
            }
            InfoDeviceUsb infoDeviceUsb = new InfoDeviceUsb();
            String[] datas = infoDevice.Split('+');
            infoDeviceUsb.productName = datas[0];
            // Fewer than five fields throw IndexOutOfRangeException and non-numeric ID or protocol
            // text throws FormatException before the delegate runs.
            infoDeviceUsb.deviceID = int.Parse(datas[1]);
            infoDeviceUsb.deviceProtocol = int.Parse(datas[2]);
            infoDeviceUsb.deviceName = datas[3];
            infoDeviceUsb.manufactureName = datas[4];

            if (OnConnectedCallback != null)
            {
                OnConnectedCallback(infoDeviceUsb);
            }
            Debug.Log("AndroidPluginCallback callback OnConnected " + "\n" + infoDeviceUsb.productName + "\n" + infoDeviceUsb.deviceID.ToString() + "\n" + infoDeviceUsb.deviceProtocol.ToString() + "\n" + infoDeviceUsb.deviceName + "\n" + infoDeviceUsb.manufactureName);
        }

        /// <summary>
        /// Device names arrive as one '$'-separated string; e.g. "A$B$" becomes the list A, B.
        /// </summary>
        void OnGetListUSBDeviceSuccess(string listDevice)
        {
            // Removing the trailing '$' stops Split from adding an empty last entry; an empty
            // string would fail here on index -1.
            if (listDevice[listDevice.Length - 1] == '$')
            {
                listDevice = listDevice.Substring(0, listDevice.Length - 1);
            }
            List<String> arrDevice = new List<String>();
            String[] datas = listDevice.Split('$');
            // Names are passed on in the order received, including any repeats.
            arrDevice.AddRange(datas);
            if (OnGetListDeviceSuccessCallback != null)
            {
                OnGetListDeviceSuccessCallback(arrDevice);
            }
            Debug.Log("AndroidPluginCallback callback OnGetListDeviceSuccess " + "\n" + listDevice);
        }

        /// <summary>
        /// Called when a scan or connect finds no USB printer.
        /// </summary>
        void OnNotFoundAnyUSBDevice()
        {
            if (OnNotFoundAnyDeviceCallback != null)
            {
                OnNotFoundAnyDeviceCallback();
            }
            Debug.Log("AndroidPluginCallback callback OnNotFoundAnyDevice ");
        }

        /// <summary>
        /// Called when a device is found but the connection attempt fails.
        /// </summary>
        void OnCanNotConnectUSBDevice()
        {
            if (OnCanNotConnectDeviceCallback != null)
            {
                OnCanNotConnectDeviceCallback();
            }
            Debug.Log("AndroidPluginCallback callback OnCanNotConnectDevice ");
        }
    }
}
