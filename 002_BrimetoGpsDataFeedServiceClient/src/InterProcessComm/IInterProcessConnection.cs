using System;

namespace Brimeto.GpsDataFeedServiceClient.InterProcessComm
{
    public interface IInterProcessConnection : IDisposable
    {
        /// <summary>
        /// connects to the server
        /// </summary>
        void Connect();

        /// <summary>
        /// writes a request to the server
        /// </summary>
        void Write(string text);

        /// <summary>
        /// reads the server's reply
        /// </summary>
        string Read();

        /// <summary>
        /// closes the connection
        /// </summary>
        void Close();
    }
}
