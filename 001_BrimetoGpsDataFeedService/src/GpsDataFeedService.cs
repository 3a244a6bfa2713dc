using System.ComponentModel;
using System.Diagnostics;
using System.ServiceProcess;

using Brimeto.GpsDataFeedService.NamedPipes;
using Brimeto.GpsDataFeedService.InterProcessComm;

namespace Brimeto.GpsDataFeedService
{
    public class GpsDataFeedService : ServiceBase
    {
        private static bool bFirstTime;
        public static IChannelManager SPipeManager;

        private IContainer components;
        private EventLog eventLog1;

        public GpsDataFeedService()
        {
            InitializeComponent();
            if (!EventLog.SourceExists("GpsDataFeedServiceSource"))
            {
                EventLog.CreateEventSource("GpsDataFeedServiceSource", "GpsDataFeedServiceLog");
            }
            eventLog1.Source = "GpsDataFeedServiceSource";
            eventLog1.Log = "GpsDataFeedServiceLog";
            eventLog1.WriteEntry("GpsDataFeedService created");
        }

        protected override void OnStart(string[] args)
        {
            SPipeManager = new PipeManager();
            SPipeManager.Initialize();
            ConfigSettings.LoadDefaultValues();
            UdpAPI.InitUDPSocketiWM();
            UDPSender.GetInstance().Start();
            UDPReceiveriWM.GetInstance().Start();
        }

        protected override void OnStop()
        {
            UDPSender.GetInstance().Stop();
            UDPReceiveriWM.GetInstance().Stop();

            if (SPipeManager != null)
                SPipeManager.Stop();
        }

        protected override void OnShutdown()
        {
            // Perform shutdown operations.
            base.OnShutdown();
        }

        protected override void OnPause()
        {
            UDPSender.GetInstance().Stop();
            UDPReceiveriWM.GetInstance().Stop();
            base.OnPause();
        }

        protected override void OnContinue()
        {
            // Perform continue operations.
            UdpAPI.InitUDPSocketiWM();
            UDPSender.GetInstance().Start();
            UDPReceiveriWM.GetInstance().Start();
            base.OnContinue();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.eventLog1 = new EventLog();
            ((ISupportInitialize)(this.eventLog1)).BeginInit();
            this.CanPauseAndContinue = true;
            this.CanShutdown = true;
            this.ServiceName = "GpsDataFeedService";
            ((ISupportInitialize)(this.eventLog1)).EndInit();
        }
    }
}
