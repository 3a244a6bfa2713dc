/*
 * Runs a tray-only client window that polls a named pipe server for NMEA data and a cellular
 * signal reading, and relays the data to five virtual serial ports. The constructor loads
 * ConfigSettings, wraps the five ActiveX port controls in VirtualPort objects and, if every
 * enabled port opens, starts a background thread. That thread asks for "NMEA" every NMEA_RATE
 * passes and writes the sentences out, and every MODEM_STATUS_REQUEST_MUTIPLE NMEA requests it
 * asks for "RSSI" and updates the second tray icon. The ports array is the lock shared by that
 * thread and the Config menu, and bPortsValid says whether writes are allowed. Closing the form
 * stops the thread, closes the pipe and deletes the ports.
 */
using System;
using System.Threading;

using System.Windows.Forms;

using System.Drawing;

using Brimeto.GpsDataFeedServiceClient.Util;

using Brimeto.GpsDataFeedServiceClient.InterProcessComm;
using Brimeto.GpsDataFeedServiceClient.NamedPipes;



namespace Brimeto.GpsDataFeedServiceClient
{

   
     



    public partial class Form1 : Form
    {

        #region Member variables

        /// <summary>
        /// The last raw NMEA reply that was written out; an identical next reply is treated as
        /// stale.
        /// </summary>
        String              m_lastNMEAString           = @"";
        /// <summary>
        /// '#' separates the sentences in an NMEA reply and the value and timestamp in an RSSI
        /// reply.
        /// </summary>
        char[]              chSplitter                 = @"#".ToCharArray();

        private Thread      m_Thread;
        IInterProcessConnection clientConnection;
        /// <summary>
        /// Set only by TerminateApp; the worker checks it once per loop pass, so it stops after at
        /// most the current pass.
        /// </summary>
        bool                bStopThread;
        /// <summary>
        /// True only while the ports are open and not being torn down; the worker checks it inside
        /// lock(ports) before writing.
        /// </summary>
        public  bool        bPortsValid;



        /// <summary>
        /// Index i wraps the control for port i+1; the array object is also the lock between the
        /// worker and the Config menu.
        /// </summary>
        VirtualPort[]       ports;

        /// <summary>
        /// Starts at 0, the int default, then holds an enum value or SIGNAL_LEVEL_NOT_SET; compared
        /// before each change so the icon is only redrawn when the level moves.
        /// </summary>
        private int m_modemSignal_level;
        /// <summary>
        /// Stored when a fresh reading is -100 or weaker, since none of the thresholds match it.
        /// </summary>
        private const int SIGNAL_LEVEL_NOT_SET = -150;
        private const String ICON_FILE_NAME0 = @"gps-signal0.ico";
        private Icon IconSignal0;

        private const String ICON_FILE_NAME1 = @"gps-signal1.ico";
        private Icon IconSignal1;

        private const String ICON_FILE_NAME2 = @"gps-signal2.ico";
        private Icon IconSignal2;

        private const String ICON_FILE_NAME3 = @"gps-signal3.ico";
        private Icon IconSignal3;

        private const String ICON_FILE_NAME4 = @"gps-signal4.ico";
        private Icon IconSignal4;

        /// <summary>
        /// Fixed replacement sentences, each ending in CRLF, written instead of the real ones when
        /// the pipe reply has not changed since the last pass.
        /// </summary>
        const String INVALID_RMC_STRING = @"$GPRMC,000101.34,V,,,,,,,170302,,*1F" + "\r\n";
        const String INVALID_GGA_STRING = @"$GPGGA,000101.34,,,,,00,00,5.0,,M,0.0001999,M,0.00233,*5E" + "\r\n";
        const String INVALID_GSA_STRING = @"$GPGSA,A,1,,,,,,,,,,,,,05,05,05*1B" + "\r\n";
        const String INVALID_GSV_STRING = @"$GPGSV,1,1,0*49" + "\r\n";


        /// <summary>
        /// Matches the parameterless Close so the worker thread can marshal it through Invoke.
        /// </summary>
        private delegate void UICallback();
        #endregion


