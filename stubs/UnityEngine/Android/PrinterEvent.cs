// Stand-in for the Java class com.example.hoinprinterlib.module.PrinterEvent, the event that the
// Bluetooth printer library hands to its callback's onEvent: an event code and its payload.
using UnityEngine;

namespace com.example.hoinprinterlib.module
{
    public class PrinterEvent
    {
        public int Event;
        public AndroidJavaObject Object;

        public PrinterEvent(int Event, AndroidJavaObject Object)
        {
            this.Event = Event;
            this.Object = Object;
        }
    }
}
