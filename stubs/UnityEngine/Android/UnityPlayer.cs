// Stand-in for the Java class com.unity3d.player.UnityPlayer: only its currentActivity, an
// activity with no Java stand-in of its own.
using UnityEngine;

namespace com.unity3d.player
{
    public class UnityPlayer
    {
        public static AndroidJavaObject currentActivity = new AndroidJavaObject("android.app.Activity");
    }
}