        #region Inits and stops

        public Form1()
        {
            InitializeComponent();

            IconSignal0 = Global.LoadIcon(ICON_FILE_NAME0);
            IconSignal1 = Global.LoadIcon(ICON_FILE_NAME1);
            IconSignal2 = Global.LoadIcon(ICON_FILE_NAME2);
            IconSignal3 = Global.LoadIcon(ICON_FILE_NAME3);
            IconSignal4 = Global.LoadIcon(ICON_FILE_NAME4);


            // Must run before CreateVirtualConnections, which reads the port arrays that
            // LoadFromFile allocates.
            ConfigSettings.LoadFromFile();



            ports = new VirtualPort[ConfigSettings.MAXVPORTS];
            CreateVirtualConnections();

            // The worker thread and pipe connection are created only when every enabled port
            // opened; otherwise the Config menu can start them later.
            if (OpenComPorts())
            {
                bPortsValid = true;

                // The server name "." means the pipe is opened on the local machine.
                clientConnection = new ClientPipeConnection(ConfigSettings.PIPE_NAME,".");
                m_Thread = new Thread(new ThreadStart(GetDataThread));
                m_Thread.Name = "Get Data Thread";

                m_Thread.Start();
            }
            else
            { 
                bPortsValid = false;
            }

            // The designer makes the form minimized with no taskbar entry, so only the tray icons
            // are visible.
            this.Hide();

        }

        private void Form1_Load(object sender, EventArgs e)
        {

        }

        #endregion

        #region Threads Function

