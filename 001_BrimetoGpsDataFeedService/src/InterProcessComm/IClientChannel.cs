using System;

namespace Brimeto.GpsDataFeedService.InterProcessComm
{
    public interface IClientChannel : IDisposable
    {
        string HandleRequest(string request);
        object HandleRequest(object request);
        string HandleRequest(System.IO.Stream request);
        IClientChannel Create();
    }
}
