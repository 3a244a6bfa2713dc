/*
 * Tests the client in the "service" collection against one shared ServiceFixture. They check the
 * pipe's replies, the text reaching the virtual port files, the tray tooltip, the log, and what
 * the config dialog stores. Private controls are reached by reflection through Field. Port output
 * is read back from the files the AxVSPortAx stub keeps under its PortFolder. The Form1 tests
 * write the config file under the fixture's Home before building the form, and end by clicking
 * Exit.
 */
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using AxVSPortLib;
using Xunit;
using Brimeto.GpsDataFeedServiceClient;
using Brimeto.GpsDataFeedServiceClient.NamedPipes;

namespace GpsDataFeed.Tests
{
    /// <summary>
    /// xUnit runs the tests of one collection one after another, so these tests can each rewrite
    /// the same config file and ports without racing.
    /// </summary>
    [Collection("service")]
    public class ClientTests
    {
        readonly ServiceFixture m_fixture;

        public ClientTests(ServiceFixture fixture)
        {
            m_fixture = fixture;
        }

        /// <summary>
        /// A wrong name makes GetField return null, so the call throws NullReferenceException
        /// rather than giving a default value.
        /// </summary>
        static T Field<T>(object form, string name)
        {
            return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        /// <summary>
        /// The stub keeps each created port as a file of this name. Its text is everything written
        /// to the port, and its absence means the port was never created or was deleted.
        /// </summary>
        static string Port(string name)
        {
            return Path.Combine(AxVSPortAx.PortFolder, name);
        }

        /// <summary>
        /// The config test shows that OK on the config dialog writes this file and that
        /// LoadFromFile reads it back.
        /// </summary>
        string ConfigFile
        {
            get { return Path.Combine(m_fixture.Home, "Brimeto/GpsDataFeedService/GpsDataFeedServiceClientConf.xml"); }
        }

        [Fact]
        public void PipeAnswersNmeaAndRssiTwiceInARow()
        {
            // Each request gets its own Connect and Close; doing both requests twice checks that
            // the pipe takes a new connection after every reply.
            ClientPipeConnection connection = new ClientPipeConnection(ConfigSettings.PIPE_NAME, ".");
            for (int i = 0; i < 2; i++)
            {
                connection.Connect();
                connection.Write("NMEA");
                // The NMEA reply is the five sentences joined by '#' in the order RMC, GGA, GSA,
                // GSV1, GSV2.
                Assert.Equal(string.Join("#", ServiceTests.RMC, ServiceTests.GGA, ServiceTests.GSA, ServiceTests.GSV1, ServiceTests.GSV2),
                             connection.Read());
                connection.Close();
                connection.Connect();
                connection.Write("RSSI");
                string[] reply = connection.Read().Split('#');
                connection.Close();
                // The RSSI reply is the level and a time joined by '#'; the time must parse in the
                // current culture and lie within ten seconds of now.
                Assert.Equal("-77", reply[0]);
                Assert.True(DateTime.Now - DateTime.Parse(reply[1]) < TimeSpan.FromSeconds(10));
            }
        }

        [Fact]
        public void ClientWritesEnabledSentencesToEnabledPortsAndShowsTheSignal()
        {
            string log = Path.Combine(m_fixture.Home, "client.log");
            // Ports 1 and 3 are enabled, port 3 with another baud rate and parity, and GSA is off,
            // so the expected text has no GSA sentence; logging goes to a file under Home.
            File.WriteAllText(ConfigFile, "<Conf><!-- a comment is skipped -->"
                + "<VPORT1 name=\"TESTCOM1\" enabled=\"true\" baudRate=\"4800\" parity=\"0\" />"
                + "<VPORT2 name=\"TESTCOM2\" enabled=\"false\" baudRate=\"4800\" parity=\"0\" />"
                + "<VPORT3 name=\"TESTCOM3\" enabled=\"true\" baudRate=\"9600\" parity=\"2\" />"
                + "<VPORT4 name=\"TESTCOM4\" enabled=\"false\" baudRate=\"4800\" parity=\"0\" />"
                + "<VPORT5 name=\"TESTCOM5\" enabled=\"false\" baudRate=\"4800\" parity=\"0\" />"
                + "<NMEASettings sampleRate=\"1\" RMCEnabled=\"true\" GGAEnabled=\"true\" GSAEnabled=\"false\" GSVEnabled=\"true\" />"
                + "<Logging Enabled=\"true\" FileName=\"" + log + "\" /><DeviceType name=\"iLM3100\" /></Conf>");
            Form1 form = new Form1();
            form.Show();
            // The port files only have to begin with the expected text, so anything written later
            // in the wait does not affect the checks.
            Thread.Sleep(2500);

            // the first reply as it is, the same reply again as the INVALID sentences
            string expected = ServiceTests.RMC + ServiceTests.GGA + ServiceTests.GSV1 + ServiceTests.GSV2
                + "$GPRMC,000101.34,V,,,,,,,170302,,*1F\r\n$GPGGA,000101.34,,,,,00,00,5.0,,M,0.0001999,M,0.00233,*5E\r\n"
                + "$GPGSV,1,1,0*49\r\n$GPGSV,1,1,0*49\r\n";
            Assert.StartsWith(expected, File.ReadAllText(Port("TESTCOM1")));
            Assert.StartsWith(expected, File.ReadAllText(Port("TESTCOM3")));
            // A disabled port is never created, so its file does not exist.
            Assert.False(File.Exists(Port("TESTCOM2")));
            // The -77 level the pipe reports shows as Very Good in notifyIcon2's tooltip.
            Assert.Equal("Brimeto GpsDataFeed\r\nCellular Signal Strength: Very Good", Field<NotifyIcon>(form, "notifyIcon2").Text);
            Assert.Contains("-77#", File.ReadAllText(log));

            // Exit deletes the opened ports, which in the stub removes their files.
            Field<ToolStripMenuItem>(form, "exitToolStripMenuItem").PerformClick();
            Assert.False(File.Exists(Port("TESTCOM1")));
            Assert.False(File.Exists(Port("TESTCOM3")));
        }

        [Fact]
        public void PortNamedInConfigAfterAFailedStartGetsTheSentences()
        {
            // Port 1 is enabled with an empty name, so the start fails and bPortsValid stays
            // false; ports 2 to 5 are disabled.
            File.WriteAllText(ConfigFile, "<Conf><VPORT1 name=\"\" enabled=\"true\" baudRate=\"4800\" parity=\"0\" />"
                + "<VPORT2 name=\"B2\" enabled=\"false\" baudRate=\"4800\" parity=\"0\" /><VPORT3 name=\"B3\" enabled=\"false\" baudRate=\"4800\" parity=\"0\" />"
                + "<VPORT4 name=\"B4\" enabled=\"false\" baudRate=\"4800\" parity=\"0\" /><VPORT5 name=\"B5\" enabled=\"false\" baudRate=\"4800\" parity=\"0\" />"
                + "<NMEASettings sampleRate=\"1\" RMCEnabled=\"true\" GGAEnabled=\"false\" GSAEnabled=\"false\" GSVEnabled=\"false\" /></Conf>");
            // answers the message boxes with Yes and names port 1 in the Config dialog
            System.Windows.Forms.Timer user = new System.Windows.Forms.Timer { Interval = 200 };
            // A Windows Forms timer ticks on the UI thread, so it also runs inside a modal
            // dialog's message loop and can answer it. Each tick handles one form and returns.
            user.Tick += delegate
            {
                foreach (Form open in Application.OpenForms)
                {
                    if (open is FormConfig)
                    {
                        Field<DataGridView>(open, "dataGridViewPorts").Rows[0].Cells[1].Value = "FIXEDCOM";
                        Field<Button>(open, "buttonOK").PerformClick();
                        return;
                    }
                    // Setting DialogResult on a modal form closes it with that result.
                    if (open.Modal)
                    {
                        open.DialogResult = DialogResult.Yes;
                        return;
                    }
                }
            };
            // The timer is started before Form1 is built, so dialogs raised during Form1's start
            // are answered too.
            user.Start();
            // The stub's CreatePort fails when the file already exists, so a file left by an
            // earlier run is removed first. This also keeps old text out of the StartsWith check.
            File.Delete(Port("FIXEDCOM"));
            Form1 form = new Form1();
            form.Show();
            Assert.False(form.bPortsValid);

            // Opens the config dialog, which the timer fills with FIXEDCOM and confirms; after the
            // wait the renamed port must hold RMC.
            Field<ToolStripMenuItem>(form, "configToolStripMenuItem").PerformClick();
            user.Stop();
            Thread.Sleep(2500);
            Assert.StartsWith(ServiceTests.RMC, File.ReadAllText(Port("FIXEDCOM")));
            Field<ToolStripMenuItem>(form, "exitToolStripMenuItem").PerformClick();
        }

        [Fact]
        public void ConfigOkStoresThePortsInSettingsAndFileAndCancelChangesNeither()
        {
            // Known settings and no config file let the Cancel and OK steps each be told apart.
            ConfigSettings.SaveVportNames(new[] { "A1", "A2", "A3", "A4", "A5" });
            ConfigSettings.SaveVportEnabled(new[] { true, false, false, false, false });
            ConfigSettings.SaveBaudRates(new[] { 4800, 4800, 4800, 4800, 4800 });
            ConfigSettings.SaveParity(new[] { 0, 0, 0, 0, 0 });
            File.Delete(ConfigFile);

            FormConfig cancelled = new FormConfig(false);
            cancelled.Show();
            Field<DataGridView>(cancelled, "dataGridViewPorts").Rows[1].Cells[1].Value = "CHANGED";
            Field<Button>(cancelled, "buttonCancel").PerformClick();
            Assert.Equal("A2", ConfigSettings.VPortNames[1]);
            Assert.False(File.Exists(ConfigFile));

            FormConfig dialog = new FormConfig(false);
            dialog.Show();
            DataGridViewCellCollection cells = Field<DataGridView>(dialog, "dataGridViewPorts").Rows[1].Cells;
            cells[1].Value = "RENAMED";
            cells[2].Value = true;
            // The baud rate is entered as text and the parity by name; Odd is stored as 1.
            cells[3].Value = "9600";
            cells[4].Value = "Odd";
            Field<Button>(dialog, "buttonOK").PerformClick();
            Assert.Equal("RENAMED", ConfigSettings.VPortNames[1]);

            // Names and enabled flags are blanked before LoadFromFile, so the values checked below
            // must come from the file OK wrote.
            ConfigSettings.SaveVportNames(new string[5]);
            ConfigSettings.SaveVportEnabled(new bool[5]);
            ConfigSettings.LoadFromFile();
            Assert.Equal(new[] { "A1", "RENAMED", "A3", "A4", "A5" }, ConfigSettings.VPortNames);
            Assert.Equal(new[] { true, true, false, false, false }, ConfigSettings.VPortEnabled);
            Assert.Equal(9600, ConfigSettings.VPortBaudRates[1]);
            Assert.Equal(1, ConfigSettings.VPortParity[1]);
        }

        [Fact]
        public void PortInfoShowsThePortsItIsGiven()
        {
            VirtualPort[] ports = new VirtualPort[5];
            for (int i = 0; i < 5; i++)
            {
                // Only index 2 is enabled; as the third port it has baud rate 1200 * 3 = 3600 and
                // parity 2.
                ports[i] = new VirtualPort(new AxVSPortAx(), i + 1) { PortName = "INFOCOM" + i, Enabled = i == 2, BaudRate = 1200 * (i + 1), Parity = i };
            }
            Assert.True(ports[2].Open());
            // The list is filled in the constructor, so deleting the port afterwards leaves its
            // Opened column at True.
            ListView list = Field<ListView>(new FormPortInfo(ports), "listViewPorts");
            ports[2].Port.Delete();

            Assert.Equal(5, list.Items.Count);
            string[] row = new string[6];
            for (int i = 0; i < 6; i++)
                row[i] = list.Items[2].SubItems[i].Text;
            // The first column is i + 1, and parity 2 shows as Even.
            Assert.Equal(new[] { "3", "INFOCOM2", "True", "3600", "Even", "True" }, row);
            // Port 1 was never opened.
            Assert.Equal("False", list.Items[0].SubItems[5].Text);
        }
    }
}