        private void GetDataThread()
        {
            uint counter = 0;
            uint modem_request_counter = 0;
            while (!bStopThread)
            {

                try
                {
                    #region request NMEA sentenses

                    // counter is post-incremented, so with NMEA_RATE 2 requests go out on passes
                    // 0, 2, 4 and so on, about every 2 seconds given the 1-second sleep.
                    if ((counter++% ConfigSettings.NMEA_RATE) ==0 )
                    {
                        if (clientConnection != null)
                        {
                            // Each request uses its own connect, write, read and close cycle on
                            // the same connection object.
                            clientConnection.Connect();

                            clientConnection.Write("NMEA");

                            String str = clientConnection.Read();
                            if (ConfigSettings.LoggingEnabled)
                            {
                                Log.DebugS(str);
                            }
                            // Holding the lock keeps the Config menu from deleting ports
                            // mid-write, and bPortsValid is rechecked inside it because teardown
                            // clears it under the same lock.
                            lock (ports)
                            {
                                if (bPortsValid)
                                {
                                    WriteToComPorts(str);
                                }
                            }

                            clientConnection.Close();

                            #region request modem status
                            // This counter moves once per NMEA request, so with rate 2 and
                            // multiple 30 the RSSI request goes out every 60 passes, starting with
                            // the first.
                            if( (modem_request_counter++ % ConfigSettings.MODEM_STATUS_REQUEST_MUTIPLE )==0)
                            {
                                clientConnection.Connect();

                                clientConnection.Write("RSSI");

                                str = clientConnection.Read();
                                // A reply without "-" counts as a failed request and shows the
                                // unknown state; a valid reply looks like "-85#" followed by a
                                // timestamp.
                                if (str.Contains("-"))
                                {
                                    String[] param = str.Split(chSplitter);
                                    if (ConfigSettings.LoggingEnabled)
                                    {
                                        Log.DebugS(str);
                                    }
                                    // Fewer than two fields changes nothing; a bad number or date
                                    // throws and is handled by the general catch below.
                                    if (param.Length >= 2)
                                    {
                                        int modemSignal = Int32.Parse(param[0]);
                                        DateTime timeUpdated = DateTime.Parse(param[1]);

                                        TimeSpan updateAge = DateTime.Now.Subtract(timeUpdated);

                                        int signal_level = SIGNAL_LEVEL_NOT_SET;
                                        // Readings 300 seconds old or older count as stale and
                                        // show the unknown state.
                                        if (updateAge.TotalSeconds < 300)
                                        {
                                            // Thresholds are exclusive: -85 is not above -80 but
                                            // is above -90, so it maps to GOOD; -100 or lower
                                            // keeps SIGNAL_LEVEL_NOT_SET.
                                            if (modemSignal > -70)
                                            {
                                                signal_level = (int)modem_signal_lelvel.SOLID;
                                            }
                                            else if (modemSignal > -80)
                                            {
                                                signal_level = (int)modem_signal_lelvel.VERY_GOOD;
                                            }
                                            else if (modemSignal > -90)
                                            {
                                                signal_level = (int)modem_signal_lelvel.GOOD;
                                            }
                                            else if (modemSignal > -100)
                                            {
                                                signal_level = (int)modem_signal_lelvel.MARGINAL;
                                            }

                                            if (signal_level != m_modemSignal_level)
                                            {

                                                m_modemSignal_level = signal_level;
                                                // Called from this worker thread, and only when the
                                                // level differs from the stored one.
                                                UpdateNotifyIcon();
                                            }

                                        }
                                        else
                                        {
                                            // too old
                                            // hide the signal

                                            signal_level = (int)modem_signal_lelvel.Disable;
                                            if (m_modemSignal_level != signal_level)
                                            {

                                                m_modemSignal_level = signal_level;
                                                UpdateNotifyIcon();
                                            }
                                        }
                                    }
                                }

                                else
                                {
                                    // request failed. 
                                    // hide the signal.
                                    int signal_level = (int)modem_signal_lelvel.Disable;
                                    if (m_modemSignal_level != signal_level)
                                    {

                                        m_modemSignal_level = signal_level;
                                        UpdateNotifyIcon();
                                    }
                                }
                            }
                            #endregion
                        }
                    }

                    #endregion

                    // This one-second sleep is the unit that NMEA_RATE and the RSSI multiple
                    // count.
                    Thread.Sleep(1000);
                }
                catch (NamedPipeIOException iex)
                {
                    Log.ErrorS("GetDataThread NamedPipeIOException",iex);
                    // Only a connect failure ends the program: the message box shows from this
                    // thread, then Close runs on the UI thread and triggers TerminateApp. Other
                    // pipe errors are logged and the loop retries without sleeping.
                    if (iex.Message.Contains("Error connecting to pipe"))
                    {
                        MessageBox.Show("Brimeto GpsDataFeedService not started correctly. Client Exiting...",
                                         ConfigSettings.COMPANY_CAPTION);

                        this.Invoke(new UICallback(this.Close));

                    }
                }
                catch (Exception ex)
                {
                    Log.ErrorS("GetDataThread Err", ex);
                    if (clientConnection != null)
                    {
                        // The reference is kept, so the next pass uses the same disposed object
                        // again.
                        clientConnection.Dispose();
                    }
                    // The exception skipped the sleep inside the try, so this keeps retries at one
                    // per second.
                    Thread.Sleep(1000);
                }
                


            }

        }
        #endregion

        #region Notify Icon
        /// <summary>
        /// Maps the stored level to tooltip text and one of five icons; a value matching none of
        /// the checked members leaves both as they were.
        /// </summary>
        private void UpdateNotifyIcon()
        {
            if (m_modemSignal_level == (int)modem_signal_lelvel.Disable)
            {
                notifyIcon2.Text = "Brimeto GpsDataFeed\r\nCellular Signal Strength: Unknown";
                notifyIcon2.Icon = IconSignal0;
                return;
            }
          
            if (m_modemSignal_level == (int)modem_signal_lelvel.NO_SIGNAL)
            {
                notifyIcon2.Text = "Brimeto GpsDataFeed\r\nNo Cellular Signal";
                notifyIcon2.Icon = IconSignal0;
                return;
            }

            if (m_modemSignal_level == (int)modem_signal_lelvel.MARGINAL)
            {
                notifyIcon2.Text = "Brimeto GpsDataFeed\r\nCellular Signal Strength: Poor";
                notifyIcon2.Icon = IconSignal1;
                return;
            }

            if (m_modemSignal_level == (int)modem_signal_lelvel.GOOD)
            {
                notifyIcon2.Text = "Brimeto GpsDataFeed\r\nCellular Signal Strength: Good";
                notifyIcon2.Icon = IconSignal2;
                return;
            }

           if (m_modemSignal_level == (int)modem_signal_lelvel.VERY_GOOD)
           {
               
                notifyIcon2.Text = "Brimeto GpsDataFeed\r\nCellular Signal Strength: Very Good";
                notifyIcon2.Icon = IconSignal3;
                return;
            }

           if (m_modemSignal_level == (int)modem_signal_lelvel.SOLID)
           {
             
               notifyIcon2.Text = "Brimeto GpsDataFeed\r\nCellular Signal Strength: Excellent";
               notifyIcon2.Icon = IconSignal4;
               return;
           }

        }
        #endregion

