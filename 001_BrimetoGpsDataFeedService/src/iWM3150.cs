using System;
using System.Globalization;
using System.Text;

namespace Brimeto.GpsDataFeedService
{
    /// <summary>
    /// Builds the NMEA sentences RMC, GGA, GSA and GSV from the iWM3150 modem's packets.
    /// The modem's packets (multi-byte fields big-endian):
    /// NAV, 40 bytes: 0 = 0x11, 1 = 0x01; 2 fix mode (1 none, 2 2D, 3 3D); 3 hour, 4 minute, 5 second,
    ///   6 hundredths (UTC); 7 day, 8 month, 9 year - 2000; 10-13 latitude, signed, in 1/10000 arc-minute,
    ///   north positive; 14-17 longitude, the same, east positive; 18-21 altitude above sea level, signed,
    ///   in centimetres; 22-23 speed over ground in 1/10 knot; 24-25 course over ground in 1/10 degree;
    ///   26 HDOP x 10; 27 satellites used (0-12); 28-39 their PRNs, 0 for an empty slot.
    /// STATUS, 37 bytes: 0 = 0x11, 1 = 0x02; 2 PDOP x 10; 3 VDOP x 10; 4 satellites in view (0-8);
    ///   5-36 eight slots of 4 bytes: PRN; elevation in degrees in bits 0-6 with bit 8 of the azimuth
    ///   in bit 7; the azimuth's low 8 bits (degrees, 0-359); SNR in dB-Hz.
    /// RSSI, 3 bytes: 0x12, 0x02, dBm + 256.
    /// </summary>
    public class iWM3150
    {
        public static string MakeRMCstring(byte[] nav, byte[] stat)
        {
            string status = "V";
            string position = ",,,,,";
            if (HasFix(nav))
            {
                status = "A";
                position = Position(nav) + "," + Tenths(Word(nav, 22, 2)) + "," + Tenths(Word(nav, 24, 2));
            }
            string date = String.Format("{0:D2}{1:D2}{2:D2}", nav[7], nav[8], nav[9]);
            return Sentence("GPRMC," + Time(nav) + "," + status + "," + position + "," + date + ",,");
        }

        public static string MakeGGAString(byte[] nav, byte[] stat)
        {
            string position = ",,,";
            string altitude = "";
            if (HasFix(nav))
            {
                position = Position(nav);
                altitude = (Word(nav, 18, 4) / 100.0).ToString("0.0", CultureInfo.InvariantCulture);
            }
            return Sentence("GPGGA," + Time(nav) + "," + position + "," + (HasFix(nav) ? 1 : 0) + ","
                + nav[27].ToString("D2") + "," + Tenths(nav[26]) + "," + altitude + ",M,,M,,");
        }

        public static string MakeGSAString(byte[] nav, byte[] stat)
        {
            StringBuilder sb = new StringBuilder("GPGSA,A," + nav[2]);
            for (int i = 28; i < 40; i++)
            {
                sb.Append(nav[i] == 0 ? "," : "," + nav[i].ToString("D2"));
            }
            sb.Append("," + Tenths(stat[2]) + "," + Tenths(nav[26]) + "," + Tenths(stat[3]));
            return Sentence(sb.ToString());
        }

        // Returns the second GSV sentence (satellites 5-8), "" when four or fewer are in view.
        public static string MakeGSVString(byte[] nav, byte[] stat, out string gsv1)
        {
            int count = stat[4] > 4 ? 2 : 1;
            gsv1 = MakeGSV(stat, count, 1, 0, Math.Min((int)stat[4], 4));
            return count == 2 ? MakeGSV(stat, count, 2, 4, stat[4]) : "";
        }

        private static string MakeGSV(byte[] stat, int count, int number, int first, int end)
        {
            StringBuilder sb = new StringBuilder("GPGSV," + count + "," + number + "," + stat[4].ToString("D2"));
            for (int i = first; i < end; i++)
            {
                int slot = 5 + 4 * i;
                sb.AppendFormat(",{0:D2},{1:D2},{2:D3},{3:D2}", stat[slot], stat[slot + 1] & 0x7F,
                    ((stat[slot + 1] & 0x80) << 1) | stat[slot + 2], stat[slot + 3]);
            }
            return Sentence(sb.ToString());
        }

        private static bool HasFix(byte[] nav)
        {
            return nav[2] >= 2;
        }

        private static string Time(byte[] nav)
        {
            return String.Format("{0:D2}{1:D2}{2:D2}.{3:D2}", nav[3], nav[4], nav[5], nav[6]);
        }

        // ddmm.mmmm,N|S,dddmm.mmmm,E|W
        private static string Position(byte[] nav)
        {
            return Angle(Word(nav, 10, 4), "D2", "N", "S") + "," + Angle(Word(nav, 14, 4), "D3", "E", "W");
        }

        private static string Angle(int value, string degreeFormat, string positive, string negative)
        {
            int abs = Math.Abs(value);      // in 1/10000 arc-minute
            return (abs / 600000).ToString(degreeFormat) + (abs % 600000 / 10000).ToString("D2") + "."
                + (abs % 10000).ToString("D4") + "," + (value < 0 ? negative : positive);
        }

        private static string Tenths(int value)
        {
            return (value / 10) + "." + (value % 10);
        }

        // big-endian, signed when 4 bytes long
        private static int Word(byte[] packet, int offset, int length)
        {
            int value = 0;
            for (int i = offset; i < offset + length; i++)
            {
                value = (value << 8) | packet[i];
            }
            return value;
        }

        private static string Sentence(string body)
        {
            int checksum = 0;
            foreach (char c in body)
            {
                checksum ^= c;
            }
            return "$" + body + "*" + checksum.ToString("X2") + "\r\n";
        }
    }
}
