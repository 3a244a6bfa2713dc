/*
 * Starts the client's Windows Forms message loop with Form1 as its main window.
 */
using System;
using System.Windows.Forms;

namespace Brimeto.GpsDataFeedServiceClient
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new Form1());
        }
    }
}
