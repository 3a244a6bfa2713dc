/*
 * States a pipe handle moves through; NamedPipeWrapper's Connect, Disconnect and Close set them.
 */
using System;

namespace Brimeto.GpsDataFeedService.InterProcessComm
{
    public enum InterProcessConnectionState
    {
        NotSet = 0,
        WaitingForClient,
        ConnectedToClient,
        Disconnected,
        Closed
    }
}
