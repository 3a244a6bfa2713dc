// Stand-in for the iWM cellular modem: answers each UDP request of the service (0x11 0x01 NAV,
// 0x11 0x02 STATUS, 0x12 0x02 RSSI) to its sender with the packet encoded from the command line
// and the current UTC time. Packet layout: 001_BrimetoGpsDataFeedService/src/iWM3150.cs.
//   mono iWMModem.exe [--address 127.0.0.1] [--port 31113] [--fix 1|2|3] [--lat DEG] [--lon DEG]
//        [--alt M] [--speed KNOTS] [--course DEG] [--hdop X] [--pdop X] [--vdop X] [--rssi DBM]
//        [--sat PRN,ELEVATION,AZIMUTH,SNR]...
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Net.Sockets;

namespace Brimeto.iWMModem
{
    static class Program
    {
        static Dictionary<string, string> m_args = new Dictionary<string, string>();
        static List<int[]> m_sats = new List<int[]>();

        static void Main(string[] args)
        {
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--sat")
                    m_sats.Add(Array.ConvertAll(args[i + 1].Split(','), int.Parse));
                else
                    m_args[args[i]] = args[i + 1];
            }
            string address = m_args.ContainsKey("--address") ? m_args["--address"] : "127.0.0.1";
            UdpClient udp = new UdpClient(new IPEndPoint(IPAddress.Parse(address), (int)Arg("--port", 31113)));
            Console.WriteLine("iWM modem stand-in listening on " + udp.Client.LocalEndPoint);
            while (true)
            {
                IPEndPoint from = null;
                byte[] request = udp.Receive(ref from);
                if (request.Length < 2)
                    continue;
                byte[] answer = request[0] == 0x12 ? new byte[] { 0x12, 0x02, (byte)(Arg("--rssi", 0) + 256) }
                    : request[1] == 0x01 ? Nav() : Status();
                udp.Send(answer, answer.Length, from);
            }
        }

        static double Arg(string name, double fallback)
        {
            string value;
            return m_args.TryGetValue(name, out value) ? double.Parse(value, CultureInfo.InvariantCulture) : fallback;
        }

        // big-endian
        static void Put(byte[] packet, int offset, int length, double value)
        {
            long v = (long)Math.Round(value);
            for (int i = offset + length - 1; i >= offset; i--, v >>= 8)
                packet[i] = (byte)v;
        }

        static byte[] Nav()
        {
            DateTime now = DateTime.UtcNow;
            byte[] p = { 0x11, 0x01, (byte)Arg("--fix", 1), (byte)now.Hour, (byte)now.Minute, (byte)now.Second,
                (byte)(now.Millisecond / 10), (byte)now.Day, (byte)now.Month, (byte)(now.Year - 2000) };
            Array.Resize(ref p, 40);
            Put(p, 10, 4, Arg("--lat", 0) * 600000);
            Put(p, 14, 4, Arg("--lon", 0) * 600000);
            Put(p, 18, 4, Arg("--alt", 0) * 100);
            Put(p, 22, 2, Arg("--speed", 0) * 10);
            Put(p, 24, 2, Arg("--course", 0) * 10);
            Put(p, 26, 1, Arg("--hdop", 0) * 10);
            p[27] = (byte)Math.Min(m_sats.Count, 12);
            for (int i = 0; i < p[27]; i++)
                p[28 + i] = (byte)m_sats[i][0];
            return p;
        }

        static byte[] Status()
        {
            byte[] p = new byte[37];
            p[0] = 0x11;
            p[1] = 0x02;
            Put(p, 2, 1, Arg("--pdop", 0) * 10);
            Put(p, 3, 1, Arg("--vdop", 0) * 10);
            p[4] = (byte)Math.Min(m_sats.Count, 8);
            for (int i = 0; i < p[4]; i++)
            {
                int[] sat = m_sats[i];
                p[5 + 4 * i] = (byte)sat[0];
                p[6 + 4 * i] = (byte)((sat[1] & 0x7F) | ((sat[2] >> 1) & 0x80));
                p[7 + 4 * i] = (byte)sat[2];
                p[8 + 4 * i] = (byte)sat[3];
            }
            return p;
        }
    }
}
