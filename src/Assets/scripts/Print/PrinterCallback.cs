using System;
using UnityEngine;

namespace Assets.scripts.Print
{
    /// <summary>
    /// Bridges the Java printer library's callback interface to C# delegates; the Java side invokes
    /// onState, onError and onEvent by name, with its event as a Java object, so these method
    /// names and signatures must not change.
    /// </summary>
    public class PrinterCallback : AndroidJavaProxy
    {
        private Action<int> actionOnState;
        private Action<int> actionOnError;
        private Action<PrinterEvent> actionOnEvent;

        public PrinterCallback(Action<int> actionOnState, Action<int> actionOnError, Action<PrinterEvent> actionOnEvent)
            : base("com.example.hoinprinterlib.module.PrinterCallback")
        {
            this.actionOnState = actionOnState;
            this.actionOnError = actionOnError;
            this.actionOnEvent = actionOnEvent;
        }

        /// <summary>
        /// Each handler is a no-op when its delegate is null, so a caller may pass null for events
        /// it ignores.
        /// </summary>
        public void onState(int state)
        {
            if (actionOnState != null)
            {
                actionOnState(state);
            }
        }

        public void onError(int errorCode)
        {
            if (actionOnError != null)
            {
                actionOnError(errorCode);
            }
        }

        public void onEvent(AndroidJavaObject printerEvent)
        {
            if (actionOnEvent != null)
            {
                actionOnEvent(new PrinterEvent(printerEvent.Get<int>("Event"), printerEvent.Get<AndroidJavaObject>("Object")));
            }
        }
    }

    /// <summary>
    /// Holds an event code and payload for the Java PrinterEvent class; fields are set only from
    /// the C# constructor.
    /// </summary>
    public class PrinterEvent : AndroidJavaClass
    {
        public int Event;
        public object Object;

        public PrinterEvent(int Event, object Object)
             : base("com.example.hoinprinterlib.module.PrinterEvent")
        {
            this.Event = Event;
            this.Object = Object;
        }
    }
}
