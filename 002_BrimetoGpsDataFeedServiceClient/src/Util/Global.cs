using System;
using System.Drawing;
using System.IO;

namespace Brimeto.GpsDataFeedServiceClient.Util
{
    class Global
    {
        // Loads an icon shipped beside the program.
        public static Icon LoadIcon(string fileName)
        {
            return new Icon(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, fileName));
        }
    }
}
