using System;
using System.ServiceProcess;

namespace Brimeto.GpsDataFeedService
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            // Run as a service
            ServiceBase[] ServicesToRun;
            ServicesToRun = new ServiceBase[] 
			{ 
				new GpsDataFeedService() 
			};

            ServiceBase.Run(ServicesToRun);

        } 
    }
}
