/*
 * Sends analytics events through an IAnalytics service, which is the MonoSingleton instance of
 * Flurry. Awake keeps the first FlurryAdapter as the persistent static instance and destroys the
 * GameObject of later duplicates. Start then fetches the service, starts a session and sets full
 * logging. It also logs a one-time device event and a per-launch acquisition event. The public Log
 * methods write a debug line and forward to the service, so they need Start to have run first,
 * while service is otherwise null.
 */
using UnityEngine;
using System.Collections.Generic;
using Analytics;
using LitJson;

public class FlurryAdapter : MonoBehaviour
{
    #region Public members

    /// <summary>
    /// Assigned only in Start, and every forwarding method dereferences it.
    /// </summary>
    private IAnalytics service;

    // Explicit instance method to access the singleton instance
    public static FlurryAdapter Instance
    {
        // Falls back to a scene search when Awake has not yet set sInstance; it returns null if no
        // FlurryAdapter exists and never creates one.
        get
        {
            if (sInstance == null)
            {
                sInstance = FindObjectOfType<FlurryAdapter>();
                if (sInstance != null)
                    DontDestroyOnLoad(sInstance.gameObject);
            }

            return sInstance;
        }
    }
    #endregion

    #region MonoBehaviour methods

    private void Awake()
    {
        if (sInstance == null)
        {
            sInstance = this;
            DontDestroyOnLoad(this);
        }
        else if (this != sInstance)
        {
            Destroy(gameObject);
        }
    }

	// Use this for initialization
	void Start () {
		
        // Creates the Flurry GameObject if none is in the scene, but yields null once that
        // singleton has been destroyed.
        service = MonoSingleton<Flurry>.Instance;
        service.StartSession(string.Empty, "YOUR_FLURRY_API_KEY");
        service.SetLogLevel(LogLevel.All);

        // Runs before the acquisition event, so on a first launch the device event is logged
        // first.
        DeviceInfo();

        AcquisitionAndRetention();
    }
	
    void AcquisitionAndRetention()
    {
        //Acquisition and Retention
        string EventName = "AcquisitionAndRetention";

        Dictionary<string, string> eventDictionary = new Dictionary<string, string>();
        eventDictionary.Add("Game_Start", "True");

        // DateTime.Today has a midnight time, so this value carries only the date, formatted by
        // the current culture.
        eventDictionary.Add("Date_Time", System.DateTime.Today.ToString());

        eventDictionary.Add("User", UnityEngine.Social.localUser.userName);
        
        LogEventWithParams(EventName, eventDictionary);
    }

    void DeviceInfo()
    {
        // GetInt returns 0 for a missing key, so this branch runs on the first launch only; the
        // flag is saved before logging, so later launches skip it.
        if (PlayerPrefs.GetInt("DeviceInfoOnlyOnce") == 0)
        {
            PlayerPrefs.SetInt("DeviceInfoOnlyOnce", 1);
            PlayerPrefs.Save();
            string EventName = "DeviceInfo";

            Dictionary<string, string> eventDictionary = new Dictionary<string, string>();
            eventDictionary.Add("Device_OSInfo", SystemInfo.operatingSystem.ToString());
            
            eventDictionary.Add("Device_Brand", SystemInfo.deviceModel.ToString());
            
            //Hardware Info

            //Processor info
            eventDictionary.Add("Device_ProcessorCount", SystemInfo.processorCount.ToString());
            eventDictionary.Add("Device_ProcessorType", SystemInfo.processorType.ToString());

            //Memory
            eventDictionary.Add("Device_SystemMemory", SystemInfo.systemMemorySize.ToString());
            eventDictionary.Add("Device_GraphicsMemory", SystemInfo.graphicsMemorySize.ToString());
            
      

            LogEventWithParams(EventName, eventDictionary);
        }
    }




    public void LogEventWithParams(string eventName, Dictionary<string, string> dictionary)
    {
        Debug.Log("Flurry LogEventWithParams " + eventName);
        service.LogEvent(eventName, dictionary);
    }
    public void LogEvent(string eventName)
    {
        Debug.Log("Flurry LogEvent " + eventName);
        service.LogEvent(eventName);
    }
    public void BeginLogEvent(string eventName)
    {
        Debug.Log("Flurry BeginLogEvent " + eventName);
        service.BeginLogEvent(eventName);
    }
    public void EndLogEvent(string eventName)
    {
        Debug.Log("Flurry EndLogEvent " + eventName);
        service.EndLogEvent(eventName);
    }

    void OnGUI()
    {

    }

    #endregion



    #region Static methods

    #endregion



    #region Private methods

    // Logs an error if the condition does not hold
    [System.Diagnostics.Conditional("UNITY_EDITOR")]
    private void Assert(bool condition, string message, Object context)
    {
        // The Conditional attribute removes calls to this method, argument evaluation included,
        // unless UNITY_EDITOR is defined.
        if (condition)
        {
            return;
        }

        Debug.LogError(message, context);
    }

    [System.Diagnostics.Conditional("UNITY_EDITOR")]
    private void AssertNotNull(object target, string message, Object context)
    {
    }

    #endregion


    #region Singleton

    /// <summary>
    /// Shared by Instance and Awake; whichever sets it first decides which FlurryAdapter survives.
    /// </summary>
    private static FlurryAdapter sInstance;
    
    #endregion


    
}
