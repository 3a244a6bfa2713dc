using System;
using System.IO;

namespace Brimeto.GpsDataFeedServiceClient.NamedPipes
{
    /// <summary>
    /// Thrown when the pipe cannot be reached, read or written.
    /// </summary>
    public class NamedPipeIOException : IOException
    {
        public NamedPipeIOException(string message, int errorCode)
            : base(message, errorCode)
        {
        }
    }
}
