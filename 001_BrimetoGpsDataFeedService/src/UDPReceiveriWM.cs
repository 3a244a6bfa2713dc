using System;
using System.IO.Ports;
using System.Timers;
using System.Threading;
using System.Net.Sockets;

using Brimeto.GpsDataFeedService.Util;

namespace Brimeto.GpsDataFeedService
{
    public class UDPReceiveriWM
    {
        const int MAX_PACKET_SIZE = 2048;


        private static UDPReceiveriWM instance;

        // receive packet buffer.
        private byte[] m_recvBytes;

        // nav and status bytes
        private byte[] navBytes = new byte[40];
        private byte[] statBytes = new byte[37];

        private Thread RecvThread;
        private bool bStopThread;

        // preserve flow
        private int m_lastPacketReceived = (int)UDPIndex.UDPINDEX_STATUS;

        // NMEA strings
        private static string RMCstring = new string(' ', 1);
        private static string GGAstring = new string(' ', 1);
        private static string GSAstring = new string(' ', 1);
        private static string GSV1string = new string(' ', 1);
        private static string GSV2string = new string(' ', 1);
        private static int rssi_signal_strength = 0;
        private static DateTime rssi_signal_timestamp;


        // Constructor
        private UDPReceiveriWM()
        {
            // initialize the buffer.
            m_recvBytes = new byte[MAX_PACKET_SIZE];
        }

        public static string RMC { get { return RMCstring; } }
        public static string GGA { get { return GGAstring; } }
        public static string GSA { get { return GSAstring; } }
        public static string GSV1 { get { return GSV1string; } }
        public static string GSV2 { get { return GSV2string; } }

        public static int RSSI_Signal_Strength { get {return UDPReceiveriWM.rssi_signal_strength; } }
        public static DateTime RSSI_TimeStamp { get { return UDPReceiveriWM.rssi_signal_timestamp; } }

        // Get instance
        public static UDPReceiveriWM GetInstance()
        {
            if (null == instance)
            {
                instance = new UDPReceiveriWM();
            }

            return instance;
        }

        // preserve flow
        public int LastPacketReceived
        {
            get { return m_lastPacketReceived; }
            set { m_lastPacketReceived = value; }
        }

        public void Start()
        {
            this.bStopThread = false;

            RecvThread = new Thread(new ThreadStart(ThreadUDPReceiver));
            RecvThread.Start();
        }

        public void Stop()
        {
            this.bStopThread = true;
        }

        // UDP listen thread
        private void ThreadUDPReceiver()
        {
            try
            {
                while (bStopThread == false)
                {
                        int bytes = UdpAPI.UDPReceiveiWM(m_recvBytes);

                    lock (this)
                    {
                        // sort upon receipt
                        if (bytes > 0)
                        {
                            if(m_recvBytes[0] == (byte)UDPType.UDPTYPE_GPS)
                            {
                                if(m_recvBytes[1] ==(byte)UDPIndex.UDPINDEX_NAV)
                                {
                                    for (int i = 0; i < navBytes.Length; i++)
                                        navBytes[i] = m_recvBytes[i];
                                    m_lastPacketReceived = (int)UDPIndex.UDPINDEX_NAV;
                                }
                                else
                                {
                                    for (int i = 0; i < statBytes.Length; i++)
                                        statBytes[i] = m_recvBytes[i];
                                    RMCstring = iWM3150.MakeRMCstring(navBytes, statBytes);
                                    GGAstring = iWM3150.MakeGGAString(navBytes, statBytes);
                                    GSAstring = iWM3150.MakeGSAString(navBytes, statBytes);
                                    GSV2string = iWM3150.MakeGSVString(navBytes, statBytes, out GSV1string);
                                    m_lastPacketReceived = (int)UDPIndex.UDPINDEX_STATUS;
                                }
                            }
                            else if (m_recvBytes[0] == (byte)UDPType.UDPTYPE_RSSI)
                            { if(m_recvBytes[1] == (byte)UDPIndex.UDPINDEX_RSSI) {
                                UDPReceiveriWM.rssi_signal_strength = m_recvBytes[2] - 256;
                                UDPReceiveriWM.rssi_signal_timestamp = System.DateTime.Now;
                                m_lastPacketReceived = (int)UDPIndex.UDPINDEX_RSSI;
                            }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Log.ErrorS("ThreadUDPReceiver Err", e);
            }
        }

    }
}
