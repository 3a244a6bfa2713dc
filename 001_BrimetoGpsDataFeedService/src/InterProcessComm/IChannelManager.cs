/*
 * Implemented by PipeManager: Initialize starts its listener thread, and Stop ends it.
 */
using System;

namespace Brimeto.GpsDataFeedService.InterProcessComm
{
    public interface IChannelManager
    {
        void Initialize();
        void Stop();
    }
}
