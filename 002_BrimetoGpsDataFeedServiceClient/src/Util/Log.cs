using System;
using System.IO;

namespace Brimeto.GpsDataFeedServiceClient.Util
{
    class Log
    {
        public static void DebugS(string message)
        {
            Write("DEBUG " + message);
        }

        public static void ErrorS(string message, Exception e)
        {
            Write("ERROR " + message + ": " + e);
        }

        // Appends a time-stamped line to the file ConfigSettings.LoggingFileName.
        private static void Write(string line)
        {
            try
            {
                lock (typeof(Log))
                {
                    File.AppendAllText(ConfigSettings.LoggingFileName, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff ") + line + Environment.NewLine);
                }
            }
            catch (Exception)
            {
                // no log file configured or writable: the line is dropped
            }
        }
    }
}
