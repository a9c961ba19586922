// Stand-in for the USB thermal printer (a device) behind the Java class
// com.tinyg.print_usb_otg_unity.PrinterConnectorUSB. The host attaches printers; what they print
// goes to standard output, the printers' paper.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace com.tinyg.print_usb_otg_unity
{
    /// <summary>
    /// (stub) nothing differs from the printer library that can be stated with certainty.
    /// </summary>
    public class PrinterConnectorUSB
    {
        public class Device
        {
            public int Id;
            public string Name, ProductName, ManufactureName;
            public int Protocol;
        }

        /// <summary>The printers plugged into this machine, set by the host.</summary>
        public static readonly List<Device> Attached = new List<Device>();

        AndroidJavaProxy callback;
        Device connected;

        public void StartPrinter(AndroidJavaProxy callback, AndroidJavaObject activity)
        {
            this.callback = callback;
        }

        public void GetListDevice()
        {
            if (Attached.Count == 0)
            {
                callback.Invoke("OnNotFoundAnyUSBDevice", new object[0]);
                return;
            }
            callback.Invoke("OnGetListUSBDeviceSuccess", new object[] { string.Concat(Attached.Select(d => d.Name + "#" + d.Id + "$")) });
        }

        public void Connect(int deviceID)
        {
            connected = Attached.FirstOrDefault(d => d.Id == deviceID);
            if (connected == null)
            {
                callback.Invoke("OnCanNotConnectUSBDevice", new object[0]);
                return;
            }
            var d = connected;
            callback.Invoke("OnUSBConnected", new object[] { $"{d.ProductName}+{d.Id}+{d.Protocol}+{d.Name}+{d.ManufactureName}+" });
        }

        public bool Prepare() => connected != null;

        public void Disconnect() => connected = null;

        // Alignment and text format change no words on the paper.
        public void setCenter(bool center) { }
        public void SetAlign(int align) { }
        public void SetFormatText(int format) { }

        public void printImage(string path, bool center) => Paper("[image " + path + "]");
        public void printText(string text, bool flag1, bool flag2, bool bold, bool center) => Paper(text);
        public void printQRCode(string code) => Paper("[QR " + code + "]");
        public void testCutting() => Paper("- - - - - - - - cut - - - - - - - -");
        public void PrintText(string text) => Paper(text);
        public void CutPage() => testCutting();

        void Paper(string text)
        {
            if (connected != null)
            {
                Console.WriteLine(text);
            }
        }
    }
}
