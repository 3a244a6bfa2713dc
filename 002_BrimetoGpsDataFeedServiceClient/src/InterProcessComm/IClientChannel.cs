using System;
using System.IO;

namespace Brimeto.GpsDataFeedServiceClient.InterProcessComm
{
    public interface IClientChannel : IDisposable
    {
        /// <summary>
        /// creates and returns a new client object
        /// that handles all actual client-server communication
        /// this method can be called 0 or more times
        /// returns null if client could not be created
        /// </summary>
        IClientChannel Create();

        /// <summary>
        /// writes the string request to the channel
        /// reads the response as a string
        /// this method can be called 0 or more times
        /// </summary>
        string HandleRequest(string request);

        /// <summary>
        /// writes the stream request to the channel
        /// reads the response as a string
        /// this method can be called 0 or more times
        /// </summary>
        string HandleRequest(Stream request);

        /// <summary>
        /// writes an object request to the channel
        /// reads the response and returns it as an object
        /// this method can be called 0 or more times
        /// </summary>
        object HandleRequest(object request);
    }
}
