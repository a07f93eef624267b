// Stand-in for the Unity engine API (UnityEngine): SystemInfo, read from the machine the host runs on.
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace UnityEngine
{
    public static class SystemInfo
    {
        public static string operatingSystem { get { return RuntimeInformation.OSDescription; } }

        public static string deviceModel
        {
            get
            {
                string model = ReadLine("/sys/devices/virtual/dmi/id/product_name", null);
                return string.IsNullOrEmpty(model) ? Environment.MachineName : model;
            }
        }

        public static int processorCount { get { return Environment.ProcessorCount; } }

        public static string processorType
        {
            get
            {
                string cpu = ReadLine("/proc/cpuinfo", "model name");
                return string.IsNullOrEmpty(cpu) ? RuntimeInformation.ProcessArchitecture.ToString() : cpu;
            }
        }

        // Megabytes.
        public static int systemMemorySize { get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024)); } }

        // Megabytes; no graphics device is used here, so none is reported.
        public static int graphicsMemorySize { get { return 0; } }

        // The first line of a file, or the value of the first "key : value" line with that key.
        static string ReadLine(string path, string key)
        {
            try
            {
                if (!File.Exists(path)) return null;
                foreach (string line in File.ReadLines(path))
                {
                    if (key == null) return line.Trim();
                    int colon = line.IndexOf(':');
                    if (colon > 0 && line.Substring(0, colon).Trim() == key) return line.Substring(colon + 1).Trim();
                }
            }
            catch (IOException) { }
            catch (UnauthorizedAccessException) { }
            return null;
        }
    }
}
