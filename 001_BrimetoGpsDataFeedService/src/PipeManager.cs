/*
 * Serves the pipe from one background thread, one client at a time, answering from the values held
 * in UDPReceiveriWM. Initialize creates the connection and starts the thread. Stop sets the shared
 * volatile flag, wakes the thread out of its wait for a client and joins it. The thread owns the
 * pipe and closes it when it ends.
 */
using System;
using System.Threading;

using Brimeto.GpsDataFeedService.Util;
using Brimeto.GpsDataFeedService.NamedPipes;
using Brimeto.GpsDataFeedService.InterProcessComm;

namespace Brimeto.GpsDataFeedService
{
    /// <summary>
    /// Answers the clients of the pipe ConfigSettings.PIPE_NAME in a thread of its own: a client
    /// connects, writes "NMEA" or "RSSI", reads the reply and is disconnected for the next client.
    /// </summary>
    public class PipeManager : IChannelManager
    {
        private const uint PIPE_BUFFER_SIZE = 4096;
        private const int MAX_READ_BYTES = 4096;

        private ServerPipeConnection m_pipe;
        private Thread m_listenThread;
        private volatile bool m_bStopThread;

        public void Initialize()
        {
            m_bStopThread = false;
            m_pipe = new ServerPipeConnection(ConfigSettings.PIPE_NAME, PIPE_BUFFER_SIZE, PIPE_BUFFER_SIZE, MAX_READ_BYTES);
            m_listenThread = new Thread(new ThreadStart(ListenThread));
            m_listenThread.Start();
        }

        public void Stop()
        {
            // Must be set before the wake-up connection, so the thread breaks out instead of
            // serving that empty client.
            m_bStopThread = true;

            // connect once, so that the thread waiting for a client sees the stop
            NamedPipeNative.CloseHandle(NamedPipeNative.CreateFile(@"\\.\pipe\" + ConfigSettings.PIPE_NAME,
                NamedPipeNative.GENERIC_READ | NamedPipeNative.GENERIC_WRITE, 0, IntPtr.Zero,
                NamedPipeNative.OPEN_EXISTING, 0, IntPtr.Zero));
            // Returns once ListenThread has left its loop and closed the pipe in its finally
            // block.
            m_listenThread.Join();
        }

        private void ListenThread()
        {
            try
            {
                while (!m_bStopThread)
                {
                    m_pipe.Connect();
                    if (m_bStopThread)
                    {
                        break;
                    }
                    // An IOException inside one request is logged, the client is still
                    // disconnected and the loop goes on; any other exception, or a failing
                    // Connect, reaches the outer catch and ends the thread.
                    try
                    {
                        m_pipe.Write(HandleRequest(m_pipe.Read()));
                    }
                    catch (System.IO.IOException e)
                    {
                        Log.ErrorS("PipeManager request Err", e);
                    }
                    m_pipe.Disconnect();
                }
            }
            catch (Exception e)
            {
                Log.ErrorS("PipeManager Err", e);
            }
            finally
            {
                m_pipe.Close();
            }
        }

        private static string HandleRequest(string request)
        {
            if (request == "NMEA")
            {
                return UDPReceiveriWM.RMC + "#" + UDPReceiveriWM.GGA + "#" + UDPReceiveriWM.GSA + "#"
                    + UDPReceiveriWM.GSV1 + "#" + UDPReceiveriWM.GSV2;
            }
            if (request == "RSSI")
            {
                return UDPReceiveriWM.RSSI_Signal_Strength + "#" + UDPReceiveriWM.RSSI_TimeStamp;
            }
            // An unknown request gets an empty reply, sent as a length prefix of 0 with no body.
            return "";
        }
    }
}
