// Replacement for AndroidPrintWrapper of another maker's Unity plugin TinyG.PrintBlueToothPlugin:
// the Bluetooth printer, played by the printers paired with the stand-in Bluetooth adapter. Its
// receipts go to standard output, the printer's paper.
using System;
using System.Collections.Generic;
using android.bluetooth;
using Assets.scripts.Print;
using Static;

namespace TinyG.PrintBlueToothPlugin
{
    public class AndroidPrintWrapper
    {
        const string TimeFormat = "dd-MM-yy hh:mm tt";
        PrinterCallback callback;
        string connectedAddress;

        public void Init(Action<int> onState, Action<int> onError, Action<PrinterEvent> onEvent)
        {
            callback = new PrinterCallback(onState, onError, onEvent);
        }

        public Dictionary<string, string> PrinterList() => new Dictionary<string, string>(BluetoothAdapter.PairedPrinters);

        public void SavePrinterAddress(string printerAddress, string printerName)
        {
            ZPlayerPrefs.SetString(Static_FixedVariable.key_PrinterAddress, printerAddress);
            ZPlayerPrefs.SetString(Static_FixedVariable.key_PrinterName, printerName);
        }

        public void ConnectPrinter()
        {
            var address = ZPlayerPrefs.GetString(Static_FixedVariable.key_PrinterAddress);
            connectedAddress = BluetoothAdapter.PairedPrinters.ContainsKey(address) ? address : null;
            callback.onState(connectedAddress != null ? Static_PrinterVariable.BT_STATE_CONNECTED : Static_PrinterVariable.BT_STATE_DISCONNECTED);
        }

        public void Destroy() => connectedAddress = null;

        public void PrintTicket(string brandName, string terminalName, string drawName, int gameID, DateTime drawTime, DateTime ticketTime, decimal totalPoint, List<PrintItems> items, string barcode, string logo, bool duplicate, bool doubleRow)
        {
            var lines = new List<string> { "Draw: " + drawName, "Game ID: " + gameID, "Draw Time: " + drawTime.ToString(TimeFormat), "Ticket Time: " + ticketTime.ToString(TimeFormat), "Total Point: " + totalPoint };
            var perLine = doubleRow ? 2 : 1;
            for (int i = 0; i < items.Count; i += perLine)
            {
                lines.Add(string.Join("    ", items.GetRange(i, Math.Min(perLine, items.Count - i)).ConvertAll(x => x.Item + "-" + x.Point)));
            }
            lines.Add("Ticket ID#" + barcode);
            if (duplicate)
            {
                lines.Add("**Duplicate**");
            }
            Print(logo, brandName, "TICKET", terminalName, lines.ToArray());
        }

        public void PrintCancel(string brandName, string terminalName, string drawName, int ticketID, int gameID, DateTime drawTime, decimal playPoint, DateTime cancelTime, string logo)
        {
            Print(logo, brandName, "CANCEL RECEIPT", terminalName, "Draw: " + drawName, "Ticket ID: " + ticketID, "Game ID: " + gameID, "Draw Time: " + drawTime.ToString(TimeFormat),
                "Play Point: " + playPoint, "Cancel Time: " + cancelTime.ToString(TimeFormat));
        }

        public void PrintClaim(string brandName, string terminalName, string drawName, int ticketID, int gameID, DateTime drawTime, decimal playPoint, decimal claimPoint, DateTime claimTime, string logo)
        {
            Print(logo, brandName, "CLAIM RECEIPT", terminalName, "Draw: " + drawName, "Ticket ID: " + ticketID, "Game ID: " + gameID, "Draw Time: " + drawTime.ToString(TimeFormat),
                "Play Point: " + playPoint, "Claim Point: " + claimPoint, "Claim Time: " + claimTime.ToString(TimeFormat));
        }

        public void PrintSaleReport(string brandName, string retailerCode, string retailerName, DateTime dateFrom, DateTime dateTo, decimal totalSalePoint, decimal totalClaimPoint, decimal totalCommiPoint, decimal totalBonusPoint, decimal totalNTP, DateTime reportTime, string logo)
        {
            Print(logo, brandName, "RETAILER SALE REPORT", retailerCode, "Retailer Name: " + retailerName, "Date From: " + dateFrom.ToString("dd-MM-yyyy"), "Date To: " + dateTo.ToString("dd-MM-yyyy"),
                "Total Sale Point: " + totalSalePoint, "Total Claim Point: " + totalClaimPoint, "Total Commi Point: " + totalCommiPoint, "Total Bonus Point: " + totalBonusPoint,
                "Total NTP: " + totalNTP, "Report Time: " + reportTime.ToString(TimeFormat));
        }

        public void TestPrint(string brandName) => Print(string.Empty, brandName, "TEST PRINT", string.Empty);

        /// <summary>Prints nothing while no printer is connected.</summary>
        void Print(string logo, string brandName, string title, string terminalName, params string[] lines)
        {
            if (connectedAddress == null)
            {
                return;
            }
            if (!string.IsNullOrEmpty(logo))
            {
                Console.WriteLine("[image " + logo + "]");
            }
            Console.WriteLine(brandName + Environment.NewLine + title);
            if (!string.IsNullOrEmpty(terminalName))
            {
                Console.WriteLine("Terminal: " + terminalName);
            }
            Console.WriteLine(string.Join(Environment.NewLine, lines));
            Console.WriteLine("- - - - - - - - cut - - - - - - - -");
        }
    }
}