        #region After closing Form1.
        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
           TerminateApp();            
        }

        private void TerminateApp()
        {

            // Hidden first so the tray icons do not stay behind after the process exits.
            notifyIcon1.Visible = false;
            notifyIcon2.Visible = false;

            bStopThread = true;
            if (m_Thread != null)
            {
                // Waits at most 2 seconds; if the worker is still running, shutdown continues
                // anyway.
                m_Thread.Join(2000);
            }


            if (clientConnection != null)
            {
                try
                {
                    // If closing throws, the connection is disposed instead; the reference is
                    // cleared either way.
                    clientConnection.Close();

                }
                catch (Exception e)
                {
                    Console.Out.WriteLine(e);


                    clientConnection.Dispose();
                }
                finally
                {
                    clientConnection = null;
                }
            }

            // Runs after the join and without lock(ports), so it relies on the worker having
            // stopped.
            DeleteVirtualConnections();


        }

        #endregion

        #region Virtual connections

        /// <summary>
        /// Wraps each control with port numbers 1 to 5, deletes all five, resets the bus once
        /// through the first control, then applies the ConfigSettings values. The arrays must
        /// already be allocated.
        /// </summary>
        private void CreateVirtualConnections()
        {
            ports[0] = new VirtualPort(this.axVSPortAx1, 1);
            ports[1] = new VirtualPort(this.axVSPortAx2, 2);
            ports[2] = new VirtualPort(this.axVSPortAx3, 3);
            ports[3] = new VirtualPort(this.axVSPortAx4, 4);
            ports[4] = new VirtualPort(this.axVSPortAx5, 5);

            for (int i = 0; i < ConfigSettings.MAXVPORTS; i++)
            {
                ports[i].Port.Delete();
            }
            ports[0].Port.ResetBus();


            for (int i = 0; i < ConfigSettings.MAXVPORTS; i++)
            {

                ports[i].PortName = ConfigSettings.VPortNames[i];
                ports[i].Enabled = ConfigSettings.VPortEnabled[i];
                ports[i].BaudRate = ConfigSettings.VPortBaudRates[i];
                ports[i].Parity = ConfigSettings.VPortParity[i];

            }

        }

        /// <summary>
        /// Handles only replies containing "$GPRMC"; fewer than five '#'-separated tokens are
        /// ignored, and tokens beyond the fifth are dropped.
        /// </summary>
        private void WriteToComPorts(String strData)
        {
            if (strData.Contains("$GPRMC"))
            {

                String[] tokens = strData.Split(chSplitter);
                if (tokens.Length < 5)
                {
                    return;
                }
                String rmc = tokens[0];
                String gga = tokens[1];
                String gsa = tokens[2];
                String gsv = tokens[3];
                String gsv2 = tokens[4];
                // m_lastNMEAString is not updated on a repeat, so every further identical reply is
                // also replaced with the placeholder sentences.
                if (m_lastNMEAString.Equals(strData))
                {
                    rmc = INVALID_RMC_STRING;
                    gga = INVALID_GGA_STRING;
                    gsa = INVALID_GSA_STRING;
                    gsv = INVALID_GSV_STRING;
                    gsv2 = INVALID_GSV_STRING;

                }
                else
                {
                    m_lastNMEAString = strData;
                }



                // Each enabled port gets, in order, RMC, GGA, GSA and the two GSV tokens, skipping
                // any type whose flag is off.
                for (int i = 0; i < ConfigSettings.MAXVPORTS; i++)
                {
                    if (ports[i].Enabled)
                    {
                        if (ConfigSettings.RMCEnabled)
                        {
                            ports[i].Port.WriteStr(rmc);
                        }

                        if (ConfigSettings.GGAEnabled)
                        {
                            ports[i].Port.WriteStr(gga);
                        }

                        if (ConfigSettings.GSAEnabled)
                        {
                            ports[i].Port.WriteStr(gsa);
                        }
                        if (ConfigSettings.GSVEnabled)
                        {
                            ports[i].Port.WriteStr(gsv);
                            ports[i].Port.WriteStr(gsv2);
                        }

                    }
                }

            }
        }

