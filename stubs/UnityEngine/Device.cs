// Stand-in for the Unity engine API (UnityEngine): WebCamTexture, WebCamDevice, Handheld, AndroidJavaClass, AndroidJavaObject.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public struct WebCamDevice
    {
        string m_Name;
        bool m_IsFrontFacing;

        // host: a device the host lists in WebCamTexture.devices.
        public WebCamDevice(string name, bool isFrontFacing) { m_Name = name; m_IsFrontFacing = isFrontFacing; }

        public string name { get { return m_Name; } }
        public bool isFrontFacing { get { return m_IsFrontFacing; } }
    }

    // The picture itself is what the host puts in Texture2D.hostFramebuffer.
    public class WebCamTexture : Texture
    {
        // host: the cameras the device has.
        public static WebCamDevice[] hostDevices = new WebCamDevice[0];

        public static WebCamDevice[] devices { get { return (WebCamDevice[])hostDevices.Clone(); } }

        bool m_Playing;

        public WebCamTexture() : this("") { }

        public WebCamTexture(string deviceName)
        {
            this.deviceName = deviceName;
            m_Width = 640;
            m_Height = 480;
        }

        public string deviceName { get; set; }
        public bool isPlaying { get { return m_Playing; } }

        /// <summary>
        /// Only the play flag changes and a line is printed; no camera is opened, whereas Unity
        /// starts capturing from the named device.
        /// </summary>
        public void Play()
        {
            m_Playing = true;
            Console.WriteLine("WebCam: Play " + deviceName);
        }

        public void Pause()
        {
            m_Playing = false;
            Console.WriteLine("WebCam: Pause " + deviceName);
        }

        public void Stop()
        {
            m_Playing = false;
            Console.WriteLine("WebCam: Stop " + deviceName);
        }
    }

    public class Handheld
    {
        public static void StartActivityIndicator() { Console.WriteLine("Handheld: StartActivityIndicator"); }
        public static void StopActivityIndicator() { Console.WriteLine("Handheld: StopActivityIndicator"); }
    }

    // The Android bridge: each object remembers its class, how it was made and the calls made on it.
    public class AndroidJavaObject : IDisposable
    {

        public readonly string className;
        public readonly object[] args;
        public readonly List<KeyValuePair<string, object[]>> calls = new List<KeyValuePair<string, object[]>>();
        readonly string m_Origin;

        /// <summary>
        /// No Java object is made; the class, arguments and later calls are only printed and
        /// recorded, not sent to Java.
        /// </summary>
        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
            this.args = args;
            Console.WriteLine("AndroidJava: new " + className + "(" + Join(args) + ")");
        }

        // An object a call or static field gave back (origin: what made it).
        protected AndroidJavaObject(string className, string origin, bool made)
        {
            this.className = className;
            args = new object[0];
            m_Origin = origin;
        }

        public void Call(string methodName, params object[] args) { Invoke(methodName, args); }

        public T Call<T>(string methodName, params object[] args) { return Result<T>(methodName, Invoke(methodName, args)); }

        public void CallStatic(string methodName, params object[] args) { InvokeStatic(methodName, args); }

        public T CallStatic<T>(string methodName, params object[] args) { return Result<T>(methodName, InvokeStatic(methodName, args)); }

        public T GetStatic<T>(string fieldName)
        {
            string key = className + "." + fieldName;
            Console.WriteLine("AndroidJava: get " + key);
            // Reading a string gives "class.field" itself, not the Java field's value as in Unity;
            // types other than AndroidJavaObject give their default.
            if (typeof(T) == typeof(string)) return (T)(object)key;
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject("", key, true);
            return default(T);
        }

        public void Dispose() { }

        string Invoke(string methodName, object[] args)
        {
            string desc = this + "." + methodName + "(" + Join(args) + ")";
            Console.WriteLine("AndroidJava: " + desc);
            calls.Add(new KeyValuePair<string, object[]>(methodName, args));
            if (methodName == "startActivity" && args.Length > 0 && args[0] is AndroidJavaObject)
                Console.WriteLine("Android: startActivity " + ((AndroidJavaObject)args[0]).Describe());
            return desc;
        }

        string InvokeStatic(string methodName, object[] args)
        {
            string desc = className + "." + methodName + "(" + Join(args) + ")";
            Console.WriteLine("AndroidJava: " + desc);
            return desc;
        }

        /// <summary>
        /// Results are not the Java method's: an AndroidJavaObject is a new object named after the
        /// call, File.exists checks the local disk, and other types give their default.
        /// </summary>
        T Result<T>(string methodName, string desc)
        {
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject("", desc, true);
            if (typeof(T) == typeof(bool) && className == "java.io.File" && methodName == "exists")
            {
                string path = args.Length > 0 ? args[0] as string : null;
                return (T)(object)(path != null && (File.Exists(path) || Directory.Exists(path)));
            }
            return default(T);
        }

        // An intent as it would reach the started activity: action, type and extras.
        string Describe()
        {
            string s = "{";
            foreach (KeyValuePair<string, object[]> c in calls)
            {
                if (s.Length > 1) s += ", ";
                if (c.Key == "putExtra" && c.Value.Length >= 2)
                    s += Show(c.Value[0]) + "=" + Show(c.Value[1]);
                else
                    s += c.Key + "=" + Join(c.Value);
            }
            return s + "}";
        }

        static string Show(object o)
        {
            if (o == null) return "null";
            if (o is string) return "\"" + o + "\"";
            if (o is bool) return (bool)o ? "true" : "false";
            return o.ToString();
        }

        static string Join(object[] args)
        {
            string s = "";
            for (int i = 0; i < args.Length; i++)
                s += (i > 0 ? ", " : "") + Show(args[i]);
            return s;
        }

        public override string ToString()
        {
            if (m_Origin != null) return m_Origin;
            return className + "(" + Join(args) + ")";
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className, className, true) { }
    }
}
