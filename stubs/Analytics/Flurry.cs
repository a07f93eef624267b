// Stand-in for the analytics plugin's service (namespace Analytics): the service cannot be reached,
// so sessions, events and timed events are kept here and written to the log.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Analytics
{
    public class Flurry : MonoSingleton<Flurry>, IAnalytics
    {
        private bool sessionStarted;
        private string apiKey;
        private LogLevel logLevel = LogLevel.All;
        private int eventCount;
        private readonly Dictionary<string, float> timedEvents = new Dictionary<string, float>();

        public void StartSession(string iosApiKey, string androidApiKey)
        {
            apiKey = Application.platform == RuntimePlatform.Android ? androidApiKey : iosApiKey;
            sessionStarted = true;
            eventCount = 0;
            Write("session started (api key " + apiKey + ")");
        }

        public void SetLogLevel(LogLevel level)
        {
            logLevel = level;
            Write("log level " + level);
        }

        public void LogEvent(string eventName)
        {
            LogEvent(eventName, null);
        }

        public void LogEvent(string eventName, Dictionary<string, string> parameters)
        {
            CheckSession();
            eventCount++;
            string text = "event #" + eventCount + " " + eventName;
            if (parameters != null && parameters.Count > 0)
                text += " {" + string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value)) + "}";
            Write(text);
        }

        public void BeginLogEvent(string eventName)
        {
            CheckSession();
            timedEvents[eventName] = Time.realtimeSinceStartup;
            Write("timed event started " + eventName);
        }

        public void EndLogEvent(string eventName)
        {
            float start;
            if (!timedEvents.TryGetValue(eventName, out start))
            {
                Write("timed event " + eventName + " ended without being started");
                return;
            }
            timedEvents.Remove(eventName);
            Write("timed event ended " + eventName + " after " + (Time.realtimeSinceStartup - start).ToString("0.00") + " s");
        }

        private void CheckSession()
        {
            if (!sessionStarted)
                Debug.LogWarning("[Analytics] event logged before StartSession");
        }

        private void Write(string text)
        {
            if (logLevel != LogLevel.None)
                Debug.Log("[Analytics] " + text);
        }
    }
}
