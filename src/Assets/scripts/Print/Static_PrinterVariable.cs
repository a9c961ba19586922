/*
 * Names the printer connection modes and the plugin's state codes, and turns a state code into a
 * status line or an error code into an error line. It also keeps the connection state in static
 * properties, so every screen reads and writes the same values.
 */
namespace Assets.scripts.Print
{
    public enum PrinterCommunicationMode
    {
        Bluetooth,
        Usb,
        Wifi
    }

    /// <summary>
    /// The printer's state codes, as the printer plugins report them, and the shared connection
    /// state that PrintHandler keeps.
    /// </summary>
    public static class Static_PrinterVariable
    {
        /// <summary>
        /// Codes 1 to 6 come in connected/disconnected pairs for Bluetooth, USB and Wifi; 7 is the
        /// context error.
        /// </summary>
        public const int BT_STATE_CONNECTED = 1;
        public const int BT_STATE_DISCONNECTED = 2;
        public const int USB_STATE_CONNECTED = 3;
        public const int USB_STATE_DISCONNECTED = 4;
        public const int WIFI_STATE_CONNECTED = 5;
        public const int WIFI_STATE_DISCONNECTED = 6;
        public const int CONTEXT_ERROR = 7;

        public static bool IsConnected { get; set; }
        public static bool HasError { get; set; }
        /// <summary>
        /// Bluetooth stays the mode until something sets another.
        /// </summary>
        public static PrinterCommunicationMode CommunicationMode { get; set; } = PrinterCommunicationMode.Bluetooth;

        /// <summary>
        /// Any code outside 1 to 6, including 7 and 0, gives an empty string, so the caller gets no
        /// status text for it.
        /// </summary>
        public static string StatusByCode(int code)
        {
            switch (code)
            {
                case BT_STATE_CONNECTED:
                    return "Bluetooth printer connected.";
                case BT_STATE_DISCONNECTED:
                    return "Bluetooth printer disconnected.";
                case USB_STATE_CONNECTED:
                    return "USB printer connected.";
                case USB_STATE_DISCONNECTED:
                    return "USB printer disconnected.";
                case WIFI_STATE_CONNECTED:
                    return "Wifi printer connected.";
                case WIFI_STATE_DISCONNECTED:
                    return "Wifi printer disconnected.";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Any code other than 7 is appended to a generic message: 9 gives "Printer error. code:9".
        /// </summary>
        public static string ErrorByCode(int code)
        {
            if (code == CONTEXT_ERROR)
            {
                return "Printer context error.";
            }
            return "Printer error. code:" + code.ToString();
        }
    }
}
