// Stand-in for the analytics plugin's service interface (namespace Analytics).
using System.Collections.Generic;

namespace Analytics
{
    public interface IAnalytics
    {
        void StartSession(string iosApiKey, string androidApiKey);
        void SetLogLevel(LogLevel level);
        void LogEvent(string eventName);
        void LogEvent(string eventName, Dictionary<string, string> parameters);
        void BeginLogEvent(string eventName);
        void EndLogEvent(string eventName);
    }
}