        private void DeleteVirtualConnections()
        {


            // Cleared before deletion so a worker taking the lock afterwards skips its write.
            bPortsValid = false;

            for (int i = 0; i < ConfigSettings.MAXVPORTS; i++)
            {

                // Each port is purged, then deleted; the bus is reset once afterwards and its
                // result is always logged.
                ports[i].Port.PurgeQueue();
                ports[i].Port.Delete();
            }

            bool retVal = ports[0].Port.ResetBus();
            Log.DebugS("ResetBus " + retVal);
        }

        /// <summary>
        /// Disabled ports are skipped, so all-disabled returns true. The first failed open returns
        /// false at once; ports opened before it stay open and later ones are not tried.
        /// </summary>
        private bool OpenComPorts()
        {

            for (int i = 0; i < ConfigSettings.MAXVPORTS; i++)
            {
                if (ports[i].Enabled)
                {
                    if (!ports[i].Open())
                    {
                        return false;
                    }
                }

            }


            return true;
        }
        #endregion

        #region Menu routines.


        private void toolStripMenuItem1_Click(object sender, EventArgs e)
        {
            
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void notifyIcon1_MouseMove(object sender, MouseEventArgs e)
        {

        }

        private void configToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Confirmation is needed because the ports are deleted while the dialog is open.
            DialogResult result = MessageBox.Show(@"To change configurations the current serial port connections should be disconnected, do you still want to go?",
                                                   ConfigSettings.COMPANY_CAPTION, MessageBoxButtons.YesNo);
            if (result == DialogResult.Yes)
            {
                // Taken so the worker is not in the middle of writing while the ports are deleted.
                lock (ports)
                {
                    DeleteVirtualConnections();
                }

                FormConfig dlg = new FormConfig(false);
                dlg.ShowDialog();

                // Rereads ConfigSettings, so whatever the dialog left there is applied to the new
                // ports.
                CreateVirtualConnections();

                Thread.Sleep(1000);


                if (OpenComPorts())
                {
                    bPortsValid = true;

                    // A thread exists unless the constructor's open failed; a running thread
                    // simply starts writing again once bPortsValid is true.
                    if (m_Thread == null)
                    {
                        clientConnection = new ClientPipeConnection(ConfigSettings.PIPE_NAME,".");
                        m_Thread = new Thread(new ThreadStart(GetDataThread));
                        m_Thread.Name = "Get Data Thread";

                        m_Thread.Start();
                    }
                }

            }



        }

        #endregion

        private void contextMenuStrip1_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
           
            
        }

        private void toolStripMenuItem1_Click_1(object sender, EventArgs e)
        {
            // Passes the live ports array, not a copy.
            FormPortInfo dlg = new FormPortInfo(ports);

            dlg.ShowDialog();
        }

        private void toolStripMIEnableLog_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem menuItem = (ToolStripMenuItem)sender;

            // The label decides the direction, and the designer starts it as "Enable Logging"
            // whatever LoggingEnabled was loaded from the file.
            if (menuItem.Text == "Enable Logging")
            {
                menuItem.Text = "Disable Logging";
                ConfigSettings.LoggingEnabled = true;

            }
            else
            {
                menuItem.Text = "Enable Logging";
                ConfigSettings.LoggingEnabled = false;

            }

        }


    }
}
