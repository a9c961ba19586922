// Stand-in for the Android Bluetooth adapter (android.bluetooth.BluetoothAdapter): only the
// printers paired with it, address to name, which the host sets.
using System.Collections.Generic;

namespace android.bluetooth
{
    public static class BluetoothAdapter
    {
        public static readonly Dictionary<string, string> PairedPrinters = new Dictionary<string, string>();
    }
}
