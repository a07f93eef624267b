/*
 * Static wrappers that schedule or cancel Android notifications by calling Java code through
 * AndroidJavaObject and AndroidJavaClass. ShowNotification and CancelNotification create a Java
 * object and call instance methods on it. SendNotification and SendRepeatingNotification call
 * static methods on the class named in fullClassName and pass unityClass along. Every delay and
 * timeout is given in seconds and converted to milliseconds before crossing into Java.
 */
using UnityEngine;

class NotificationHandler {

    #region New API

    private static string fullClassName =
        "net.agasper.unitynotification.UnityNotificationManager";

    private static string unityClass
    = "com.unity3d.player.UnityPlayerNativeActivity";

    public static void Init(){
    }

    public static void ShowNotification(int id, long delay, string title, string text, string smallIcon, string largeIcon, string bigPictureIcon, bool audio, bool vibrate, bool ledLight)
    {
        AndroidJavaObject usn = new AndroidJavaObject(
            "com.zenvilin.notification.NotificationManager");

        // A delay of 60 is sent as 60000.
        usn.Call("ShowNotification",
            id, delay*1000,
            title, text,
            smallIcon, largeIcon, bigPictureIcon,
            audio, vibrate, ledLight);
        // Each call creates a fresh Java object and disposes it right away, releasing its Java
        // reference.
        usn.Dispose();
    }

    public static void SendNotification(
        int id, long delay,
        string title, string message, Color32 bgColor,
        bool sound=true, bool vibrate=true, bool lights=true,
        string bigIcon="")
    {
        AndroidJavaClass javaClassObject
            = new AndroidJavaClass(fullClassName);

        if (javaClassObject != null)
        {
            // The message is passed twice, and the booleans become 1 or 0. The colour is packed as
            // an RGB integer with alpha dropped: for example, r=255, g=128, b=0 gives 255*65536 +
            // 128*256 = 16744448.
            javaClassObject.CallStatic(
                "SetNotification", id, unityClass, delay*1000,
                title, message, message,
                sound ? 1 : 0, vibrate?1:0, lights?1:0,
                bigIcon, "notify_icon_small",
                bgColor.r*0x10000 + bgColor.g*0x100 + bgColor.b);
            javaClassObject.Dispose();
        }
    }

    public static void SendRepeatingNotification(
        int id, long delay, long timeout,
        string title, string message, Color32 bgColor,
        bool sound=true, bool vibrate=true, bool lights=true,
        string bigIcon="")
    {
        AndroidJavaClass javaClassObject
            = new AndroidJavaClass(fullClassName);

        if (javaClassObject != null)
        {
            javaClassObject.CallStatic(
                "SetRepeatingNotification", id, unityClass, delay*1000,
                title, message, message,
                timeout*1000,
                sound ? 1 : 0, vibrate ? 1 : 0, lights ? 1 : 0,
                bigIcon, "notify_icon_small",
                bgColor.r * 0x10000 + bgColor.g * 0x100 + bgColor.b);
            javaClassObject.Dispose();
        }
    }

    public static void CancelNotification(int id)
    {
        AndroidJavaObject usn = new AndroidJavaObject(
            "com.zenvilin.notification.NotificationManager");

        usn.Call("CancelNotification", id);
        usn.Dispose();
    }

    #endregion
}
