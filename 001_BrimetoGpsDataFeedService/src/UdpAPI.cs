/*
 * Keeps one shared static UDP socket bound to local port 9111, through which request datagrams go
 * to a server and replies come back. InitUDPSocketiWM must run before sending or receiving; until
 * then, or after CloseUDPSocketiWM, both return 0. The server address comes from ConfigSettings,
 * so ConfigSettings.LoadDefaultValues should run first, or the iLM3100 default is used.
 */
using System;
using System.Net;
using System.Net.Sockets;
using Brimeto.GpsDataFeedService.Util;
using Brimeto.GpsDataFeedService;

namespace Brimeto.GpsDataFeedService
{
	public class UdpAPI
	{

		private static Socket g_GPS_sckt = null;
		private static int GPS_SOURCE_PORT = 9111;

		private static string iWM_SERVER_ADDRESS_31xx = "192.168.11.1";
		private static string iWM_SERVER_ADDRESS_45xx = "192.168.1.42";
		private static IPAddress servr_addr = null;

		private static int iWM_SERVER_PORT = 31113;
		private static int GPS_Request_Counter = 0;

		public static int InitUDPSocketiWM()
		{
			// The socket is created only once, but every call still works out the server address
			// again.
			if (g_GPS_sckt == null)
			{
				g_GPS_sckt = new Socket(AddressFamily.InterNetwork,
					SocketType.Dgram, ProtocolType.Udp);
				IPEndPoint iep1 = new IPEndPoint(IPAddress.Any,
					GPS_SOURCE_PORT);
				g_GPS_sckt.Bind(iep1);
			}

			if (ConfigSettings.DeviceType == ConfigSettings.DeviceTypes.iLM3100)
			{
				servr_addr = IPAddress.Parse(iWM_SERVER_ADDRESS_31xx);
			}
			else
			{
				servr_addr = IPAddress.Parse(iWM_SERVER_ADDRESS_45xx);
			}

			// A non-empty configured address replaces the device default; an unparsable one throws
			// here, because this method catches nothing.
			if (!String.IsNullOrEmpty(ConfigSettings.ServerAddress))
			{
				servr_addr = IPAddress.Parse(ConfigSettings.ServerAddress);
			}



			return 1;
		}

		public static void CloseUDPSocketiWM()
		{
			try
			{
				if (g_GPS_sckt != null)
				{
					g_GPS_sckt.Shutdown(SocketShutdown.Both);
					g_GPS_sckt.Close();
					// Setting it to null lets a later InitUDPSocketiWM bind a fresh socket.
					g_GPS_sckt = null;
				}
			}
			catch (Exception e)
			{
				Log.ErrorS("CloseUDPSocketiWM ERR", e);
			}
		}
		public static int UDPSend2iWM()
		{
			try
			{
				if (g_GPS_sckt != null)
				{
					IPEndPoint iep2 = new IPEndPoint(servr_addr,
						iWM_SERVER_PORT);
					string stringData = "\x11\x01";
					byte[] data = System.Text.Encoding.ASCII.GetBytes(stringData);
					int sent = g_GPS_sckt.SendTo(data, data.Length,
						SocketFlags.None, iep2);

					stringData = "\x11\x02";
					data = System.Text.Encoding.ASCII.GetBytes(stringData);
					sent = g_GPS_sckt.SendTo(data, data.Length,
						SocketFlags.None, iep2);

					GPS_Request_Counter++;
					// The third datagram goes out only on every Nth call, where N is
					// UDPSender.MODEM_STATUS_REQUEST_MUTIPLE.
					if (GPS_Request_Counter % UDPSender.MODEM_STATUS_REQUEST_MUTIPLE == 0)
					{
						stringData = "\x12\x02";
						data = System.Text.Encoding.ASCII.GetBytes(stringData);
						sent = g_GPS_sckt.SendTo(data, data.Length,
							SocketFlags.None, iep2);
					}
					// Only the byte count of the last datagram sent is returned.
					return sent;
				}
			}
			catch (Exception e)
			{
				Log.ErrorS("UDPSend ERR", e);
			}
			return 0;
		}

		public static int UDPReceiveiWM(byte[] content)
		{
			try
			{
				if (g_GPS_sckt != null)
				{
					EndPoint ep1 = new IPEndPoint(IPAddress.Any, 0);

					// This blocks until a datagram arrives, and the sender's endpoint is thrown
					// away.
					int recv = g_GPS_sckt.ReceiveFrom(content, ref ep1);
					return recv;
				}
			}
			catch (Exception e)
			{
				Log.ErrorS("UDPReceive ERR", e);
			}
			return 0;
		}
	}
}
