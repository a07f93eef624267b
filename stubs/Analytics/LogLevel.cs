// Stand-in for the analytics plugin's log level (namespace Analytics).
namespace Analytics
{
    public enum LogLevel
    {
        All,
        None
    }
}
