using System;
using System.Diagnostics;

namespace Brimeto.GpsDataFeedService.Util
{
    public class Log
    {
        // Writes the error to the event log that GpsDataFeedService creates.
        public static void ErrorS(string message, Exception e)
        {
            EventLog.WriteEntry("GpsDataFeedServiceSource", message + ": " + e, EventLogEntryType.Error);
        }
    }
}
