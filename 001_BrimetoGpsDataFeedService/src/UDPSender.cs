using System;
using System.Threading;

namespace Brimeto.GpsDataFeedService
{
    public class UDPSender
    {
        static UDPSender instance = null;

        // UDP Send thread
        private Thread UdpSenderThread;
        private bool bStopWorkerThread = false;

        public static int MODEM_STATUS_REQUEST_MUTIPLE = 60;

        private int m_UDP_SENDING_INTERVAL = 1;

        private UDPSender()
        {
        }

        public static UDPSender GetInstance()
        {
            if (null == instance)
            {
                instance = new UDPSender();
            }

            return instance;
        }

        public void Start()
        {
            bStopWorkerThread = false;

            UdpSenderThread = new Thread(new ThreadStart(ThreadUDPSender));
            UdpSenderThread.Priority = ThreadPriority.Lowest;
            UdpSenderThread.Start();
            
        }

        public void Stop()
        {
            bStopWorkerThread = true;
        }

        public void SetUDPSendingInterval(int _iSeconds)
        {
            m_UDP_SENDING_INTERVAL = _iSeconds;
        }

        public int GetUDPSendingInterval()
        {
            return m_UDP_SENDING_INTERVAL;
        }

        // Send thread.
        private void ThreadUDPSender()
        {
            try
            {
                uint iCount = 0;

                while (bStopWorkerThread == false)
                {
                    if (iCount++ % m_UDP_SENDING_INTERVAL == 0)
                        UdpAPI.UDPSend2iWM();

                    Thread.Sleep(1000);
                }


            }
            catch (Exception e)
            {
                Brimeto.GpsDataFeedService.Util.Log.ErrorS("ThreadUDPSender Err", e);
            }
            finally
            {
                UdpAPI.CloseUDPSocketiWM();
            }
        }
    }
}
